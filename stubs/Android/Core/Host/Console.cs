// Stand-in for the touch screen: the device console prints what is on screen (each shown view with its id name and
// text) and reads the user's steps (tap, type, back, pick a row or dialog item, set a time, speak, fire an alarm ...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public sealed partial class Phone
    {
        const string Help = @"Commands:
  tap ID            click the view with that id (as on screen)
  type ID TEXT      put TEXT into the edit field ID
  row ID N          click row N (from 0) of the list ID
  tab ID N          select tab N (from 0) of the tab bar ID
  pick ID N         turn the number picker ID to value N (a drop-down: choose its item N, from 0)
  swipe ID left|right  swipe the pager ID to the next | previous page
  set ID HH:MM      turn the time picker ID to that time
  day ID [YYYY-MM-DD]  tap that day on the calendar ID (no date: its month, days, first weekday, selection)
  back              the Back key
  home              the Home key: the app goes to the background (launch brings it back)
  item N | ok | cancel | neutral    answer the shown dialog
  time HH:MM        set the shown time picker and press OK
  speak TEXT        answer the speech recognizer (no TEXT: cancel)
  alarms | alarm N  list the set alarms | let alarm N go off now
  notifications | notification N    list | tap notification N
  push KEY=VALUE ...  a push message arrives with that data (e.g. title=Hi word-id=105)
  widget add | widget | widget ID    place a widget | show it | tap its view ID
  broadcast ACTION  send a broadcast (e.g. android.intent.action.BOOT_COMPLETED)
  launch            tap the app's icon
  kill              the system ends the app's process (the next launch, tap or alarm starts it anew)
  am start NAME     start an activity of the app by class name
  install PACKAGE   the device now has that app
  intents | log     what the app sent to other apps | the log
  wait [MS]         let the app work a while (default 2000)
  help | quit";

        static string IdName(int id) => id > 0 && AppPackage.NameOf(id) is { } n && n.Type == "id" ? n.Name : null;

        static IEnumerable<(View View, int Depth)> Shown(View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) yield break;
            bool printed = IdName(v.Id) != null || v.ScreenText != null;
            if (printed) yield return (v, depth);
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    if (g.GetChildAt(i) is View c && g.IsChildShown(c))
                        foreach (var x in Shown(c, printed ? depth + 1 : depth)) yield return x;
        }

        static void Print(StringBuilder sb, View root, int depth)
        {
            foreach (var (v, d) in Shown(root, depth))
            {
                var text = v.ScreenText;
                sb.Append(new string(' ', 2 * d)).Append(IdName(v.Id) ?? "-");
                if (!string.IsNullOrEmpty(text)) sb.Append(": ").Append(text.Replace("\n", " / "));
                if (!v.Enabled) sb.Append(" (disabled)");
                if (v.Selected) sb.Append(" (selected)");
                if (v.ScreenState is { } state) sb.Append(' ').Append(state);
                sb.AppendLine();
            }
        }

        /// <summary>What the user sees: the top activity's shown views, then any shown dialog.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            var top = TopActivity;
            if (top == null || top.LifeState == Activity.State.Stopped) sb.AppendLine("(home screen)");
            else
            {
                sb.AppendLine("[" + top.GetType().Name + "]");
                Print(sb, top.Window.DecorView, 1);
            }
            foreach (var d in dialogs.ToList())
            {
                var lines = d.ScreenLines.ToList();
                foreach (var line in lines) sb.AppendLine(line);
                if (lines.Count == 0) sb.AppendLine("[dialog]");
                Print(sb, d.Window.DecorView, 1);
            }
            return sb.ToString();
        }

        /// <summary>A shown view by its Resource.Id name: in the top dialog first, then in the top activity.</summary>
        public View Find(string idName)
        {
            int id = AppPackage.IdOf("id", idName);
            if (id == 0) return null;
            var roots = dialogs.AsEnumerable().Reverse().Select(d => d.Window.DecorView).ToList();
            if (TopActivity != null) roots.Add(TopActivity.Window.DecorView);
            return roots.SelectMany(r => Shown(r, 0)).Select(x => x.View).FirstOrDefault(v => v.Id == id);
        }

        /// <summary>Runs one console command, lets the app settle, and returns what to print (a message, then the screen).</summary>
        public string Execute(string command)
        {
            string message;
            int crashes = Crashes.Count;
            try
            {
                using (Looper.MainLooper.Enter()) message = Run((command ?? "").Trim());
            }
            catch (Exception e)
            {
                Crash(e);
                message = null;
            }
            if (message == "") return "";
            Settle();
            var sb = new StringBuilder();
            if (message != null) sb.AppendLine(message);
            foreach (var e in Crashes.Skip(crashes).ToList()) sb.AppendLine("FATAL EXCEPTION: " + e.GetType().FullName + ": " + e.Message);
            return sb.Append(Screen()).ToString();
        }

        /// <summary>Prints the screen, then reads commands until "quit" or the end of input.</summary>
        public void RunConsole(TextReader input, TextWriter output)
        {
            Settle();
            output.Write(Screen());
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                output.WriteLine("> " + line.Trim());
                output.Write(Execute(line));
            }
        }

        string Run(string command)
        {
            var parts = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string arg = parts.Length > 1 ? parts[1] : null, rest = parts.Length > 1 ? command.Substring(command.IndexOf(' ') + 1).Trim() : "";
            int.TryParse(arg, out int n);
            var dialog = dialogs.LastOrDefault();
            switch (parts[0].ToLowerInvariant())
            {
                case "help": return Help;
                case "tap":
                    if (!(Find(arg ?? "") is { } v)) return "no shown view " + arg;
                    return !v.Enabled ? arg + " is disabled" : v.PerformClick() ? null : arg + " does not react to a tap";
                case "tab":
                    int.TryParse(parts.Length > 2 ? parts[2] : "", out int tab);
                    if (!(Find(arg ?? "") is Google.Android.Material.Tabs.TabLayout bar) || bar.GetTabAt(tab) == null) return "tab ID N (a shown tab bar)";
                    bar.GetTabAt(tab).Select();
                    return null;
                case "swipe":
                    int step = rest.EndsWith(" left") ? 1 : rest.EndsWith(" right") ? -1 : 0;
                    var pager = Find(arg ?? "");
                    if (step == 0 || !(pager is AndroidX.ViewPager.Widget.ViewPager || pager is AndroidX.ViewPager2.Widget.ViewPager2)) return "swipe ID left|right (a shown pager)";
                    if (pager is AndroidX.ViewPager2.Widget.ViewPager2 { UserInputEnabled: false }) return arg + " does not take swipes";
                    if (pager is AndroidX.ViewPager.Widget.ViewPager vp) vp.CurrentItem += step;
                    else ((AndroidX.ViewPager2.Widget.ViewPager2)pager).CurrentItem += step;
                    return null;
                case "pick":
                    var pickView = Find(arg ?? "");
                    if (pickView is Spinner drop && int.TryParse(parts.Length > 2 ? parts[2] : "", out int choice) && choice >= 0 && choice < drop.Count) { drop.SetSelection(choice); return null; }
                    if (!(pickView is NumberPicker picker)) return "no shown number picker " + arg;
                    int.TryParse(parts.Length > 2 ? parts[2] : "", out int value);
                    if (value < picker.MinValue || value > picker.MaxValue) return $"pick {arg} {picker.MinValue}..{picker.MaxValue}";
                    picker.SetValueByUser(value);
                    return null;
                case "set":
                    if (!(Find(arg ?? "") is TimePicker tp) || !TryParseClock(parts.Length > 2 ? parts[2] : "", out int sh, out int sm))
                        return "set ID HH:MM (a shown time picker)";
                    tp.Hour = sh;
                    tp.Minute = sm;
                    return null;
                case "type":
                    if (!(Find(arg ?? "") is EditText edit)) return "no shown edit field " + arg;
                    edit.RequestFocus();
                    edit.Text = parts.Length > 2 ? parts[2] : "";
                    return null;
                case "row":
                    if (!(Find(arg ?? "") is ViewGroup list)) return "no shown list " + arg;
                    int.TryParse(parts.Length > 2 ? parts[2] : "", out int row);
                    var rows = Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt).Where(c => c.Visibility == ViewStates.Visible && list.IsChildShown(c)).ToList();
                    return row >= 0 && row < rows.Count ? (rows[row].PerformClick() ? null : "row " + row + " does not react to a tap") : "no row " + row;
                case "day":
                    if (!(Find(arg ?? "") is View cal) || cal.GetType().GetMethod("OnDateClicked") is not { } click) return "day ID [YYYY-MM-DD] (a shown calendar)";
                    if (parts.Length < 3)
                        return $"month of {Day(Prop(cal, "CurrentDate"))}, days {Day(Prop(cal, "MinimumDate"))}..{Day(Prop(cal, "MaximumDate"))}, weeks start on {(DayOfWeek)((int)Prop(cal, "FirstDayOfWeek") - 1)}, selected {Day(Prop(cal, "SelectedDate"))}";
                    if (!DateTime.TryParseExact(parts[2], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, 0, out var date)) return "day ID YYYY-MM-DD";
                    var day = click.GetParameters()[0].ParameterType.GetMethod("From").Invoke(null, new object[] { date.Year, date.Month - 1, date.Day });
                    return (bool)click.Invoke(cal, new[] { day }) ? null : parts[2] + " cannot be picked";
                case "kill":
                    // Each activity is finished here, so the task is emptied; when Android ends a
                    // real process, its activities are not finished and their back stack can be
                    // restored on the next launch.
                    foreach (var a in Activities.Reverse().ToList()) a.Finish();
                    Settle();
                    Application = null;
                    return "the app's process has ended";
                case "push":
                    var manager = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Plugin.FirebasePushNotification.FirebasePushNotificationManager")).FirstOrDefault(t => t != null);
                    if (manager == null || Application == null) return "no push service (launch the app first)";
                    var data = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(kv => kv.Split('=', 2)).Where(kv => kv.Length == 2).ToDictionary(kv => kv[0], kv => kv[1]);
                    manager.GetMethod("DeliverPush").Invoke(null, new object[] { (IDictionary<string, string>)data });
                    return null;
                case "back": Back(); return null;
                case "home": if (TopActivity is { } shown && shown.LifeState == Activity.State.Resumed) { shown.PerformPause(); shown.PerformStop(); } return null;
                case "item": return dialog == null ? "no dialog" : dialog.Pick(n);
                case "ok": return dialog == null ? "no dialog" : dialog.Press(AlertDialog.ButtonPositive);
                case "cancel": return dialog == null ? "no dialog" : dialog.Press(AlertDialog.ButtonNegative);
                case "neutral": return dialog == null ? "no dialog" : dialog.Press(AlertDialog.ButtonNeutral);
                case "time":
                    if (!TryParseClock(arg ?? "", out int h, out int m)) return "time HH:MM";
                    return dialog == null ? "no dialog" : dialog.SetTime(h, m);
                case "speak": return Speak(rest) ? null : "nothing is listening";
                case "alarms": return Numbered(Alarms, "no alarms");
                case "alarm":
                    var alarm = Alarms.ElementAtOrDefault(n);
                    if (alarm == null) return "no alarm " + arg;
                    FireAlarm(alarm);
                    return null;
                case "notifications": return Numbered(Notifications, "no notifications");
                case "notification":
                    var note = Notifications.ElementAtOrDefault(n);
                    if (note == null) return "no notification " + arg;
                    TapNotification(note);
                    return null;
                case "widget":
                    if (arg == "add") { AddWidget(); Settle(); return WidgetScreen(); }
                    if (arg == null) return WidgetScreen();
                    var w = Widgets.FirstOrDefault();
                    if (w.Views == null) return "no widget (widget add)";
                    return TapWidget(w.Id, AppPackage.IdOf("id", arg)) ? null : "the widget's " + arg + " does not react to a tap";
                case "broadcast":
                    if (arg == null) return "broadcast ACTION";
                    SendBroadcast(arg);
                    return null;
                case "launch":
                    Boot();
                    StartActivity(Application, PackageManager.GetLaunchIntentForPackage(PackageName), -1, null);
                    return null;
                case "am":
                    var type = arg == "start" && parts.Length > 2 ? ResolveClass(parts[2]) : null;
                    if (type == null || !typeof(Activity).IsAssignableFrom(type)) return "am start NAME (an activity of the app)";
                    Boot();
                    StartActivity(Application, new Intent(Application, type).AddFlags(ActivityFlags.NewTask), -1, null);
                    return null;
                case "install":
                    if (arg == null) return "install PACKAGE";
                    InstalledPackages.Add(arg);
                    return "installed " + arg;
                case "intents": return Numbered(StartedIntents, "no intents");
                case "log": lock (Log) return Log.Count == 0 ? "(empty log)" : string.Join("\n", Log);
                case "wait":
                    Settle(n > 0 ? n : 2000, Math.Max(n, 2000) + 20000);
                    return null;
                default: return "unknown command: " + parts[0] + " (help)";
            }
        }

        /// <summary>HH:MM, the hour at most 23 and the minute at most 59.</summary>
        static bool TryParseClock(string text, out int hour, out int minute)
        {
            var hm = text.Split(':');
            hour = minute = 0;
            return hm.Length == 2 && int.TryParse(hm[0], out hour) && int.TryParse(hm[1], out minute) && hour <= 23 && minute <= 59;
        }

        static object Prop(object o, string name) => o?.GetType().GetProperty(name).GetValue(o);
        static string Day(object d) => d == null ? "none" : $"{Prop(d, "Year")}-{(int)Prop(d, "Month") + 1:00}-{Prop(d, "Day"):00}";

        static string Numbered<T>(IList<T> items, string none)
        {
            lock (items) return items.Count == 0 ? none : string.Join("\n", items.Select((x, i) => $"{i}: {x}"));
        }

        /// <summary>The widgets as the home screen draws them: the layout's views with the RemoteViews applied.</summary>
        public string WidgetScreen()
        {
            var widgets = Widgets;
            if (widgets.Count == 0) return "no widget (widget add)";
            var sb = new StringBuilder();
            foreach (var (id, provider, views) in widgets)
            {
                sb.AppendLine($"[widget #{id} {provider}]");
                if (views == null) { sb.AppendLine("  (loading)"); continue; }
                var path = AppPackage.LayoutPath(views.LayoutId);
                var elements = path != null && File.Exists(path) ? XDocument.Load(path).Descendants().Where(e => e.Attribute(android + "id") != null).ToList() : new List<XElement>();
                foreach (var e in elements)
                {
                    var name = ((string)e.Attribute(android + "id")).Split('/').Last();
                    int vid = AppPackage.IdOf("id", name);
                    var visibility = views.Visibility.TryGetValue(vid, out var vs) ? vs : LayoutInflater.ParseVisibility((string)e.Attribute(android + "visibility"));
                    if (visibility != ViewStates.Visible) continue;
                    var text = views.Texts.TryGetValue(vid, out var t) ? t : Android.Content.Res.Resources.Resolve((string)e.Attribute(android + "text"));
                    sb.Append("  ").Append(name);
                    if (!string.IsNullOrEmpty(text)) sb.Append(": ").Append(text);
                    if (views.Clicks.ContainsKey(vid)) sb.Append(" [tap]");
                    sb.AppendLine();
                }
            }
            return sb.ToString().TrimEnd();
        }
    }
}
