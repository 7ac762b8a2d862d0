// Stand-in for MvvmCross.Navigation, MvvmCross.Presenters(.Attributes/.Hints), MvvmCross.Views and the presentation hints: navigation service, view dispatcher, attribute presenter base, view lookup.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task<bool> Navigate(Type viewModelType);
        Task<bool> Close(IMvxViewModel viewModel);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
    }

    /// <summary>Loads the view model (constructor injection, Prepare, Initialize) and asks the dispatcher to show its view.</summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        public MvxNavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher, IoC.IMvxIoCProvider iocProvider)
        {
            ViewModelLoader = viewModelLoader;
            ViewDispatcher = viewDispatcher;
        }

        protected IMvxViewModelLoader ViewModelLoader { get; }
        protected IMvxViewDispatcher ViewDispatcher { get; }

        public Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel => Navigate(typeof(TViewModel));

        /// <summary>
        /// Unlike MvvmCross, this stub raises no navigation events such as WillNavigate or
        /// DidNavigate, and it passes no parameter or result to the view model.
        /// </summary>
        public Task<bool> Navigate(Type viewModelType) => Show(ViewModelLoader.LoadViewModel(new MvxViewModelRequest(viewModelType)));

        async Task<bool> Show(IMvxViewModel viewModel)
        {
            var shown = await ViewDispatcher.ShowViewModel(new MvxViewModelInstanceRequest(viewModel));
            if (viewModel.InitializeTask != null) await viewModel.InitializeTask;
            return shown;
        }

        public Task<bool> Close(IMvxViewModel viewModel) => ViewDispatcher.ChangePresentation(new MvxClosePresentationHint(viewModel));

        public Task<bool> ChangePresentation(MvxPresentationHint hint) => ViewDispatcher.ChangePresentation(hint);
    }
}

namespace MvvmCross.Views
{
    public interface IMvxView
    {
        object DataContext { get; set; }
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxViewDispatcher
    {
        Task<bool> ShowViewModel(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
    }

    /// <summary>Finds the view type whose generic base names the view model (e.g. MvxActivity&lt;TVM&gt;, MvxFragment&lt;TVM&gt;).</summary>
    public class MvxViewsContainer
    {
        readonly Dictionary<Type, Type> views = new Dictionary<Type, Type>();

        public MvxViewsContainer(IEnumerable<Assembly> assemblies)
        {
            // Only views whose generic base type from MvvmCross names the view model are found
            // here; MvvmCross also pairs views with view models by naming convention.
            foreach (var type in assemblies.Distinct().SelectMany(Types))
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(IMvxView).IsAssignableFrom(type)) continue;
                for (var b = type.BaseType; b != null; b = b.BaseType)
                    if (b.IsGenericType && b.Assembly == typeof(IMvxView).Assembly &&
                        b.GetGenericArguments() is { Length: 1 } args && typeof(IMvxViewModel).IsAssignableFrom(args[0]))
                    {
                        views.TryAdd(args[0], type);
                        break;
                    }
            }
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        public Type GetViewType(Type viewModelType) =>
            views.TryGetValue(viewModelType, out var v) ? v : throw new KeyNotFoundException($"No view for {viewModelType.Name}");
    }
}

namespace MvvmCross.ViewModels
{
    public class MvxPresentationHint
    {
    }

    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose) { ViewModelToClose = viewModelToClose; }
        public IMvxViewModel ViewModelToClose { get; }
    }
}

namespace MvvmCross.Presenters.Hints
{
    public class MvxPagePresentationHint : MvxPresentationHint
    {
        public MvxPagePresentationHint(Type viewModel) { ViewModel = viewModel; }
        public Type ViewModel { get; }
    }
}

namespace MvvmCross.Presenters.Attributes
{
    public interface IMvxPresentationAttribute
    {
        Type ViewModelType { get; set; }
        Type ViewType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public abstract class MvxBasePresentationAttribute : Attribute, IMvxPresentationAttribute
    {
        public Type ViewModelType { get; set; }
        public Type ViewType { get; set; }
    }
}

namespace MvvmCross.Presenters
{
    public interface IMvxOverridePresentationAttribute
    {
        MvxBasePresentationAttribute PresentationAttribute(MvxViewModelRequest request);
    }

    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxPresentationAttributeAction
    {
        public Func<Type, IMvxPresentationAttribute, MvxViewModelRequest, Task<bool>> ShowAction { get; set; }
        public Func<IMvxViewModel, IMvxPresentationAttribute, Task<bool>> CloseAction { get; set; }
    }

    public static class MvxPresentationAttributeExtensions
    {
        public static void Register<TMvxPresentationAttribute>(this IDictionary<Type, MvxPresentationAttributeAction> attributeTypesToActionsDictionary,
            Func<Type, TMvxPresentationAttribute, MvxViewModelRequest, Task<bool>> showAction,
            Func<IMvxViewModel, TMvxPresentationAttribute, Task<bool>> closeAction)
            where TMvxPresentationAttribute : class, IMvxPresentationAttribute
        {
            attributeTypesToActionsDictionary[typeof(TMvxPresentationAttribute)] = new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => showAction(view, (TMvxPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => closeAction(viewModel, (TMvxPresentationAttribute)attribute)
            };
        }
    }

    /// <summary>Shows a view model by the presentation attribute of its view (asked of the view when it overrides it).</summary>
    public abstract class MvxAttributeViewPresenter : IMvxViewPresenter
    {
        IDictionary<Type, MvxPresentationAttributeAction> actions;

        public IDictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary
        {
            get
            {
                if (actions == null)
                {
                    actions = new Dictionary<Type, MvxPresentationAttributeAction>();
                    RegisterAttributeTypes();
                }
                return actions;
            }
        }

        public abstract MvxViewsContainer ViewsContainer { get; }

        public abstract void RegisterAttributeTypes();

        public abstract MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType);

        public virtual MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer.GetViewType(request.ViewModelType);
            var attribute = GetOverridePresentationAttribute(request, viewType)
                ?? viewType.GetCustomAttributes(typeof(MvxBasePresentationAttribute), true).OfType<MvxBasePresentationAttribute>().FirstOrDefault()
                ?? CreatePresentationAttribute(request.ViewModelType, viewType);
            attribute.ViewType ??= viewType;
            attribute.ViewModelType ??= request.ViewModelType;
            return attribute;
        }

        public virtual MvxBasePresentationAttribute GetOverridePresentationAttribute(MvxViewModelRequest request, Type viewType)
        {
            if (!typeof(IMvxOverridePresentationAttribute).IsAssignableFrom(viewType)) return null;
            var view = (IMvxOverridePresentationAttribute)Activator.CreateInstance(viewType);
            try { return view.PresentationAttribute(request); }
            finally { (view as IDisposable)?.Dispose(); }
        }

        protected MvxPresentationAttributeAction GetPresentationAttributeAction(IMvxPresentationAttribute attribute)
        {
            for (var t = attribute.GetType(); t != null; t = t.BaseType)
                if (AttributeTypesToActionsDictionary.TryGetValue(t, out var action)) return action;
            throw new KeyNotFoundException($"No presentation action registered for {attribute.GetType().Name}");
        }

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var attribute = GetPresentationAttribute(request);
            return GetPresentationAttributeAction(attribute).ShowAction(attribute.ViewType, attribute, request);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            var attribute = GetPresentationAttribute(new MvxViewModelInstanceRequest(viewModel));
            return GetPresentationAttributeAction(attribute).CloseAction(viewModel, attribute);
        }

        /// <summary>
        /// Only close hints are handled here, and any other hint gives false; MvvmCross first runs
        /// any handlers added with AddPresentationHintHandler.
        /// </summary>
        public virtual Task<bool> ChangePresentation(MvxPresentationHint hint) =>
            hint is MvxClosePresentationHint close ? Close(close.ViewModelToClose) : Task.FromResult(false);
    }
}
