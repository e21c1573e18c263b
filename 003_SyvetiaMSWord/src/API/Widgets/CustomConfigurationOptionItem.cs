using System.Text.Json.Serialization;
using Syvetia.Office.Common.JsonConverters;

namespace Syvetia.MSWord.API.Widgets
{
	/// <summary>
	/// One option available from a <see cref="CustomConfigurationOption">CustomConfigurationOption</see>
	/// </summary>
	public class CustomConfigurationOptionItem
	{
		/// <summary>
		/// The display name for this config option
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// The option value
		/// </summary>
		[JsonConverter(typeof(ObjectConverterForPrimitiveTypes))]
		public object Value { get; set; }
		/// <summary>
		/// Each item carries its own flag, and nothing here limits an option to one selected item.
		/// </summary>
		public bool Selected { get; set; }
	}
}
