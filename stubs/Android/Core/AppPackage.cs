// Stand-in for the Android package manager's view of the installed app: which assembly is the app, its generated
// Resource class (found by the ResourceDesignerAttribute, as Xamarin finds it) and its Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static class AppPackage
    {
        static readonly Dictionary<(string, string), int> ids = new Dictionary<(string, string), int>();
        static readonly Dictionary<int, (string Type, string Name)> names = new Dictionary<int, (string, string)>();
        static readonly Dictionary<(string, string), string> values = new Dictionary<(string, string), string>();

        public static Assembly Assembly { get; private set; }
        public static Type Resource { get; private set; }
        public static string Root { get; private set; }
        public static string ResDir => Path.Combine(Root, "Resources");

        public static void Load(Assembly app)
        {
            Assembly = app;
            Root = Path.GetDirectoryName(app.Location);
            var attr = app.GetCustomAttribute<ResourceDesignerAttribute>();
            Resource = attr == null ? null : app.GetType(attr.FullName);
            ids.Clear(); names.Clear(); values.Clear();
            foreach (var nested in Resource?.GetNestedTypes() ?? Type.EmptyTypes)
            {
                var type = nested.Name.ToLowerInvariant();
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var id = (int)f.GetValue(null);
                    ids[(type, f.Name)] = id;
                    if (!names.ContainsKey(id)) names[id] = (type, f.Name);
                }
            }
            var dir = Path.Combine(ResDir, "values");
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir, "*.xml"))
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        var name = (string)e.Attribute("name");
                        if (name == null) continue;
                        var kind = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
                        values[(kind, name)] = e.Name.LocalName == "string-array" ? string.Join("\n", e.Elements().Select(i => i.Value)) : e.Value;
                    }
        }

        /// <summary>The constant's type ("string", "layout", "id" ...) and name, or null for an unknown id.</summary>
        public static (string Type, string Name)? NameOf(int id) => names.TryGetValue(id, out var n) ? n : ((string, string)?)null;

        public static int IdOf(string type, string name) => ids.TryGetValue((type.ToLowerInvariant(), name), out var id) ? id : 0;

        /// <summary>The value of a values/*.xml entry by kind ("string", "color", "bool", "integer", "dimen") and name.</summary>
        public static string Value(string kind, string name) => values.TryGetValue((kind, name), out var v) ? v : null;

        /// <summary>Overlays a values entry, as a device overlay would (tests point NewApiURL at their own server).</summary>
        public static void SetValue(string kind, string name, string value) => values[(kind, name)] = value;

        public static string Value(int id) => NameOf(id) is { } n ? Value(n.Type, n.Name) : null;

        public static string LayoutPath(int layoutId) =>
            NameOf(layoutId) is { } n ? Path.Combine(ResDir, n.Type, n.Name + ".xml") : null;
    }
}
