using System;
using Unity;

namespace MivoRo.Infrastructure
{
	/// <summary>
	/// Dependency injection service locator.
	/// Resolutions should be done as late as possible.
	/// Constructor injections should only be used on classes that are themselves resolved via the container e.g. forms.
	/// </summary>
	public static class ServiceLocator
	{
		public static T Resolve<T>()
		{
			return UnityConfiguration.Container.Resolve<T>();
		}

		public static Lazy<T> ResolveLazily<T>()
		{
			// Nothing is resolved until Value is first read, so ConfigureContainer must have run
			// by then rather than at this call.
			return new Lazy<T>(() => ServiceLocator.Resolve<T>());
		}
	}
}
