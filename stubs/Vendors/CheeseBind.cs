// Stand-in for CheeseBind: injects fields/properties marked [BindView(id)] with the views found by id.
using System;
using System.Reflection;
using Android.Views;

namespace CheeseBind
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class BindView : Attribute
    {
        public BindView(int value) { Value = value; }
        public int Value { get; }
    }

    public static class Cheeseknife
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Sets each marked member to source.FindViewById(id) (null when absent).</summary>
        public static void Bind(object target, View source) => Inject(target, source.FindViewById);

        /// <summary>Clears every marked member.</summary>
        public static void Reset(object target) => Inject(target, id => null);

        static void Inject(object target, Func<int, View> find)
        {
            for (var type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members))
                    if (field.GetCustomAttribute<BindView>(true) is BindView bind)
                        field.SetValue(target, Check(find(bind.Value), field.FieldType, field));
                foreach (var property in type.GetProperties(Members))
                    if (property.CanWrite && property.GetCustomAttribute<BindView>(true) is BindView bind)
                        property.SetValue(target, Check(find(bind.Value), property.PropertyType, property));
            }
        }

        static View Check(View view, Type type, MemberInfo member) => view == null || type.IsInstanceOfType(view) ? view
            : throw new InvalidCastException($"View {view.GetType().Name} cannot be bound to {member.DeclaringType?.Name}.{member.Name} ({type.Name}).");
    }
}
