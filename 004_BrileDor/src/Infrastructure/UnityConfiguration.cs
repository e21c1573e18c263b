using System;
using System.Linq;
using System.Windows.Forms;
using Unity;
using Unity.Lifetime;
using Unity.RegistrationByConvention;

namespace BrileDor.Infrastructure
{
    public static class UnityConfiguration
    {
        public static IUnityContainer Container { get; private set; }

        /// <summary>
        /// Only referenced assemblies are scanned, and only types whose namespace starts with
        /// Syvetia are registered. Forms are registered again as transient after the singleton
        /// pass, so the later registration wins and each resolve builds a new form. Keep that
        /// order.
        /// </summary>
        public static void RegisterTypes(IUnityContainer container)
        {
            // Get all Syvetia classes from the referenced assemblies
            var allTypes = AllClasses.FromLoadedAssemblies(
                includeDynamicAssemblies: false,
                includeSystemAssemblies: false,
                includeExecutingAssembly: false,
                includeReferencedAssemblies: true)
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("Syvetia"))
                .ToList();

            // Register all interfaces with their corresponding implementations
            container.RegisterTypes(
                allTypes,
                WithMappings.FromMatchingInterface,     // Register using matching interfaces
                WithName.Default,                       // Use the default name for registration
                WithLifetime.ContainerControlled);      // Use ContainerControlled lifetime for all types

            // Register all Form types specifically with Transient lifetime
            container.RegisterTypes(
                allTypes.Where(t => typeof(Form).IsAssignableFrom(t)),
                WithMappings.None,                      // Forms should not need interface mapping
                WithName.Default,                       // Use the default name for registration
                WithLifetime.Transient                  // Override to use Transient lifetime for Forms
                );
        }

        /// <summary>
        /// Each call replaces Container, and ServiceLocator resolves from whichever container was
        /// created last.
        /// </summary>
        public static IUnityContainer ConfigureContainer(Microsoft.Office.Interop.Word._Application wordApp)
        {
            // Create a new instance of the Unity container
            Container = new UnityContainer();

            // Register types with the container
            RegisterTypes(Container);

            return Container;
        }
    }
}
