/*
 * Builds the shared Unity container: classes from loaded assemblies whose namespace starts with
 * the fixed prefix are mapped to their matching interfaces as one instance per container, and
 * forms are registered again as transient.
 */
using Unity;
using Unity.RegistrationByConvention;
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace MivoRo.Infrastructure
{
	public static class UnityConfiguration
	{
		public static IUnityContainer Container { get; private set; }

		public static void RegisterTypes(IUnityContainer container)
		{
			var types = AllClasses
				.FromLoadedAssemblies(false, false, false, true)
				.Where(t => t.Namespace != null && t.Namespace.StartsWith("Syvetia"))
				.ToList();

			container.RegisterTypes(types, WithMappings.FromMatchingInterface, WithName.Default, WithLifetime.ContainerControlled);
			// Overwriting replaces the single-instance mapping from the previous line, so each
			// resolve of a form creates a new one.
			container.RegisterTypes(types.Where(t => typeof(Form).IsAssignableFrom(t)), WithMappings.None, WithName.Default, WithLifetime.Transient, overwriteExistingMappings: true);
		}

		public static IUnityContainer ConfigureContainer(_Application excelApp)
		{
			Container = new UnityContainer();
			RegisterTypes(Container);
			return Container;
		}
	}
}
