namespace Syvetia.Office.Common.API
{
    public interface IPagingInfo
    {
        /// <summary>
        /// Null leaves the limit unset.
        /// </summary>
        int? Limit { get; set; }
    }
}
