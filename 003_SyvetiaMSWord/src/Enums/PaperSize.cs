namespace Syvetia.MSWord.Enums
{
    /// <summary>
    /// Paper size of a saved report template.
    /// </summary>
    public enum PaperSize
    {
        A4 = 0
    }
}
