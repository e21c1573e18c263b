/*
 * Builds the Unity dependency-injection container from assemblies loaded out of the base
 * directory. ConfigureContainer creates a new container, stores it in the static Container
 * property and fills it through RegisterTypes. Each call replaces any container stored earlier. In
 * the first pass, classes are mapped to their matching interfaces as container-wide singletons.
 */
using Microsoft.Office.Interop.MSProject;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Unity;
using Unity.RegistrationByConvention;

namespace SeltaLin.Infrastructure
{
  public static class UnityConfiguration
  {
    public static IUnityContainer Container { get; private set; }

    public static void RegisterTypes(IUnityContainer container)
    {
      // Only DLLs whose file names start with "Syvetia" in the base directory are loaded; others
      // are never scanned.
      var assemblies = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory)
        .Where(x => Path.GetExtension(x) == ".dll" && Path.GetFileName(x).StartsWith("Syvetia")).Select(Assembly.LoadFrom).ToList();

      container.RegisterTypes(
        AllClasses.FromAssemblies(assemblies),
        WithMappings.FromMatchingInterface,
        WithName.Default,
        WithLifetime.ContainerControlled
        );

      // Second pass: classes derived from Form are registered as themselves with transient
      // lifetime, and the trailing true lets these registrations overwrite first-pass mappings, so
      // each resolve returns a new form.
      container.RegisterTypes(
        AllClasses.FromAssemblies(assemblies).Where(t => typeof(Form).IsAssignableFrom(t)),
        WithMappings.None,
        WithName.Default,
        WithLifetime.Transient,
        null,
        true
        );
    }

    public static IUnityContainer ConfigureContainer(_MSProject app)
    {
      Container = new UnityContainer();
      RegisterTypes(Container);
      return Container;
    }
  }
}
