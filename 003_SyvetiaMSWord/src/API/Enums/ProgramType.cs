/*
 * Program kinds; Target is zero and therefore the default value.
 */
namespace Syvetia.MSWord.API.Enums
{
    public enum ProgramType
    {
        Target = 0,
        Contract = 1
    }
}
