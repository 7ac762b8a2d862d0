// Stand-in for Android.OS: Bundle, Build, Handler and the main Looper - one UI thread with a message queue (delayed
// messages are due by time) and a SynchronizationContext that posts await continuations to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Android.OS
{
    public enum BuildVersionCodes { Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31 }

    public static class Build
    {
        /// <summary>
        /// Build values are fixed to one device on Android 11 (API 30) instead of being read from
        /// the running device.
        /// </summary>
        public static string Manufacturer => "Google";
        public static string Model => "Pixel 5";
        public static string Device => "redfin";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
            public static string Release => "11";
            public static string Sdk => ((int)SdkInt).ToString();
        }
    }

    public interface IBinder { }

    public class Binder : Java.Lang.Object, IBinder { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) PutAll(other); }

        internal void Set(string key, object value) => map[key] = value;
        T Read<T>(string key, T def) => map.TryGetValue(key, out var v) && v is T t ? t : def;

        public void PutString(string key, string value) => Set(key, value);
        public void PutInt(string key, int value) => Set(key, value);
        public void PutLong(string key, long value) => Set(key, value);
        public void PutBoolean(string key, bool value) => Set(key, value);
        public void PutAll(Bundle other) { foreach (var kv in other.map) map[kv.Key] = kv.Value; }

        public string GetString(string key) => Read<string>(key, null);
        public string GetString(string key, string defaultValue) => Read(key, defaultValue);
        public int GetInt(string key) => Read(key, 0);
        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);
        public long GetLong(string key) => GetLong(key, 0L);
        /// <summary>
        /// An int stored under the key is widened to long here; Android's getLong returns the
        /// default for an Integer value.
        /// </summary>
        public long GetLong(string key, long defaultValue) => map.TryGetValue(key, out var v) && v is int i ? i : Read(key, defaultValue);
        public bool GetBoolean(string key) => Read(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Read(key, defaultValue);
        public string[] GetStringArray(string key) => Read<string[]>(key, null);
        public IList<string> GetStringArrayList(string key) => Read<IList<string>>(key, null);
        public int[] GetIntArray(string key) => Read<int[]>(key, null);

        public bool ContainsKey(string key) => map.ContainsKey(key);
        public ICollection<string> KeySet() => map.Keys.ToList();
        public int Size() => map.Count;
        public bool IsEmpty => map.Count == 0;
        public void Remove(string key) => map.Remove(key);
        public void Clear() => map.Clear();
        /// <summary>
        /// A stored string collection comes back as one boxed string such as "[a, b]", not as the
        /// collection Android would return.
        /// </summary>
        public Java.Lang.Object Get(string key) => map.TryGetValue(key, out var v)
            ? v as Java.Lang.Object ?? (v is string s ? (Java.Lang.Object)s : new Java.Lang.Object { Boxed = v is IEnumerable<string> e ? "[" + string.Join(", ", e) + "]" : v })
            : null;
        public override string ToString() => "Bundle[{" + string.Join(", ", map.Keys.Select(k => k + "=" + Get(k))) + "}]";
    }

    /// <summary>The main thread's message queue. The UI thread is whichever thread the host pumps it from.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        sealed class Message { public Action Action; public long Due; public long Seq; }

        readonly List<Message> queue = new List<Message>();
        readonly AutoResetEvent arrived = new AutoResetEvent(false);
        readonly LooperSyncContext context;
        long seq;
        internal Thread Thread;

        Looper() { Thread = Thread.CurrentThread; context = new LooperSyncContext(this); }

        static Looper() => DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

        /// <summary>
        /// Android throws when the main looper is prepared twice; here each PrepareMainLooper call
        /// replaces it.
        /// </summary>
        public static Looper MainLooper { get; private set; }
        public bool IsCurrentThread => Thread == Thread.CurrentThread;
        internal static long Now => Environment.TickCount64;
        /// <summary>Raised for an exception a message left unhandled (on Android the app would crash).</summary>
        internal event Action<Exception> Crashed;

        /// <summary>A fresh main looper bound to the calling thread (the host does this when a device starts).</summary>
        internal static Looper PrepareMainLooper() => MainLooper = new Looper();

        internal void Post(Action action, long delayMs = 0)
        {
            lock (queue)
            {
                var m = new Message { Action = action, Due = Now + Math.Max(0, delayMs), Seq = seq++ };
                int i = queue.FindIndex(q => q.Due > m.Due);
                queue.Insert(i < 0 ? queue.Count : i, m);
            }
            arrived.Set();
        }

        /// <summary>Makes the calling thread the UI thread with the looper's SynchronizationContext until disposed.</summary>
        internal IDisposable Enter()
        {
            var previousContext = SynchronizationContext.Current;
            Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(context);
            return new Exit(() => SynchronizationContext.SetSynchronizationContext(previousContext));
        }

        sealed class Exit : IDisposable
        {
            Action action;
            public Exit(Action action) { this.action = action; }
            public void Dispose() { action?.Invoke(); action = null; }
        }

        /// <summary>Runs the first due message; false when none is due.</summary>
        internal bool RunOne()
        {
            Message m;
            lock (queue)
            {
                if (queue.Count == 0 || queue[0].Due > Now) return false;
                m = queue[0];
                queue.RemoveAt(0);
            }
            using (Enter())
            {
                try { m.Action(); }
                catch (Exception e) when (Crashed != null) { Crashed(e); }
            }
            return true;
        }

        long NextDue { get { lock (queue) return queue.Count == 0 ? long.MaxValue : queue[0].Due; } }

        /// <summary>Pumps until nothing ran and nothing became due for quietMs, or the timeout passes.</summary>
        internal void Settle(int quietMs, int timeoutMs)
        {
            long deadline = Now + timeoutMs, quietUntil = Now + quietMs;
            while (Now < deadline)
            {
                if (RunOne()) { quietUntil = Now + quietMs; continue; }
                // A network call in flight is work to come: its continuation will be posted here.
                if (HttpWatch.InFlight > 0) { quietUntil = Now + quietMs; arrived.WaitOne(20); continue; }
                if (Now >= quietUntil) return;
                long wait = Math.Min(Math.Min(quietUntil, deadline), NextDue) - Now;
                if (wait > 0) arrived.WaitOne((int)Math.Min(wait, int.MaxValue));
            }
        }

        /// <summary>Pumps until the condition holds (checked between messages) or the timeout passes.</summary>
        internal bool RunUntil(Func<bool> condition, int timeoutMs)
        {
            long deadline = Now + timeoutMs;
            while (true)
            {
                using (Enter()) if (condition()) return true;
                if (Now >= deadline) return false;
                if (RunOne()) continue;
                long wait = Math.Min(deadline, NextDue) - Now;
                arrived.WaitOne((int)Math.Clamp(wait, 1, 50));
            }
        }

        /// <summary>Counts the HTTP requests in flight in this process, from HttpClient's diagnostic events.</summary>
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            internal static int InFlight;
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
            }
            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref InFlight);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref InFlight);
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }

        sealed class LooperSyncContext : SynchronizationContext
        {
            readonly Looper looper;
            public LooperSyncContext(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                looper.Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() : this(Looper.MainLooper) { }
        /// <summary>
        /// A null looper falls back to the main looper here, while Android's Handler fails on a
        /// null looper.
        /// </summary>
        public Handler(Looper looper) { Looper = looper ?? Looper.MainLooper; }
        public Looper Looper { get; }

        /// <summary>
        /// Post always reports true; Android returns false once the looper is quitting.
        /// </summary>
        public bool Post(Action action) { Looper.Post(action); return true; }
    }
}
