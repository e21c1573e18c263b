/*
 * Program kinds, of which Target is the supporting-data request default.
 */
namespace Syvetia.MsProject.Enums
{
    public enum ProgramType
    {
        Target,
        Contract,
    }
}
