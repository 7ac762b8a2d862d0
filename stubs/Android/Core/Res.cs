// Stand-in for android.content.res.Resources / Configuration, android.util (DisplayMetrics, TypedValue, Log) and
// android.content.pm.PackageManager: values come from the app's Resources/values/*.xml and its AndroidManifest.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;

namespace Android
{
    /// <summary>The app imports this class (using static) but uses none of its constants; the class has to exist.</summary>
    public static class Manifest { }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        public Configuration(Configuration o) { Locale = o.Locale; FontScale = o.FontScale; DensityDpi = o.DensityDpi; }
        public Java.Util.Locale Locale { get; set; }
        public float FontScale { get; set; } = 1f;
        public int DensityDpi { get; set; } = 440;
    }

    public class Resources : Java.Lang.Object
    {
        internal Resources() { }
        /// <summary>
        /// This gives the app's own resources from the current phone; Android's Resources.getSystem
        /// holds framework resources only.
        /// </summary>
        public static Resources System => Phone.Current?.Resources ?? new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration { Locale = Java.Util.Locale.Default };

        /// <summary>
        /// Only the locale and font scale are taken; metrics and DensityDpi are ignored, whereas
        /// Android applies the whole configuration and the given metrics.
        /// </summary>
        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
        {
            if (config?.Locale != null) Configuration.Locale = config.Locale;
            if (config != null) Configuration.FontScale = config.FontScale;
        }

        static string Raw(int id) => AppPackage.Value(id);

        /// <summary>A value with @kind/name references followed (as aapt resolves them).</summary>
        internal static string Resolve(string v)
        {
            for (int i = 0; i < 8 && v != null && v.StartsWith("@") && v.Contains('/'); i++)
            {
                var kind = v.Substring(1, v.IndexOf('/') - 1).TrimStart('+');
                v = AppPackage.Value(kind, v.Substring(v.IndexOf('/') + 1));
            }
            return v;
        }

        string Require(int id) => Resolve(Raw(id)) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

        /// <summary>Android string resources: \n, \' and \" escapes, surrounding quotes dropped.</summary>
        internal static string Unescape(string s)
        {
            if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }

        public string GetString(int id) => Unescape(Require(id));
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => JavaFormat(GetString(id), formatArgs);
        public string[] GetStringArray(int id) => Require(id).Split('\n').Select(s => Unescape(Resolve(s.Trim()))).ToArray();

        public int GetColor(int id) => ParseColor(Require(id));
        public int GetColor(int id, Theme theme) => GetColor(id);
        public bool GetBoolean(int id) => bool.Parse(Require(id));

        /// <summary>"pkg:type/name" or name + defType; framework ("android:") ids get stable numbers of their own.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var pkg = defPackage;
            if (name.Contains(':')) { pkg = name.Substring(0, name.IndexOf(':')); name = name.Substring(name.IndexOf(':') + 1); }
            var type = defType;
            if (name.Contains('/')) { type = name.Substring(0, name.IndexOf('/')); name = name.Substring(name.IndexOf('/') + 1); }
            if (type == null) return 0;
            if (pkg == "android") return FrameworkId(type, name);
            return AppPackage.IdOf(type, name);
        }

        internal static int FrameworkId(string type, string name)
        {
            uint h = 2166136261;
            foreach (var c in type + "/" + name) h = (h ^ c) * 16777619;
            return 0x01030000 | (int)(h & 0xFFFF);
        }

        internal static int ParseColor(string v)
        {
            v = v.Trim().TrimStart('#');
            if (v.Length == 3 || v.Length == 4) v = string.Concat(v.Select(c => new string(c, 2)));
            if (v.Length == 6) v = "ff" + v;
            return unchecked((int)uint.Parse(v, NumberStyles.HexNumber));
        }

        /// <summary>java.util.Formatter's %s, %d, %f and %1$s forms.</summary>
        internal static string JavaFormat(string format, object[] args)
        {
            int next = 0;
            // Width and flags are dropped, %f without a precision is printed as plain text, and %x
            // is printed like %s in decimal; java.util.Formatter pads to the width, prints %f with
            // six decimals and prints %x in hex.
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*\d*(?:\.\d+)?)([sSdfx%n])", m =>
            {
                if (m.Groups[3].Value == "%") return "%";
                if (m.Groups[3].Value == "n") return "\n";
                int i = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                var a = i < args.Length ? args[i] : null;
                var raw = a is Java.Lang.Object o && o.Boxed != null ? o.Boxed : a;
                return m.Groups[3].Value == "f" && m.Groups[2].Value.StartsWith(".")
                    ? Convert.ToDouble(raw, CultureInfo.InvariantCulture).ToString("F" + m.Groups[2].Value.Substring(1), CultureInfo.InvariantCulture)
                    : Convert.ToString(raw, CultureInfo.InvariantCulture);
            });
        }

        public sealed class Theme : Java.Lang.Object { }

        public class NotFoundException : AndroidRuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Util
{
    /// <summary>
    /// A new DisplayMetrics here already describes a 1080×2340, 440 dpi screen; Android's starts
    /// with all fields zero until it is filled.
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Density { get; set; } = 2.75f;
        public int DensityDpi { get; set; } = 440;
        public float ScaledDensity { get; set; } = 2.75f;
        public float Xdpi { get; set; } = 432.6f;
        public float Ydpi { get; set; } = 431.7f;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Px => value,
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            _ => value * metrics.Xdpi / 25.4f,
        };
    }

    public enum LogPriority { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7 }

    /// <summary>Log lines go to the device's log (Phone.Log), as logcat would show them.</summary>
    public static class Log
    {
        public static int WriteLine(LogPriority priority, string tag, string msg)
        {
            var line = "VDIWEA"[(int)priority - 2] + "/" + tag + ": " + msg;
            var log = Phone.Current?.Log;
            if (log != null) lock (log) log.Add(line);
            return line.Length;
        }
        public static int Verbose(string tag, string msg) => WriteLine(LogPriority.Verbose, tag, msg);
        public static int Debug(string tag, string msg) => WriteLine(LogPriority.Debug, tag, msg);
        public static int Info(string tag, string msg) => WriteLine(LogPriority.Info, tag, msg);
        public static int Warn(string tag, string msg) => WriteLine(LogPriority.Warn, tag, msg);
        public static int Error(string tag, string msg) => WriteLine(LogPriority.Error, tag, msg);
        public static int Error(string tag, string msg, Java.Lang.Throwable tr) => WriteLine(LogPriority.Error, tag, msg + "\n" + tr);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    [Flags] public enum PackageInfoFlags { Activities = 1, Receivers = 2, Services = 4, MetaData = 128 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager() { }

        /// <summary>The app's own package, as read from its manifest.</summary>
        internal PackageInfo Own { get; set; } = new PackageInfo();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName == Own.PackageName) return new PackageInfo { PackageName = Own.PackageName, VersionName = Own.VersionName, VersionCode = Own.VersionCode };
            // Any other installed package reports a fixed VersionName "1.0" and VersionCode 1;
            // Android gives that package's own values.
            if (Context.Device.InstalledPackages.Contains(packageName)) return new PackageInfo { PackageName = packageName, VersionName = "1.0", VersionCode = 1 };
            throw new NameNotFoundException(packageName);
        }

        /// <summary>The app's own launcher activity; another package only when the device has it installed.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            var phone = Context.Device;
            Intent intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetPackage(packageName);
            if (packageName == Own.PackageName)
            {
                var launcher = phone.MainLauncher;
                if (launcher == null) return null;
                intent.SetClass(phone.Application, launcher);
            }
            else if (!phone.InstalledPackages.Contains(packageName)) return null;
            return intent.AddFlags(ActivityFlags.NewTask);
        }

        /// <summary>
        /// The feature list is fixed, so HasSystemFeature does not depend on any device setting,
        /// unlike Android.
        /// </summary>
        static readonly HashSet<string> features = new HashSet<string>
        {
            "android.hardware.microphone", "android.hardware.touchscreen", "android.hardware.wifi", "android.hardware.camera",
            "android.hardware.telephony", "android.hardware.screen.portrait",
        };
        public bool HasSystemFeature(string name) => features.Contains(name);

        public class NameNotFoundException : AndroidException
        {
            public NameNotFoundException() { }
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
