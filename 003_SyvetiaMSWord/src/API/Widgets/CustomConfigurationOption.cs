using System.Collections.Generic;

namespace Syvetia.MSWord.API.Widgets
{
	/// <summary>
	/// A widget specific option defined by a widget author. For examples; toggles, filters
	/// </summary>
	public class CustomConfigurationOption
	{
		public string OptionName { get; set; }

		public string OptionDescription { get; set; }

		/// <summary>
		/// Null unless set or deserialized; no empty list is created by default.
		/// </summary>
		public List<CustomConfigurationOptionItem> OptionItems { get; set; }
	}
}
