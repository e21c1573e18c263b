namespace Syvetia.MSExcel.Models
{
    /// <summary>
    /// Represents a field user could map from.
    /// </summary>
    public class DataField
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataField" /> class.
        /// </summary>
        public DataField()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataField" /> class.
        /// </summary>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <param name="label">
        /// The label.
        /// </param>
        public DataField(string fieldName, string label)
        {
            // The field name is a model property name, or empty for the placeholder entry. The
            // label is the text shown to the user.
            this.FieldName = fieldName;
            this.Label = label;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label { get; set; }

        #endregion
    }
}
