// Stand-in for MvvmCross' IoC (Mvx.IoCProvider, MvxIoCContainer): singletons, lazy singletons, factories and constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>The process-wide container; null until the setup has run, as in MvvmCross.</summary>
        public static IMvxIoCProvider IoCProvider { get; internal set; }
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIocOptions { }

    public class MvxIocOptions : IMvxIocOptions { }

    /// <summary>
    /// Empty in this stub; MvvmCross' property injector fills the injectable properties of the
    /// objects it constructs.
    /// </summary>
    public class MvxPropertyInjector { }

    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message) : base(message) { }
    }

    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton(Type type, object theObject);
        void RegisterSingleton(Type type, Func<object> theConstructor);
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType(Type tFrom, Type tTo);
        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class;
    }

    public class MvxIoCContainer : IMvxIoCProvider
    {
        readonly object sync = new object();
        readonly Dictionary<Type, Func<object>> resolvers = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Both arguments are ignored here, so a failed lookup is never passed on to a parent;
        /// MvvmCross' container falls back to its parent provider.
        /// </summary>
        public MvxIoCContainer(IMvxIocOptions options, IMvxIoCProvider parentProvider = null) { }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));
        public object Resolve(Type type)
        {
            if (TryResolve(type, out var o)) return o;
            throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}");
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var ok = TryResolve(typeof(T), out var o);
            resolved = o as T;
            return ok;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (sync) resolvers.TryGetValue(type, out resolver);
            if (resolver != null)
            {
                resolved = resolver();
                return true;
            }
            resolved = null;
            return false;
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        /// <summary>Builds the type through the constructor with the most parameters that can all be resolved.</summary>
        public object IoCConstruct(Type type)
        {
            foreach (var ctor in type.GetConstructors(BindingFlags.Public | BindingFlags.Instance).OrderByDescending(c => c.GetParameters().Length))
            {
                var ps = ctor.GetParameters();
                var args = new object[ps.Length];
                var ok = true;
                for (var i = 0; i < ps.Length && ok; i++)
                {
                    if (TryResolve(ps[i].ParameterType, out var a)) args[i] = a;
                    else if (ps[i].IsOptional) args[i] = ps[i].DefaultValue;
                    else ok = false;
                }
                if (ok) return ctor.Invoke(args);
            }
            throw new MvxIoCResolveException($"Failed to construct {type.FullName}: no constructor whose parameters can all be resolved");
        }

        void Set(Type type, Func<object> resolver) { lock (sync) resolvers[type] = resolver; }

        static Func<object> Lazy(Func<object> create)
        {
            var gate = new object();
            object value = null;
            var made = false;
            return () =>
            {
                lock (gate)
                {
                    if (!made) { value = create(); made = true; }
                    return value;
                }
            };
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class => RegisterSingleton(typeof(TInterface), theObject);
        public void RegisterSingleton(Type type, object theObject) => Set(type, () => theObject);
        public void RegisterSingleton(Type type, Func<object> theConstructor) => Set(type, Lazy(theConstructor));
        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => RegisterType(typeof(TFrom), typeof(TTo));
        public void RegisterType(Type tFrom, Type tTo) => Set(tFrom, () => IoCConstruct(tTo));
        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface =>
            RegisterSingleton(typeof(TInterface), () => IoCConstruct(typeof(TType)));
        public void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class =>
            RegisterSingleton(typeof(TInterface), () => constructor());
    }
}
