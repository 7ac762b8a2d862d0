/*
 * Base fragment for MvvmCross screens. By default it is presented in the container of the
 * HostViewModel activity and added to the back stack. Each time a view is created, views are
 * injected and then subclasses get RegisterEvents and SetupBindings, in that order, so both can
 * use the injected views. The weak event manager is resolved once per fragment instance and
 * disposed in both OnDestroyView and OnDestroy. Injected views are reset when the view is
 * destroyed.
 */
using System;
using Android.OS;
using CheeseBind;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes;
using WOTD.Shared.Mvvm.Utils.Abstractions;
using WOTD.Shared.Mvvm.ViewModels;

namespace WordOfTheDay.Droid.Core.Mvvm.Views.Base
{
    public class BaseMvxFragment<TViewModel> : MvxFragment<TViewModel>, IMvxOverridePresentationAttribute, IWeakEventSubscriber where TViewModel : class, IMvxViewModel
    {
        /// <summary>
        /// Resolved when the fragment object is constructed, so the same manager is reused across
        /// view recreations.
        /// </summary>
        readonly IWeakEventManager _weakEventManager = Mvx.IoCProvider.Resolve<IWeakEventManager>();

        public virtual MvxBasePresentationAttribute PresentationAttribute(MvxViewModelRequest request)
        {
            return GetPresentationAttribute(request);
        }

        protected virtual MvxFragmentPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            return new MvxFragmentPresentationAttribute
            {
                ActivityHostViewModelType = typeof(HostViewModel),
                FragmentContentId = Resource.Id.container,
                AddToBackStack = true
            };
        }

        public BaseMvxFragment(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public BaseMvxFragment() { }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Ensures a binding context exists before any view is created and bound.
            this.EnsureBindingContextIsSet();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _weakEventManager?.Dispose();
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Injection needs the created view.
            Cheeseknife.Bind(this, view);
            // Registered with each new view, as OnDestroyView disposes the manager.
            RegisterEvents(_weakEventManager);
            // Runs last, after both injection and event registration.
            SetupBindings();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _weakEventManager?.Dispose();
            // Clears injected view references so the destroyed view isn't kept alive by the
            // fragment.
            Cheeseknife.Reset(this);
        }

        public virtual void RegisterEvents(IWeakEventManager eventManager)
        {
        }

        protected virtual void SetupBindings()
        {
        }
    }
}
