/*
 * Resolves types from the static Unity container, which must be configured before either method is
 * called.
 */
using System;
using Unity;
using Unity.Injection;

namespace BrileDor.Infrastructure
{
    public static class ServiceLocator
    {
        public static T Resolve<T>()
        {
            return UnityConfiguration.Container.Resolve<T>();
        }

        public static Lazy<T> ResolveLazily<T>()
        {
            // The container lookup is deferred until the Lazy value is first read.
            return new Lazy<T>(Resolve<T>);
        }
    }
}
