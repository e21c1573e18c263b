/*
 * Kinds of user-interface exception; values are implicit, starting at zero.
 */
namespace Syvetia.Office.Common.Exceptions.Enums
{
    public enum UiExceptionType
    {
        ComOperation,
        WidgetDataNotFound,
        Information
    }
}
