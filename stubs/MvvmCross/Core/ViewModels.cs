// Stand-in for MvvmCross.ViewModels: notify-property-changed base, view models and their loader, the application and its start, requests, observable collection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void InvokeOnMainThread(Action action) => MvxMainThreadDispatcher.Run(action);

        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "") =>
            RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        /// <summary>
        /// Always hands the event to the main-thread dispatcher and returns an already-completed
        /// task. MvvmCross can instead raise it on the calling thread when its always-on-UI-thread
        /// setting is off, and otherwise returns a task that waits for the dispatch.
        /// </summary>
        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            InvokeOnMainThread(() => PropertyChanged?.Invoke(this, changedArgs));
            return Task.CompletedTask;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
        void Prepare();
        Task Initialize();
        Task InitializeTask { get; set; }
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy(bool viewFinishing = true) { }
        public virtual void Prepare() { }
        public virtual Task Initialize() => Task.CompletedTask;
        public Task InitializeTask { get; set; }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest() { }
        public MvxViewModelRequest(Type viewModelType) { ViewModelType = viewModelType; }
        public Type ViewModelType { get; set; }
    }

    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(IMvxViewModel viewModel) : base(viewModel.GetType()) { ViewModelInstance = viewModel; }
        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public interface IMvxViewModelLocatorCollection { }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
    }

    /// <summary>Builds a view model through IoC constructor injection, then runs Prepare and starts Initialize.</summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        /// <summary>
        /// The locator collection is ignored. MvvmCross picks a locator from this collection to
        /// build the view model; here Create always constructs the type straight through IoC.
        /// </summary>
        public MvxViewModelLoader(IMvxViewModelLocatorCollection locatorCollection) { }

        public IMvxViewModel LoadViewModel(MvxViewModelRequest request) =>
            Start(Create(request), null);

        static IMvxViewModel Create(MvxViewModelRequest request) => (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);

        static IMvxViewModel Start(IMvxViewModel vm, Action<IMvxViewModel> prepare)
        {
            vm.Prepare();
            prepare?.Invoke(vm);
            vm.InitializeTask = RunInitialize(vm);
            return vm;
        }

        static async Task RunInitialize(IMvxViewModel vm)
        {
            try { await vm.Initialize(); }
            catch (Exception e) { MvxLogHost.Default?.LogError(e, "Initialize of {0} failed", vm.GetType().Name); }
        }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel =>
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, MvxAppStart<TViewModel>>();
    }

    public interface IMvxAppStart
    {
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
        void ResetStart();
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        int started;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }
        protected IMvxNavigationService NavigationService { get; }
        public bool IsStarted => started != 0;

        /// <summary>
        /// Only the first navigation runs. MvvmCross first runs the application's own startup step
        /// with the hint, which this stub skips; a call made while already started returns at once.
        /// </summary>
        public async Task StartAsync(object hint = null)
        {
            if (Interlocked.Exchange(ref started, 1) == 1) return;
            await NavigateToFirstViewModel(hint);
        }

        /// <summary>The next StartAsync runs the start again.</summary>
        public virtual void ResetStart() => Interlocked.Exchange(ref started, 0);

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxAppStart where TViewModel : IMvxViewModel
    {
        public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService) : base(application, navigationService) { }

        protected override Task NavigateToFirstViewModel(object hint = null) => NavigationService.Navigate(typeof(TViewModel));
    }

}
