/*
 * Preset date ranges for widgets, with AllTime as the default and Custom set to 99, apart from the
 * presets numbered 0 to 8.
 */
namespace Syvetia.MSWord.Enums
{
    public enum DateSelectionType
    {
        AllTime = 0,
        
        ThisWeek = 1,
        
        LastWeek = 2,
        
        ThisMonth = 3,
        
        LastMonth = 4,
        
        ThisYear = 5,
        
        LastYear = 6,
        
        NextMonth = 7,
        
        MonthBeforeLast = 8,
        
        Custom = 99
    }
}
