// Stand-in for android.view.LayoutInflater: builds views from the app's Resources/layout/NAME.xml. A plain element
// name is an Android.Widget/Views/Webkit class, a dotted one a .NET type's full name (case-insensitive, a leading
// "com." may be dropped); views are made through their (Context, IAttributeSet) constructor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Inflate loads a layout file and builds its root view, then InflateChildren walks the
    /// elements depth first, adding each view to its parent with layout params from that parent's
    /// GenerateLayoutParams; include and merge splice in other files. FindViewType maps element
    /// names to types, caching a reflection scan of the loaded assemblies, and CreateView calls the
    /// (Context, IAttributeSet) constructor.
    /// </summary>
    public class InflateException : Java.Lang.Throwable
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message, inner) { }
    }

    public partial class LayoutInflater : Java.Lang.Object
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        public const string AppNs = "http://schemas.android.com/apk/res-auto";
        static readonly string[] PlainPrefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static Dictionary<string, Type> viewTypes;

        protected LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        /// <summary>
        /// A new inflater comes back on each call, whereas Android's From asks the context for its
        /// shared LayoutInflater service.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context ?? throw new ArgumentNullException(nameof(context)));

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var path = AppPackage.LayoutPath(resource);
            if (path == null || !File.Exists(path))
                throw new Resources.NotFoundException($"Resource ID #0x{resource:x} is not a layout with a file ({path ?? "no such layout constant"})");
            var el = XDocument.Load(path, LoadOptions.SetLineInfo).Root;
            return Inflate(el, root, attachToRoot, Path.GetFileName(path));
        }

        View Inflate(XElement el, ViewGroup root, bool attachToRoot, string file)
        {
            if (el.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException($"{file}: <merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(el, root, file);
                return root;
            }
            var attrs = new XmlAttributeSet(el);
            var view = CreateView(el, attrs, file);
            ViewGroup.LayoutParams lp = null;
            if (root != null)
            {
                lp = root.GenerateLayoutParams(attrs);
                if (!attachToRoot) view.LayoutParameters = lp;
            }
            else view.LayoutParameters ??= new ViewGroup.MarginLayoutParams(Context, attrs);
            InflateChildren(el, view, file);
            if (root != null && attachToRoot)
            {
                root.AddView(view, lp);
                return root;
            }
            return view;
        }

        void InflateChildren(XElement parentEl, View parent, string file)
        {
            foreach (var el in parentEl.Elements())
            {
                var name = el.Name.LocalName;
                // These are skipped outright, where Android gives focus to the parent for
                // requestFocus and sets a keyed tag on it for tag.
                if (name == "requestFocus" || name == "tag") continue;
                if (!(parent is ViewGroup group))
                    throw new InflateException($"{file} line #{Line(el)}: <{name}> is inside <{parentEl.Name.LocalName}>, which is not a ViewGroup");
                if (name == "include")
                {
                    Include(el, group, file);
                    continue;
                }
                var attrs = new XmlAttributeSet(el);
                var view = CreateView(el, attrs, file);
                var lp = group.GenerateLayoutParams(attrs);
                InflateChildren(el, view, file);
                group.AddView(view, lp);
            }
        }

        void Include(XElement inc, ViewGroup parent, string file)
        {
            var incAttrs = new XmlAttributeSet(inc);
            var layout = ResolveReference(incAttrs.GetAttributeValue(null, "layout"));
            var path = AppPackage.LayoutPath(layout);
            if (path == null || !File.Exists(path)) throw new InflateException($"{file} line #{Line(inc)}: <include> names no layout file: {incAttrs.GetAttributeValue(null, "layout")}");
            var el = XDocument.Load(path, LoadOptions.SetLineInfo).Root;
            var incFile = Path.GetFileName(path);
            if (el.Name.LocalName == "merge")
            {
                InflateChildren(el, parent, incFile);
                return;
            }
            var attrs = new XmlAttributeSet(el);
            var view = CreateView(el, attrs, incFile);
            var lp = parent.GenerateLayoutParams(incAttrs.GetAttributeValue(AndroidNs, "layout_width") != null ? incAttrs : attrs);
            InflateChildren(el, view, incFile);
            var id = ResolveReference(incAttrs.IdAttribute);
            if (id != 0) view.Id = id;
            var vis = incAttrs.GetAttributeValue(AndroidNs, "visibility");
            if (vis != null) view.Visibility = ParseVisibility(vis);
            parent.AddView(view, lp);
        }

        View CreateView(XElement el, IAttributeSet attrs, string file)
        {
            var name = el.Name.LocalName == "view" ? (string)el.Attribute("class") : el.Name.LocalName;
            var type = FindViewType(name)
                ?? throw new InflateException($"{file} line #{Line(el)}: Error inflating class {name}: no view class of that name is loaded");
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null)
                ?? throw new InflateException($"{file} line #{Line(el)}: Error inflating class {name}: {type.FullName} has no (Context, IAttributeSet) constructor");
            try
            {
                return (View)ctor.Invoke(new object[] { Context, attrs });
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException($"{file} line #{Line(el)}: Error inflating class {name}: {e.InnerException?.Message}", e.InnerException);
            }
        }

        static int Line(XElement el) => ((IXmlLineInfo)el).LineNumber;

        internal static Type FindViewType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!name.Contains('.'))
                return PlainPrefixes.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null);
            for (int pass = 0; pass < 2; pass++)
            {
                if (pass == 1 || viewTypes == null) viewTypes = LoadViewTypes();
                var key = name.ToLowerInvariant();
                if (viewTypes.TryGetValue(key, out var t) || key.StartsWith("com.") && viewTypes.TryGetValue(key.Substring(4), out t)) return t;
            }
            return null;
        }

        static Dictionary<string, Type> LoadViewTypes()
        {
            var map = new Dictionary<string, Type>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    if (typeof(View).IsAssignableFrom(t) && t.FullName != null) map[t.FullName.Replace('+', '.').ToLowerInvariant()] = t;
            }
            return map;
        }

        /// <summary>A resource reference's id: @+id/x, @id/x, @drawable/x, @android:id/x ...; 0 for anything else.</summary>
        internal static int ResolveReference(string value)
        {
            if (value == null || !value.StartsWith("@") || !value.Contains('/')) return 0;
            var v = value.TrimStart('@', '+');
            var slash = v.IndexOf('/');
            var type = v.Substring(0, slash);
            var name = v.Substring(slash + 1);
            if (type.StartsWith("android:")) return Resources.FrameworkId(type.Substring(8), name);
            return AppPackage.IdOf(type, name);
        }

        /// <summary>android:text and friends: a literal, or @string/x read from the app's values.</summary>
        internal static string ResolveText(Context context, string value)
        {
            if (value == null) return null;
            if (value.StartsWith("@string/"))
            {
                var id = AppPackage.IdOf("string", value.Substring(8));
                return id != 0 && context?.Resources != null ? context.Resources.GetString(id) : AppPackage.Value("string", value.Substring(8)) ?? value;
            }
            if (value.StartsWith("\\@") || value.StartsWith("\\?")) value = value.Substring(1);
            return value.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
        }

        internal static ViewStates ParseVisibility(string v) =>
            v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
    }

    /// <summary>The attributes of one layout element, as a view's constructor receives them.</summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<XAttribute> attributes;
        public XmlAttributeSet(XElement el) { attributes = el.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        public string GetAttributeValue(string namespaceUri, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue) =>
            bool.TryParse(GetAttributeValue(namespaceUri, attribute), out var b) ? b : defaultValue;
        public string IdAttribute => GetAttributeValue(LayoutInflater.AndroidNs, "id");
    }

    public partial class View
    {
        /// <summary>What android:id, visibility, enabled, alpha, tag, contentDescription and clickable set up.</summary>
        void ApplyAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var id = LayoutInflater.ResolveReference(attrs.IdAttribute);
            if (id != 0) Id = id;
            const string ns = LayoutInflater.AndroidNs;
            var v = attrs.GetAttributeValue(ns, "visibility");
            if (v != null) Visibility = LayoutInflater.ParseVisibility(v);
            enabled = attrs.GetAttributeBooleanValue(ns, "enabled", true);
            Clickable = attrs.GetAttributeBooleanValue(ns, "clickable", Clickable);
            if (float.TryParse(attrs.GetAttributeValue(ns, "alpha"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var a)) Alpha = a;
            var tag = attrs.GetAttributeValue(ns, "tag");
            if (tag != null) Tag = tag;
            ContentDescription = LayoutInflater.ResolveText(context, attrs.GetAttributeValue(ns, "contentDescription"));
        }
    }
}
