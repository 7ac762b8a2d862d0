// Stand-in for the MvvmCross binding engine (MvvmCross.Binding.*, .WeakSubscription): source paths watched through INotifyPropertyChanged, target properties/events set by reflection, converters, combiners, modes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Combiners;
using MvvmCross.Converters;
using MvvmCross.Logging;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode { Default, TwoWay, OneWay, OneTime, OneWayToSource }

    /// <summary>One step of a path: a property name, or an indexer key when Name is null.</summary>
    public sealed class MvxPathStep
    {
        public string Name;
        public object Index;
        public override string ToString() => Name ?? $"[{Index}]";
    }

    public static class MvxPath
    {
        /// <summary>Parses "A.B[key].C" (an int key stays an int).</summary>
        public static List<MvxPathStep> Parse(string path)
        {
            var steps = new List<MvxPathStep>();
            foreach (var part in (path ?? "").Split('.', StringSplitOptions.RemoveEmptyEntries))
            {
                var rest = part.Trim();
                var open = rest.IndexOf('[');
                if (open != 0) steps.Add(new MvxPathStep { Name = open < 0 ? rest : rest.Substring(0, open) });
                while (open >= 0)
                {
                    var close = rest.IndexOf(']', open);
                    var key = rest.Substring(open + 1, close - open - 1).Trim().Trim('"', '\'');
                    steps.Add(new MvxPathStep { Index = int.TryParse(key, out var i) ? i : key });
                    rest = rest.Substring(close + 1);
                    open = rest.IndexOf('[');
                }
            }
            return steps;
        }

        /// <summary>Reads the path of a lambda such as vm => vm.A.B["key"]; a call to a static method returning a string (v => v.BindClick()) yields that name.</summary>
        public static List<MvxPathStep> Parse(LambdaExpression lambda)
        {
            var steps = new List<MvxPathStep>();
            var e = lambda.Body;
            while (true)
            {
                switch (e)
                {
                    case UnaryExpression u when u.NodeType is ExpressionType.Convert or ExpressionType.ConvertChecked or ExpressionType.TypeAs:
                        e = u.Operand;
                        continue;
                    case MemberExpression m:
                        steps.Insert(0, new MvxPathStep { Name = m.Member.Name });
                        e = m.Expression;
                        continue;
                    case MethodCallExpression c when c.Method.IsStatic && c.Method.ReturnType == typeof(string) && c.Arguments.Count == 1:
                        steps.Insert(0, new MvxPathStep { Name = (string)c.Method.Invoke(null, new object[] { null }) });
                        e = c.Arguments[0];
                        continue;
                    case ParameterExpression:
                        return steps;
                    default:
                        throw new ArgumentException($"Unsupported binding expression {lambda}");
                }
            }
        }

        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is { } p && p.GetIndexParameters().Length == 0)
                    return p;
            foreach (var i in type.GetInterfaces())
                if (i.GetProperty(name) is { } p) return p;
            return null;
        }

        static PropertyInfo FindIndexer(Type type, object key) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 1)
                .OrderBy(p => p.GetIndexParameters()[0].ParameterType == key?.GetType() ? 0 : 1)
                .FirstOrDefault(p => Change(key, p.GetIndexParameters()[0].ParameterType, out _));

        /// <summary>Reads one step; false when it cannot be read.</summary>
        public static bool TryGet(object source, MvxPathStep step, out object value)
        {
            value = null;
            if (source == null) return false;
            if (step.Name != null)
            {
                var p = FindProperty(source.GetType(), step.Name);
                if (p?.GetMethod == null) return false;
                value = p.GetValue(source);
                return true;
            }
            if (source is Array a && Change(step.Index, typeof(int), out var ai))
            {
                if ((int)ai < 0 || (int)ai >= a.Length) return false;
                value = a.GetValue((int)ai);
                return true;
            }
            var ix = FindIndexer(source.GetType(), step.Index);
            if (ix == null) return false;
            Change(step.Index, ix.GetIndexParameters()[0].ParameterType, out var k);
            if (source is IList l && k is int n && (n < 0 || n >= l.Count)) return false;
            if (source is IDictionary d && !d.Contains(k)) return false;
            try { value = ix.GetValue(source, new[] { k }); }
            catch (TargetInvocationException e) when (e.InnerException is KeyNotFoundException or ArgumentOutOfRangeException) { return false; }
            return true;
        }

        public static Type TypeOf(object source, MvxPathStep step) =>
            source == null ? null : step.Name != null ? FindProperty(source.GetType(), step.Name)?.PropertyType : FindIndexer(source.GetType(), step.Index)?.PropertyType;

        public static bool TrySet(object source, MvxPathStep step, object value)
        {
            if (source == null) return false;
            if (step.Name != null)
            {
                var p = FindProperty(source.GetType(), step.Name);
                if (p?.SetMethod == null || !Change(value, p.PropertyType, out var v)) return false;
                p.SetValue(source, v);
                return true;
            }
            var ix = FindIndexer(source.GetType(), step.Index);
            if (ix?.SetMethod == null || !Change(value, ix.PropertyType, out var iv)) return false;
            Change(step.Index, ix.GetIndexParameters()[0].ParameterType, out var k);
            ix.SetValue(source, iv, new[] { k });
            return true;
        }

        /// <summary>Converts a value to a type as bindings do: assignable as is, enums, IConvertible, anything to string.</summary>
        public static bool Change(object value, Type type, out object result)
        {
            result = null;
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                if (type.IsValueType && underlying == type) result = Activator.CreateInstance(type);
                return true;
            }
            if (type.IsInstanceOfType(value) || underlying.IsInstanceOfType(value)) { result = value; return true; }
            try
            {
                if (underlying == typeof(string)) result = value.ToString();
                else if (underlying.IsEnum) result = value is string s ? Enum.Parse(underlying, s, true) : Enum.ToObject(underlying, value);
                else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying)) result = System.Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
                else return false;
                return true;
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException)
            {
                return false;
            }
        }
    }
}

namespace MvvmCross.WeakSubscription
{
    /// <summary>Watches a path from a root object: re-subscribes along the path whenever a step changes.</summary>
    public sealed class MvxSourceObserver : IDisposable
    {
        readonly List<MvxPathStep> steps;
        readonly Action changed;
        readonly List<Action> unsubscribe = new List<Action>();
        object root;

        public MvxSourceObserver(List<MvxPathStep> steps, Action changed)
        {
            this.steps = steps;
            this.changed = changed;
        }

        public object Root
        {
            get => root;
            set { root = value; Subscribe(); }
        }

        public bool Listen { get; set; } = true;

        public object Value
        {
            get
            {
                var current = root;
                if (current == null) return MvxBindingConstant.UnsetValue;
                foreach (var s in steps)
                    if (!MvxPath.TryGet(current, s, out current)) return MvxBindingConstant.UnsetValue;
                return current;
            }
        }

        /// <summary>Writes to the last step (two-way bindings); false when the path cannot be walked.</summary>
        public bool TrySetValue(object value, Func<Type, object> convertBack)
        {
            if (steps.Count == 0) return false;
            var current = root;
            for (var i = 0; i < steps.Count - 1; i++)
                if (!MvxPath.TryGet(current, steps[i], out current)) return false;
            var v = convertBack(MvxPath.TypeOf(current, steps[^1]) ?? typeof(object));
            return v != MvxBindingConstant.UnsetValue && v != MvxBindingConstant.DoNothing && MvxPath.TrySet(current, steps[^1], v);
        }

        void Subscribe()
        {
            Unsubscribe();
            if (!Listen) return;
            var current = root;
            foreach (var step in steps)
            {
                if (current == null) break;
                if (current is INotifyPropertyChanged npc)
                {
                    PropertyChangedEventHandler h = (s, e) =>
                    {
                        var n = e.PropertyName;
                        if (string.IsNullOrEmpty(n) || n == step.Name || (step.Name == null && (n == "Item[]" || n == "Item"))) OnChanged();
                    };
                    npc.PropertyChanged += h;
                    unsubscribe.Add(() => npc.PropertyChanged -= h);
                }
                if (step.Name == null && current is INotifyCollectionChanged ncc)
                {
                    NotifyCollectionChangedEventHandler h = (s, e) => OnChanged();
                    ncc.CollectionChanged += h;
                    unsubscribe.Add(() => ncc.CollectionChanged -= h);
                }
                if (!MvxPath.TryGet(current, step, out current)) break;
            }
        }

        /// <summary>A change (on any thread) is handled on the UI thread: re-subscribe, then notify.</summary>
        void OnChanged() => MvxMainThreadDispatcher.Run(() =>
        {
            if (root == null) return;
            Subscribe();
            changed();
        });

        void Unsubscribe()
        {
            foreach (var u in unsubscribe) u();
            unsubscribe.Clear();
        }

        public void Dispose()
        {
            Unsubscribe();
            root = null;
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>The view side of a binding: sets a value on the target; raises ValueChanged when the target changes it (two-way).</summary>
    public abstract class MvxTargetBinding : IDisposable
    {
        protected MvxTargetBinding(object target) { Target = target; }

        public object Target { get; }
        public virtual Type TargetValueType => typeof(object);
        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
        /// <summary>
        /// The event argument is the new target value itself, whereas MvvmCross's MvxTargetBinding
        /// raises ValueChanged with an MvxTargetChangedEventArgs that wraps the value.
        /// </summary>
        public event EventHandler<object> ValueChanged;

        public abstract void SetValue(object value);
        public virtual void SubscribeToEvents() { }
        protected void FireValueChanged(object value) => ValueChanged?.Invoke(this, value);
        public virtual void Dispose() { }
    }

    /// <summary>Sets a property by reflection; two-way through an event named after it (Text -> TextChanged, Value -> ValueChanged).</summary>
    public class MvxPropertyInfoTargetBinding : MvxTargetBinding
    {
        readonly PropertyInfo property;
        readonly MvxBindingMode defaultMode;
        EventInfo changedEvent;
        Delegate handler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property, MvxBindingMode defaultMode = MvxBindingMode.OneWay) : base(target)
        {
            this.property = property;
            this.defaultMode = defaultMode;
        }

        public override Type TargetValueType => property.PropertyType;
        public override MvxBindingMode DefaultMode => defaultMode;

        public override void SetValue(object value)
        {
            if (property.SetMethod == null) return;
            if (!MvxPath.Change(value, property.PropertyType, out var v))
                throw new InvalidCastException($"Cannot set {property.Name} ({property.PropertyType.Name}) to {value?.GetType().Name}");
            if (property.GetMethod != null && Same(v)) return;
            property.SetValue(Target, v);
        }

        bool Same(object v)
        {
            try { return Equals(property.GetValue(Target), v); }
            catch (TargetInvocationException) { return false; }
        }

        public override void SubscribeToEvents()
        {
            changedEvent = Target.GetType().GetEvent(property.Name + "Changed");
            if (changedEvent == null || handler != null) return;
            var invoke = changedEvent.EventHandlerType.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            var call = Expression.Call(Expression.Constant(this), typeof(MvxPropertyInfoTargetBinding).GetMethod(nameof(OnTargetChanged), BindingFlags.NonPublic | BindingFlags.Instance));
            handler = Expression.Lambda(changedEvent.EventHandlerType, call, ps).Compile();
            changedEvent.AddEventHandler(Target, handler);
        }

        void OnTargetChanged() => FireValueChanged(property.GetValue(Target));

        public override void Dispose()
        {
            if (handler != null) changedEvent.RemoveEventHandler(Target, handler);
            handler = null;
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    /// <summary>Named targets the platform adds (Click, Visible ...) and the default name for a target without For().</summary>
    public static class MvxTargetBindingFactoryRegistry
    {
        static readonly List<Func<object, string, MvxTargetBinding>> factories = new List<Func<object, string, MvxTargetBinding>>();
        static readonly List<Func<object, string>> defaultNames = new List<Func<object, string>>();

        public static void RegisterFactory(Func<object, string, MvxTargetBinding> factory) { lock (factories) factories.Insert(0, factory); }
        public static void RegisterDefaultName(Func<object, string> name) { lock (defaultNames) defaultNames.Insert(0, name); }

        public static string DefaultName(object target)
        {
            lock (defaultNames)
                foreach (var f in defaultNames)
                    if (f(target) is { } n) return n;
            return "DataContext";
        }

        public static MvxTargetBinding Create(object target, string name)
        {
            lock (factories)
                foreach (var f in factories)
                    if (f(target, name) is { } b) return b;
            var dot = name.LastIndexOf('.');
            if (dot > 0)
            {
                var parent = target;
                foreach (var s in MvxPath.Parse(name.Substring(0, dot)))
                    if (!MvxPath.TryGet(parent, s, out parent) || parent == null) throw new ArgumentException($"Cannot walk {name} on {target.GetType().Name}");
                target = parent;
                name = name.Substring(dot + 1);
            }
            var p = MvxPath.FindProperty(target.GetType(), name) ?? throw new ArgumentException($"{target.GetType().Name} has no property {name} to bind");
            return new MvxPropertyInfoTargetBinding(target, p);
        }
    }
}

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }

    /// <summary>What a fluent Bind(...) statement describes.</summary>
    public class MvxBindingDescription
    {
        public object Target;
        public string TargetName;
        public List<MvxPathStep> Source = new List<MvxPathStep>();
        public IMvxValueCombiner Combiner;
        public List<List<MvxPathStep>> CombinedSources;
        public IMvxValueConverter Converter;
        public object ConverterParameter;
        public object FallbackValue;
        public bool HasFallback;
        public object CommandParameter;
        public bool HasCommandParameter;
        public MvxBindingMode Mode;

        public override string ToString() =>
            $"{Target?.GetType().Name}.{TargetName} <- {(Combiner != null ? Combiner.GetType().Name : string.Join(".", Source))}";
    }

    /// <summary>A live source-to-target binding.</summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        readonly MvxBindingDescription description;
        readonly MvxTargetBinding target;
        readonly List<MvxSourceObserver> sources;
        readonly MvxBindingMode mode;
        bool updatingTarget, updatingSource;
        object dataContext;

        public MvxFullBinding(MvxBindingDescription description)
        {
            this.description = description;
            target = MvxTargetBindingFactoryRegistry.Create(description.Target, description.TargetName);
            mode = description.Mode == MvxBindingMode.Default ? target.DefaultMode : description.Mode;
            var paths = description.Combiner != null ? description.CombinedSources : new List<List<MvxPathStep>> { description.Source };
            sources = paths.Select(p => new MvxSourceObserver(p, OnSourceChanged)
            {
                Listen = mode is MvxBindingMode.OneWay or MvxBindingMode.TwoWay
            }).ToList();
            if (mode is MvxBindingMode.TwoWay or MvxBindingMode.OneWayToSource)
            {
                target.ValueChanged += OnTargetChanged;
                target.SubscribeToEvents();
            }
        }

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                foreach (var s in sources) s.Root = value;
                if (mode != MvxBindingMode.OneWayToSource) UpdateTarget();
            }
        }

        void OnSourceChanged()
        {
            if (!updatingSource) UpdateTarget();
        }

        object SourceValue()
        {
            if (description.Combiner == null) return sources[0].Value;
            return description.Combiner.Combine(sources.Select(s => s.Value).ToList());
        }

        void UpdateTarget()
        {
            object value;
            try
            {
                value = SourceValue();
                if (value != MvxBindingConstant.UnsetValue && description.Converter != null)
                    value = description.Converter.Convert(value, target.TargetValueType, description.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            catch (Exception e)
            {
                Warn(e, "reading the source");
                value = MvxBindingConstant.UnsetValue;
            }
            if (value == MvxBindingConstant.DoNothing) return;
            if (value == MvxBindingConstant.UnsetValue)
                value = description.HasFallback ? description.FallbackValue
                    : target.TargetValueType.IsValueType ? Activator.CreateInstance(target.TargetValueType) : null;
            if (description.HasCommandParameter && value is ICommand command) value = new MvxParameterCommand(command, description.CommandParameter);
            updatingTarget = true;
            try { target.SetValue(value); }
            catch (Exception e) { Warn(e, "setting the target"); }
            finally { updatingTarget = false; }
        }

        void OnTargetChanged(object sender, object value)
        {
            if (updatingTarget || dataContext == null) return;
            updatingSource = true;
            try
            {
                sources[0].TrySetValue(value, type => description.Converter == null ? value
                    : description.Converter.ConvertBack(value, type, description.ConverterParameter, CultureInfo.CurrentUICulture));
            }
            catch (Exception e) { Warn(e, "updating the source"); }
            finally { updatingSource = false; }
        }

        void Warn(Exception e, string what)
        {
            var error = e is TargetInvocationException { InnerException: { } inner } ? inner : e;
            MvxLogHost.Default?.LogWarning(error, "Binding {0}: failed {1}", description, what);
        }

        public void Dispose()
        {
            target.ValueChanged -= OnTargetChanged;
            target.Dispose();
            foreach (var s in sources) s.Dispose();
        }
    }

    /// <summary>Passes a fixed parameter to a bound command (CommandParameter(...)).</summary>
    public class MvxParameterCommand : ICommand
    {
        readonly ICommand inner;
        readonly object parameter;

        public MvxParameterCommand(ICommand inner, object parameter)
        {
            this.inner = inner;
            this.parameter = parameter;
        }

        public event EventHandler CanExecuteChanged
        {
            add => inner.CanExecuteChanged += value;
            remove => inner.CanExecuteChanged -= value;
        }

        public bool CanExecute(object _) => inner.CanExecute(parameter);
        public void Execute(object _) => inner.Execute(parameter);
    }
}
