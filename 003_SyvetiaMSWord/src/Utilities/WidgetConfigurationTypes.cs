namespace Syvetia.MSWord.Utilities
{
    /// <summary>
    /// Widget type ids (WidgetModel.Id) of the defect widgets whose options differ; they must
    /// match the server's widget catalogue.
    /// </summary>
    public static class WidgetConfigurationTypes
    {
        public const int DefectsAll = 72;
        public const int DefectsOpen = 73;
        public const int DefectsOpenTable = 74;
        public const int DefectOverdueKPI = 75;
        public const int DefectRejectionRatioKPI = 76;
    }
}
