// Stand-in for MvvmCross.Binding.BindingContext: binding contexts (DataContext, DelayBind) and the fluent CreateBindingSet/Bind/For/To API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Combiners;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IDisposable
    {
        object DataContext { get; set; }
        void DelayBind(Action action);
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>Holds the bindings of one view; a new DataContext runs the delayed binds once, then re-points every binding.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<Action> delayed = new List<Action>();
        readonly List<(object Target, IMvxUpdateableBinding Binding)> bindings = new List<(object, IMvxUpdateableBinding)>();
        object dataContext;

        public MvxBindingContext() { }
        public MvxBindingContext(object dataContext) { this.dataContext = dataContext; }

        public object DataContext
        {
            get => dataContext;
            set
            {
                if (ReferenceEquals(dataContext, value)) return;
                dataContext = value;
                OnDataContextChange();
            }
        }

        protected virtual void OnDataContextChange()
        {
            if (delayed.Count > 0)
            {
                var actions = delayed.ToList();
                delayed.Clear();
                foreach (var a in actions) a();
            }
            foreach (var b in bindings.ToList()) b.Binding.DataContext = dataContext;
        }

        public virtual void DelayBind(Action action) => delayed.Add(action);

        public virtual void RegisterBinding(object target, IMvxUpdateableBinding binding) => bindings.Add((target, binding));

        public virtual void ClearAllBindings()
        {
            foreach (var b in bindings) b.Binding.Dispose();
            bindings.Clear();
        }

        public void Dispose()
        {
            ClearAllBindings();
            delayed.Clear();
        }
    }

    /// <summary>
    /// Adds nothing here, so a new DataContext updates the bindings synchronously, just as
    /// MvxBindingContext does; MvvmCross' task-based context runs those updates on a background
    /// task.
    /// </summary>
    public class MvxTaskBasedBindingContext : MvxBindingContext
    {
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner => new MvxFluentBindingDescriptionSet<TTarget, TSource>(self);

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action) => owner.BindingContext.DelayBind(action);

        public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext?.ClearAllBindings();
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IDisposable
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        readonly TOwningTarget owner;
        readonly List<MvxBindingDescription> descriptions = new List<MvxBindingDescription>();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner) { owner = bindingContextOwner; }

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind() => Bind(owner);

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var d = new MvxBindingDescription { Target = childTarget };
            descriptions.Add(d);
            return new MvxFluentBindingDescription<TChildTarget, TSource>(d);
        }

        /// <summary>Creates the bindings against the owner's current DataContext and registers them with its binding context.</summary>
        public virtual void Apply()
        {
            var context = owner.BindingContext;
            foreach (var d in descriptions)
            {
                if (d.Target == null) throw new ArgumentNullException(nameof(d.Target), $"Binding target is null ({d})");
                d.TargetName ??= MvxTargetBindingFactoryRegistry.DefaultName(d.Target);
                var binding = new MvxFullBinding(d);
                context.RegisterBinding(d.Target, binding);
                binding.DataContext = context.DataContext;
            }
            descriptions.Clear();
        }

        public void Dispose() => Apply();
    }

    public class MvxFluentBindingDescription<TTarget, TSource>
    {
        readonly MvxBindingDescription d;

        public MvxFluentBindingDescription(MvxBindingDescription description) { d = description; }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            d.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath) =>
            For(string.Join(".", MvxPath.Parse(targetPropertyPath)));

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            d.Source = MvxPath.Parse(sourcePropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            d.Source = MvxPath.Parse(sourceProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> ByCombining(IMvxValueCombiner combiner, params Expression<Func<TSource, object>>[] properties)
        {
            d.Combiner = combiner;
            d.CombinedSources = properties.Select(MvxPath.Parse).ToList();
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            d.Converter = converter;
            d.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallback)
        {
            d.FallbackValue = fallback;
            d.HasFallback = true;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> CommandParameter(object parameter)
        {
            d.CommandParameter = parameter;
            d.HasCommandParameter = true;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            d.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);
        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);
    }
}
