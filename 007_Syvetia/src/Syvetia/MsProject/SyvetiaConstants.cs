/*
 * Holds the MS Project custom field names used for plan, delay and status tracker types, plus a
 * placeholder label.
 */
namespace Syvetia.MsProject
{
    public class SyvetiaConstants
    {
        public const string SyvetiaPlanTypeFieldName = "Syvetia Plan Type";

        public const string SyvetiaDelayFieldName = "Syvetia Delay Type";

        public const string SyvetiaStatusTrackerTypeFieldName = "Syvetia Status Tracker";

        public const string NotImported = "[not imported]";
    }
}
