// Stand-in for androidx.fragment.app: Fragment, FragmentManager (transactions, back stack, nested managers) and
// FragmentTransaction. Fragments move through their lifecycle following their host (activity or parent fragment).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        internal int State;
        internal FragmentManager Manager;
        internal int ContainerId;
        /// <summary>The view that holds this fragment's view when it is a pager's page.</summary>
        internal ViewGroup PageContainer;
        FragmentManager child;
        readonly int contentLayoutId;

        public Fragment() { }
        public Fragment(int contentLayoutId) { this.contentLayoutId = contentLayoutId; }
        protected Fragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public FragmentActivity Activity => Manager?.Activity;
        public Context Context => Activity;
        public Fragment ParentFragment => Manager?.Parent;
        public FragmentManager FragmentManager => Manager;
        public FragmentManager ChildFragmentManager => child ??= new FragmentManager(null, this);
        public Resources Resources => RequireContext().Resources;
        public LayoutInflater LayoutInflater => LayoutInflater.From(RequireContext());
        public bool IsAdded => Manager != null && Manager.IsAdded(this);
        public bool UserVisibleHint { get; set; } = true;
        public Java.Lang.Object EnterTransition { get; set; }

        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to a context.");
        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        /// <summary>
        /// Does nothing in this stub; in AndroidX it holds back the fragment's enter transition
        /// until StartPostponedEnterTransition is called.
        /// </summary>
        public void PostponeEnterTransition() { }

        public virtual void OnAttach(Context context) => OnAttach(context as Android.App.Activity);
        public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            contentLayoutId != 0 ? inflater.Inflate(contentLayoutId, container, false) : null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnLowMemory() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public void StartActivity(Intent intent) => Android.Content.Context.Device.StartActivity(RequireActivity(), intent, -1, null);
        public void StartActivityForResult(Intent intent, int requestCode) => Android.Content.Context.Device.StartActivity(RequireActivity(), intent, requestCode, this);

        // Lifecycle steps, driven by the FragmentManager; the child manager follows.
        internal virtual void PerformCreate()
        {
            OnAttach(Manager.Activity);
            State = FragmentManager.Created;
            // The saved state given to OnCreate here, and to the view and restore callbacks in
            // PerformCreateView, is always null, so a fragment never gets a saved Bundle back in
            // this stub, unlike AndroidX after the activity is recreated.
            OnCreate(null);
            child?.DispatchState(FragmentManager.Created);
        }

        internal virtual void PerformCreateView(ViewGroup container)
        {
            View = OnCreateView(LayoutInflater.From(Manager.Activity), container, null);
            State = FragmentManager.ViewCreated;
            if (View != null)
            {
                if (container != null && View.Parent == null) container.AddView(View);
                OnViewCreated(View, null);
            }
            OnActivityCreated(null);
            OnViewStateRestored(null);
            child?.DispatchState(FragmentManager.ViewCreated);
        }

        internal void PerformStart() { OnStart(); State = FragmentManager.Started; child?.DispatchState(FragmentManager.Started); }
        internal void PerformResume() { OnResume(); State = FragmentManager.Resumed; child?.DispatchState(FragmentManager.Resumed); }
        internal void PerformPause() { child?.DispatchState(FragmentManager.Started); OnPause(); State = FragmentManager.Started; }
        internal void PerformStop() { child?.DispatchState(FragmentManager.ViewCreated); OnStop(); State = FragmentManager.ViewCreated; }

        internal virtual void PerformDestroyView()
        {
            child?.DispatchState(FragmentManager.Created);
            OnDestroyView();
            (View?.Parent as ViewGroup)?.RemoveView(View);
            View = null;
            State = FragmentManager.Created;
        }

        internal void PerformDestroy()
        {
            child?.DispatchState(FragmentManager.None);
            OnDestroy();
            OnDetach();
            State = FragmentManager.None;
        }

        internal IEnumerable<Fragment> Descendants => child == null ? Enumerable.Empty<Fragment>() : child.Fragments.SelectMany(f => new[] { f }.Concat(f.Descendants));

        public override string ToString() => GetType().Name + (Tag != null ? " tag=" + Tag : "");
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal const int None = 0, Created = 1, ViewCreated = 2, Started = 3, Resumed = 4;

        readonly FragmentActivity activity;
        internal readonly Fragment Parent;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<Fragment> retained = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        int hostState;
        bool executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent) { this.activity = activity; Parent = parent; hostState = parent?.State ?? None; }

        internal FragmentActivity Activity => activity ?? Parent?.Activity;
        internal bool IsAdded(Fragment f) => added.Contains(f);

        public IList<Fragment> Fragments => added.ToList();
        public int BackStackEntryCount => backStack.Count;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) =>
            added.LastOrDefault(f => f.Tag == tag) ?? retained.LastOrDefault(f => f.Tag == tag);
        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];

        internal void Enqueue(FragmentTransaction t)
        {
            pending.Add(t);
            Looper.MainLooper.Post(() => ExecutePendingTransactions());
        }

        public bool ExecutePendingTransactions()
        {
            // A nested call made while transactions are running returns false here; AndroidX
            // throws IllegalStateException when ExecutePendingTransactions is called while the
            // manager is already executing.
            if (executing) return false;
            bool any = false;
            while (pending.Count > 0)
            {
                var t = pending[0];
                pending.RemoveAt(0);
                Run(t);
                any = true;
            }
            return any;
        }

        internal void Run(FragmentTransaction t)
        {
            bool was = executing;
            executing = true;
            try { t.Execute(); }
            finally { executing = was; }
            if (t.AddedToBackStack) backStack.Add(t);
        }

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            if (backStack.Count == 0) return false;
            var t = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            t.Reverse();
            return true;
        }

        // Operations (the transaction calls these, forwards and in reverse).
        internal void AddFragment(Fragment f, int containerId, string tag)
        {
            if (f.Manager != null && f.Manager != this) throw new Java.Lang.IllegalStateException($"Fragment {f} already added to another manager.");
            if (added.Contains(f)) throw new Java.Lang.IllegalStateException($"Fragment already added: {f}");
            f.Manager = this;
            if (containerId != 0) f.ContainerId = containerId;
            if (tag != null) f.Tag = tag;
            retained.Remove(f);
            added.Add(f);
            MoveTo(f, hostState);
        }

        internal void RemoveFragment(Fragment f, bool keep)
        {
            if (!added.Remove(f)) return;
            if (keep) { retained.Add(f); MoveTo(f, Math.Min(hostState, Created)); }
            else { MoveTo(f, None); f.Manager = null; }
        }

        internal List<Fragment> InContainer(int containerId) => added.Where(f => f.ContainerId == containerId).ToList();

        internal void DispatchState(int state)
        {
            if (state > hostState) ExecutePendingTransactions();
            hostState = state;
            foreach (var f in added.ToList()) MoveTo(f, state);
            foreach (var f in retained.ToList()) MoveTo(f, Math.Min(state, Created));
        }

        ViewGroup FindContainer(Fragment f)
        {
            if (f.PageContainer != null || f.ContainerId == 0) return f.PageContainer;
            var v = Parent != null ? Parent.View?.FindViewById(f.ContainerId) : activity?.FindViewById(f.ContainerId);
            return v as ViewGroup ?? throw new Java.Lang.IllegalArgumentException(
                $"No view found for id 0x{f.ContainerId:x} ({AppPackage.NameOf(f.ContainerId)?.Name ?? "unknown"}) for fragment {f}");
        }

        internal void MoveTo(Fragment f, int target)
        {
            while (f.State < target)
            {
                switch (f.State)
                {
                    case None: f.PerformCreate(); break;
                    case Created: f.PerformCreateView(FindContainer(f)); break;
                    case ViewCreated: f.PerformStart(); break;
                    default: f.PerformResume(); break;
                }
            }
            while (f.State > target)
            {
                switch (f.State)
                {
                    case Resumed: f.PerformPause(); break;
                    case Started: f.PerformStop(); break;
                    case ViewCreated: f.PerformDestroyView(); break;
                    default: f.PerformDestroy(); break;
                }
            }
        }

        public interface IBackStackEntry
        {
            string Name { get; }
            int Id { get; }
        }
    }

    public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        enum Cmd { Add, Replace, Remove }
        sealed class Op { public Cmd Cmd; public Fragment Fragment; public int ContainerId; public string Tag; public List<Fragment> Removed = new List<Fragment>(); }

        static int nextId;
        readonly FragmentManager manager;
        readonly List<Op> ops = new List<Op>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal bool AddedToBackStack;
        public string Name { get; private set; }
        public int Id { get; private set; } = -1;

        FragmentTransaction Do(Cmd cmd, Fragment f, int containerId = 0, string tag = null)
        {
            if (f == null) throw new Java.Lang.IllegalArgumentException("Cannot " + cmd + " a null fragment");
            ops.Add(new Op { Cmd = cmd, Fragment = f, ContainerId = containerId, Tag = tag });
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(Cmd.Add, fragment, containerViewId);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Add, fragment, containerViewId, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => Do(Cmd.Add, fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(Cmd.Replace, fragment, containerViewId);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Replace, fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Do(Cmd.Remove, fragment);
        public FragmentTransaction AddToBackStack(string name) { AddedToBackStack = true; Name = name; return this; }
        /// <summary>
        /// The flag is ignored in this stub; AndroidX uses it to let the manager reorder and merge
        /// operations across transactions.
        /// </summary>
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        void CheckOnce()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
        }

        public int Commit()
        {
            // There is no check for a saved host state here, so Commit never throws after the
            // state is saved, unlike AndroidX; that is also why CommitAllowingStateLoss can simply
            // forward to it.
            CheckOnce();
            if (AddedToBackStack) Id = nextId++;
            manager.Enqueue(this);
            return Id;
        }
        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow()
        {
            if (AddedToBackStack) throw new Java.Lang.IllegalStateException("This transaction is already being added to the back stack");
            CheckOnce();
            // Queued transactions run first here, whereas AndroidX's CommitNow runs only this
            // transaction and leaves earlier commits queued.
            manager.ExecutePendingTransactions();
            manager.Run(this);
        }
        public void CommitNowAllowingStateLoss() => CommitNow();

        internal void Execute()
        {
            foreach (var op in ops)
            {
                switch (op.Cmd)
                {
                    case Cmd.Add: manager.AddFragment(op.Fragment, op.ContainerId, op.Tag); break;
                    case Cmd.Replace:
                        op.Removed = manager.InContainer(op.ContainerId).Where(f => f != op.Fragment).ToList();
                        foreach (var f in op.Removed) manager.RemoveFragment(f, AddedToBackStack);
                        if (!manager.IsAdded(op.Fragment)) manager.AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case Cmd.Remove: manager.RemoveFragment(op.Fragment, AddedToBackStack); break;
                }
            }
        }

        internal void Reverse()
        {
            for (int i = ops.Count - 1; i >= 0; i--)
            {
                var op = ops[i];
                switch (op.Cmd)
                {
                    case Cmd.Add: manager.RemoveFragment(op.Fragment, false); break;
                    case Cmd.Replace:
                        manager.RemoveFragment(op.Fragment, false);
                        foreach (var f in op.Removed) manager.AddFragment(f, f.ContainerId, f.Tag);
                        break;
                    case Cmd.Remove: manager.AddFragment(op.Fragment, op.Fragment.ContainerId, op.Fragment.Tag); break;
                }
            }
        }
    }
}
