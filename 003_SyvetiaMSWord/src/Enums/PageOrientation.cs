namespace Syvetia.MSWord.Enums
{
    /// <summary>
    /// Page orientation of a saved report template.
    /// </summary>
    public enum PageOrientation
    {
        Portrait = 0
    }
}
