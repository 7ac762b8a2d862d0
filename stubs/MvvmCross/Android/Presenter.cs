// Stand-in for MvvmCross.Platforms.Android.Presenters(.Attributes) and the view-pager adapter: activities, fragments (nested too), view-pager pages and tabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Microsoft.Extensions.Logging;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public Type ActivityHostViewModelType { get; set; }
        public Type FragmentHostViewType { get; set; }
        public int FragmentContentId { get; set; } = 0x01020002; // android.R.id.content
        public bool AddToBackStack { get; set; }
        public bool IsCacheableFragment { get; set; }
        public string Tag { get; set; }
    }

    public class MvxViewPagerFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public int ViewPagerResourceId { get; set; }
    }

    public class MvxTabLayoutPresentationAttribute : MvxViewPagerFragmentPresentationAttribute
    {
        public int TabLayoutResourceId { get; set; }
    }
}

namespace MvvmCross.Platforms.Android.Views.ViewPager
{
    public class MvxViewPagerFragmentInfo
    {
        /// <summary>
        /// Pages have no title in this stub. In MvvmCross the fragment info also takes a title, and
        /// the adapter gives it as each page's title.
        /// </summary>
        public MvxViewPagerFragmentInfo(string tag, Type fragmentType, MvxViewModelRequest request)
        {
            Tag = tag;
            FragmentType = fragmentType;
            Request = request;
            ViewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance;
        }

        public string Tag { get; }
        public Type FragmentType { get; }
        public MvxViewModelRequest Request { get; }
        public IMvxViewModel ViewModel { get; set; }
    }

    /// <summary>Pages built from fragment infos: each page's fragment gets its info's view model.</summary>
    public class MvxCachingFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
        public MvxCachingFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, List<MvxViewPagerFragmentInfo> fragmentsInfo)
            : base(fragmentManager)
        {
            FragmentsInfo = fragmentsInfo;
        }

        public List<MvxViewPagerFragmentInfo> FragmentsInfo { get; }

        public override int Count => FragmentsInfo.Count;

        public override Fragment GetItem(int position)
        {
            var info = FragmentsInfo[position];
            var fragment = (Fragment)Activator.CreateInstance(info.FragmentType);
            info.ViewModel ??= Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(info.Request);
            ((IMvxFragmentView)fragment).ViewModel = info.ViewModel;
            return fragment;
        }

        protected override string PageTag(int position) => FragmentsInfo[position].Tag;
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : MvxAttributeViewPresenter, IMvxAndroidViewPresenter
    {
        readonly List<(Type Host, MvxViewModelRequest Request)> pendingRequests = new List<(Type, MvxViewModelRequest)>();
        MvxViewsContainer viewsContainer;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies;
            MvxAndroidLifetimeMonitor.Instance.ActivityChanged += OnActivityChanged;
        }

        protected IEnumerable<Assembly> AndroidViewAssemblies { get; }

        public override MvxViewsContainer ViewsContainer => viewsContainer ??= new MvxViewsContainer(AndroidViewAssemblies);

        protected virtual Activity CurrentActivity => MvxAndroidLifetimeMonitor.Instance.Activity;

        protected virtual FragmentManager CurrentFragmentManager => (CurrentActivity as FragmentActivity)?.SupportFragmentManager
            ?? throw new InvalidOperationException("The current activity is not a FragmentActivity");

        public override void RegisterAttributeTypes()
        {
            AttributeTypesToActionsDictionary.Register<MvxActivityPresentationAttribute>(ShowActivity, CloseActivity);
            AttributeTypesToActionsDictionary.Register<MvxFragmentPresentationAttribute>(ShowFragment, CloseFragment);
            AttributeTypesToActionsDictionary.Register<MvxViewPagerFragmentPresentationAttribute>(ShowViewPagerFragment, CloseViewPagerFragment);
            AttributeTypesToActionsDictionary.Register<MvxTabLayoutPresentationAttribute>(ShowTabLayout, CloseViewPagerFragment);
        }

        public override MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType)
        {
            if (typeof(Activity).IsAssignableFrom(viewType)) return new MvxActivityPresentationAttribute { ViewModelType = viewModelType, ViewType = viewType };
            return new MvxFragmentPresentationAttribute
            {
                ViewModelType = viewModelType,
                ViewType = viewType,
                ActivityHostViewModelType = (CurrentActivity as IMvxAndroidView)?.ViewModel?.GetType()
            };
        }

        static IMvxViewModel ViewModelOf(MvxViewModelRequest request) =>
            (request as MvxViewModelInstanceRequest)?.ViewModelInstance ?? Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request);

        /// <summary>A fragment waiting for its host activity is shown when that activity resumes.</summary>
        void OnActivityChanged(object sender, MvxActivityEventArgs e)
        {
            var host = (e.Activity as IMvxAndroidView)?.ViewModel?.GetType();
            if (e.ActivityState != MvxActivityState.OnResume || host == null) return;
            foreach (var p in pendingRequests.Where(p => p.Host == host).ToList())
            {
                pendingRequests.Remove(p);
                Show(p.Request).ContinueWith(t => MvvmCross.Logging.MvxLogHost.Default?.LogError(t.Exception, "Showing {0} failed", p.Request.ViewModelType),
                    TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        protected virtual Task<bool> ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            // This stub loads the view model at once and hands it over through
            // MvxPendingViewModels. In MvvmCross, unless an instance was given, the request
            // travels in the intent and the activity loads its view model when it is created.
            MvxPendingViewModels.Put(view, ViewModelOf(request));
            var activity = CurrentActivity;
            var context = (Context)activity ?? MvxAndroidApplication.Instance;
            var intent = new Intent(context, view);
            if (activity == null) intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
            return Task.FromResult(true);
        }

        protected virtual async Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.ActivityHostViewModelType != null &&
                (CurrentActivity as IMvxAndroidView)?.ViewModel?.GetType() != attribute.ActivityHostViewModelType)
            {
                var hostStarting = pendingRequests.Any(p => p.Host == attribute.ActivityHostViewModelType);
                pendingRequests.Add((attribute.ActivityHostViewModelType, request));
                return hostStarting || await Show(new MvxViewModelRequest(attribute.ActivityHostViewModelType));
            }
            var manager = attribute.FragmentHostViewType == null ? CurrentFragmentManager
                : (GetFragmentByViewType(attribute.FragmentHostViewType) ?? throw new InvalidOperationException(
                    $"Host fragment {attribute.FragmentHostViewType.Name} is not shown")).ChildFragmentManager;
            PerformShowFragmentTransaction(manager, attribute, request);
            return true;
        }

        protected virtual void PerformShowFragmentTransaction(FragmentManager fragmentManager, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var tag = attribute.Tag ?? attribute.ViewType.FullName;
            var viewModel = ViewModelOf(request);
            var fragment = attribute.IsCacheableFragment ? fragmentManager.FindFragmentByTag(tag) : null;
            fragment ??= (Fragment)Activator.CreateInstance(attribute.ViewType);
            ((IMvxFragmentView)fragment).ViewModel = viewModel;

            var ft = fragmentManager.BeginTransaction();
            OnBeforeFragmentChanging(ft, fragment, attribute, request);
            if (attribute.AddToBackStack) ft.AddToBackStack(tag);
            ft.Replace(attribute.FragmentContentId, fragment, tag);
            ft.Commit();
        }

        protected virtual void OnBeforeFragmentChanging(FragmentTransaction ft, Fragment fragment, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
        }

        /// <summary>The shown fragment of that type: in the current activity or nested in its fragments.</summary>
        protected virtual Fragment GetFragmentByViewType(Type type) => FindFragment(type).Fragment;

        (Fragment Fragment, FragmentManager Manager) FindFragment(Type type)
        {
            (Fragment, FragmentManager) Find(FragmentManager fm)
            {
                foreach (var f in Enumerable.Reverse(fm.Fragments.ToList()))
                {
                    if (f.GetType() == type) return (f, fm);
                    if (f.IsAdded && Find(f.ChildFragmentManager) is { Item1: not null } nested) return nested;
                }
                return (null, null);
            }
            return CurrentActivity is FragmentActivity a ? Find(a.SupportFragmentManager) : (null, null);
        }

        (ViewPager Pager, FragmentManager Manager) FindViewPager(MvxViewPagerFragmentPresentationAttribute attribute)
        {
            if (attribute.FragmentHostViewType != null)
            {
                var host = GetFragmentByViewType(attribute.FragmentHostViewType)
                    ?? throw new InvalidOperationException($"Host fragment {attribute.FragmentHostViewType.Name} is not shown");
                var view = host.View ?? throw new InvalidOperationException($"{attribute.FragmentHostViewType.Name} has no view yet");
                return (view.FindViewById<ViewPager>(attribute.ViewPagerResourceId), host.ChildFragmentManager);
            }
            return (CurrentActivity?.FindViewById<ViewPager>(attribute.ViewPagerResourceId), CurrentFragmentManager);
        }

        protected virtual Task<bool> ShowViewPagerFragment(Type view, MvxViewPagerFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var (pager, manager) = FindViewPager(attribute);
            if (pager == null) throw new InvalidOperationException("ViewPager not found");
            var info = new MvxViewPagerFragmentInfo(attribute.Tag ?? view.FullName, view, request);
            if (pager.Adapter is MvxCachingFragmentStatePagerAdapter adapter)
            {
                adapter.FragmentsInfo.Add(info);
                adapter.NotifyDataSetChanged();
            }
            else
            {
                pager.Adapter = new MvxCachingFragmentStatePagerAdapter(CurrentActivity, manager, new List<MvxViewPagerFragmentInfo> { info });
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// This stub ignores TabLayoutResourceId and only adds the page. In MvvmCross this also
        /// finds the TabLayout by that id and sets it up with the view pager, so the tabs follow
        /// the pages.
        /// </summary>
        protected virtual Task<bool> ShowTabLayout(Type view, MvxTabLayoutPresentationAttribute attribute, MvxViewModelRequest request) =>
            ShowViewPagerFragment(view, attribute, request);

        protected virtual Task<bool> CloseActivity(IMvxViewModel viewModel, MvxActivityPresentationAttribute attribute)
        {
            if ((CurrentActivity as IMvxAndroidView)?.ViewModel != viewModel) return Task.FromResult(false);
            CurrentActivity.Finish();
            return Task.FromResult(true);
        }

        protected virtual Task<bool> CloseFragment(IMvxViewModel viewModel, MvxFragmentPresentationAttribute attribute)
        {
            var (fragment, manager) = FindFragment(attribute.ViewType);
            if (fragment == null || ((IMvxFragmentView)fragment).ViewModel != viewModel) return Task.FromResult(false);
            var tag = attribute.Tag ?? attribute.ViewType.FullName;
            if (attribute.AddToBackStack && manager.BackStackEntryCount > 0 && manager.GetBackStackEntryAt(manager.BackStackEntryCount - 1).Name == tag)
                manager.PopBackStackImmediate();
            else manager.BeginTransaction().Remove(fragment).Commit();
            return Task.FromResult(true);
        }

        protected virtual Task<bool> CloseViewPagerFragment(IMvxViewModel viewModel, MvxViewPagerFragmentPresentationAttribute attribute)
        {
            var (pager, _) = FindViewPager(attribute);
            if (pager?.Adapter is not MvxCachingFragmentStatePagerAdapter adapter) return Task.FromResult(false);
            var removed = adapter.FragmentsInfo.RemoveAll(i => i.ViewModel == viewModel) > 0;
            if (removed) adapter.NotifyDataSetChanged();
            return Task.FromResult(removed);
        }

        public override async Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxPagePresentationHint page) return ChangePage(page);
            return await base.ChangePresentation(hint);
        }

        /// <summary>Selects the view-pager page that shows the hint's view model type.</summary>
        protected virtual bool ChangePage(MvxPagePresentationHint hint)
        {
            if (GetPresentationAttribute(new MvxViewModelRequest(hint.ViewModel)) is not MvxViewPagerFragmentPresentationAttribute attribute)
                return false;
            var (pager, _) = FindViewPager(attribute);
            if (pager?.Adapter is not MvxCachingFragmentStatePagerAdapter adapter)
                throw new InvalidOperationException("The ViewPager's adapter is not an MvxCachingFragmentStatePagerAdapter");
            var index = adapter.FragmentsInfo.FindIndex(i => i.FragmentType == attribute.ViewType);
            if (index < 0) return false;
            pager.SetCurrentItem(index, true);
            return true;
        }
    }
}
