namespace Syvetia.MsProject.Enums
{
    /// <summary>
    /// Selects which programme's supporting data is fetched.
    /// </summary>
    public enum ProgramType
    {
        Target,
        Contract
    }
}
