namespace Syvetia.Office.Common.Exceptions.Enums;
/// <summary>
/// Categories of UI exception.
/// </summary>
public enum UiExceptionType
{
    ComOperation,
    WidgetDataNotFound,
}
