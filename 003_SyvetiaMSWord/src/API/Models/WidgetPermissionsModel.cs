/*
 * Three access flags, for contract program, target program and cost.
 */
namespace Syvetia.MSWord.API.Models
{
	public class WidgetPermissionsModel
	{
		public bool CanAccessContractProgram { get; set; }

		public bool CanAccessTargetProgram { get; set; }

		public bool CanAccessCost { get; set; }
	}
}
