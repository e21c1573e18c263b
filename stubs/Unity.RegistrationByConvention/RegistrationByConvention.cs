// Stand-in for Unity.RegistrationByConvention over Unity 5.11 (that package is not served for 5.11).
// Only the members the add-ins call; it does the registration for real.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Unity.Injection;
using Unity.Lifetime;

namespace Unity.RegistrationByConvention
{
    public static class AllClasses
    {
        /// <summary>The classes of the assemblies loaded in the AppDomain; with includeReferencedAssemblies the
        /// assemblies the calling assembly references are loaded first (recursively).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<Type> FromLoadedAssemblies(bool includeDynamicAssemblies = false, bool includeSystemAssemblies = false,
            bool includeExecutingAssembly = false, bool includeReferencedAssemblies = true)
        {
            var caller = Assembly.GetCallingAssembly();
            if (includeReferencedAssemblies)
            {
                LoadReferences(caller, new HashSet<string>());
            }

            var assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => includeDynamicAssemblies || !a.IsDynamic)
                .Where(a => includeSystemAssemblies || !IsSystemAssembly(a))
                .Where(a => includeExecutingAssembly || a != caller);
            return FromAssemblies(assemblies);
        }

        public static IEnumerable<Type> FromAssemblies(IEnumerable<Assembly> assemblies)
        {
            return assemblies.SelectMany(GetTypes).Where(t => t.IsClass && !t.IsAbstract && !t.IsNested && !t.ContainsGenericParameters).ToList();
        }

        public static IEnumerable<Type> FromAssemblies(params Assembly[] assemblies)
        {
            return FromAssemblies((IEnumerable<Assembly>)assemblies);
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static void LoadReferences(Assembly assembly, HashSet<string> seen)
        {
            foreach (var name in assembly.GetReferencedAssemblies())
            {
                if (!seen.Add(name.FullName)) continue;
                try
                {
                    LoadReferences(Assembly.Load(name), seen);
                }
                catch (Exception e) when (e is System.IO.IOException || e is BadImageFormatException)
                {
                }
            }
        }

        private static bool IsSystemAssembly(Assembly assembly)
        {
            var name = assembly.GetName().Name;
            return name == "mscorlib" || name == "netstandard" || name.StartsWith("System") || name.StartsWith("Microsoft.")
                   || name.StartsWith("Mono.") || name.StartsWith("Unity");
        }
    }

    public static class WithMappings
    {
        public static IEnumerable<Type> None(Type implementationType) => Enumerable.Empty<Type>();

        /// <summary>The interface named I + the class name, when the class implements it.</summary>
        public static IEnumerable<Type> FromMatchingInterface(Type implementationType) =>
            implementationType.GetInterfaces().Where(i => i.Name == "I" + implementationType.Name);
    }

    public static class WithName
    {
        public static string Default(Type type) => null;
    }

    public static class WithLifetime
    {
        public static LifetimeManager ContainerControlled(Type type) => new ContainerControlledLifetimeManager();

        public static LifetimeManager Transient(Type type) => new TransientLifetimeManager();
    }

    public static class UnityContainerRegistrationByConventionExtensions
    {
        // What each container's interfaces were mapped to by this extension.
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IUnityContainer, Dictionary<(Type, string), Type>> Mappings =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IUnityContainer, Dictionary<(Type, string), Type>>();

        public static IUnityContainer RegisterTypes(this IUnityContainer container, IEnumerable<Type> types,
            Func<Type, IEnumerable<Type>> getFromTypes = null, Func<Type, string> getName = null,
            Func<Type, LifetimeManager> getLifetimeManager = null, Func<Type, IEnumerable<InjectionMember>> getInjectionMembers = null,
            bool overwriteExistingMappings = false)
        {
            getFromTypes ??= WithMappings.None;
            getName ??= WithName.Default;
            getLifetimeManager ??= t => null;
            getInjectionMembers ??= t => Enumerable.Empty<InjectionMember>();

            var mappings = Mappings.GetOrCreateValue(container);
            foreach (var type in types.ToList())
            {
                var name = getName(type);
                var members = getInjectionMembers(type).ToArray();
                // The class registers as itself; its interfaces map to that registration, so all share one instance.
                container.RegisterType(type, name, (ITypeLifetimeManager)getLifetimeManager(type), members);
                foreach (var from in getFromTypes(type).Where(t => t != type))
                {
                    if (!overwriteExistingMappings && mappings.TryGetValue((from, name), out var existing) && existing != type)
                    {
                        // A clashing mapping throws InvalidOperationException here, unlike Unity,
                        // which throws DuplicateTypeMappingException; this stub also checks only
                        // mappings this extension made on the container, not the container's other
                        // registrations.
                        throw new InvalidOperationException($"{from} is already mapped to {existing}; cannot map it to {type}.");
                    }

                    mappings[(from, name)] = type;
                    container.RegisterFactory(from, name, c => c.Resolve(type, name));
                }
            }

            return container;
        }
    }
}
