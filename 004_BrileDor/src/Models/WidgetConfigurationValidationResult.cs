/*
 * Carries the outcome of checking a widget configuration: a pass flag and a message.
 */
namespace BrileDor.Models
{
    internal class WidgetConfigurationValidationResult
    {
        public bool IsValid { get; set; }
        public string ValidationMessage { get; set; }
    }
}
