/*
 * A custom field value: numeric in Value, or text in TextValue.
 */
namespace Syvetia.MsProject.Models
{
    public class TaskItemCustomField
    {
        public string FieldName { get; set; }
        public decimal? Value { get; set; }
        public string TextValue { get; set; }
    }
}
