// Stand-in for Java.Lang (Object, String, Class, Throwable ...) and Java.Lang.Reflect: no JNI, the handle is always
// zero; a boxed value (int, float, string ...) can ride in a Java.Lang.Object as Java's boxing does.
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object : IDisposable, IConvertible
    {
        internal object Boxed;
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { }
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }

        public override string ToString() => Boxed != null ? Convert.ToString(Boxed, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
        public override bool Equals(object obj) => Boxed != null && obj is Object o ? Equals(Boxed, o.Boxed) : base.Equals(obj);
        public override int GetHashCode() => Boxed?.GetHashCode() ?? base.GetHashCode();

        static Object Box(object v) => new Object { Boxed = v };
        public static implicit operator Object(int v) => Box(v);
        public static implicit operator Object(long v) => Box(v);
        public static implicit operator Object(float v) => Box(v);
        public static implicit operator Object(double v) => Box(v);
        public static implicit operator Object(bool v) => Box(v);
        public static implicit operator Object(string v) => v == null ? null : new String(v);
        public static explicit operator int(Object o) => Convert.ToInt32(o.Boxed);
        public static explicit operator float(Object o) => Convert.ToSingle(o.Boxed);
        public static explicit operator string(Object o) => o?.ToString();

        IConvertible C => Boxed as IConvertible ?? throw new InvalidCastException(GetType().FullName);
        TypeCode IConvertible.GetTypeCode() => Boxed is IConvertible c ? c.GetTypeCode() : TypeCode.Object;
        bool IConvertible.ToBoolean(IFormatProvider p) => C.ToBoolean(p);
        byte IConvertible.ToByte(IFormatProvider p) => C.ToByte(p);
        char IConvertible.ToChar(IFormatProvider p) => C.ToChar(p);
        DateTime IConvertible.ToDateTime(IFormatProvider p) => C.ToDateTime(p);
        decimal IConvertible.ToDecimal(IFormatProvider p) => C.ToDecimal(p);
        double IConvertible.ToDouble(IFormatProvider p) => C.ToDouble(p);
        short IConvertible.ToInt16(IFormatProvider p) => C.ToInt16(p);
        int IConvertible.ToInt32(IFormatProvider p) => C.ToInt32(p);
        long IConvertible.ToInt64(IFormatProvider p) => C.ToInt64(p);
        sbyte IConvertible.ToSByte(IFormatProvider p) => C.ToSByte(p);
        float IConvertible.ToSingle(IFormatProvider p) => C.ToSingle(p);
        string IConvertible.ToString(IFormatProvider p) => ToString();
        object IConvertible.ToType(Type t, IFormatProvider p) => C.ToType(t, p);
        ushort IConvertible.ToUInt16(IFormatProvider p) => C.ToUInt16(p);
        uint IConvertible.ToUInt32(IFormatProvider p) => C.ToUInt32(p);
        ulong IConvertible.ToUInt64(IFormatProvider p) => C.ToUInt64(p);
    }

    public partial interface ICharSequence
    {
        char CharAt(int index);
        int Length();
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string value) { Boxed = value ?? ""; }
        public char CharAt(int index) => ((string)Boxed)[index];
        public int Length() => ((string)Boxed).Length;
        public override string ToString() => (string)Boxed;
    }

    public sealed class Class : Object
    {
        readonly Type type;
        Class(Type type) { this.type = type; }
        public static Class FromType(Type type) => new Class(type);
        /// <summary>The Java name Xamarin generates for a managed type: its namespace lowercased, then the type name.</summary>
        public string Name => type.Namespace?.ToLowerInvariant() + "." + type.Name;
        public Reflect.Field GetDeclaredField(string name) =>
            type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) is FieldInfo f
                ? new Reflect.Field(f) : throw new NoSuchFieldException(name);
    }

    public static class Integer
    {
        public static string ToHexString(int i) => i.ToString("x");
    }

    public static class Math
    {
        public static float Min(float a, float b) => System.Math.Min(a, b);
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class ClassCastException : RuntimeException
    {
        public ClassCastException(string message) : base(message) { }
    }

    public class NoSuchFieldException : Exception
    {
        public NoSuchFieldException(string message) : base(message) { }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Field : Java.Lang.Object
    {
        readonly FieldInfo info;
        internal Field(FieldInfo info) { this.info = info; }
        /// <summary>
        /// Accessible is only stored: Set and Get reach private fields whether or not it is true,
        /// where Java throws IllegalAccessException until setAccessible(true).
        /// </summary>
        public bool Accessible { get; set; }
        public string Name => info.Name;
        public void Set(Java.Lang.Object obj, Java.Lang.Object value) =>
            info.SetValue(obj, value != null && value.Boxed != null && !info.FieldType.IsInstanceOfType(value) ? Convert.ChangeType(value.Boxed, info.FieldType) : value);
        public Java.Lang.Object Get(Java.Lang.Object obj) => info.GetValue(obj) is var v && v is Java.Lang.Object o ? o : v == null ? null : new Java.Lang.Object { Boxed = v };
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        /// <summary>
        /// The name argument is discarded, while Xamarin's ExportAttribute keeps it as the
        /// Java-side method name.
        /// </summary>
        public ExportAttribute(string name) { }
    }
}
