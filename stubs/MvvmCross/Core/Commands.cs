// Stand-in for MvvmCross.Commands: MvxCommand / MvxAsyncCommand (with and without a typed parameter).
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Base;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => MvxMainThreadDispatcher.Run(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));

        protected static T Cast<T>(object parameter) => parameter == null ? default : (T)parameter;
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        readonly Action execute;
        readonly Func<bool> canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => canExecute?.Invoke() ?? true;
        public bool CanExecute() => CanExecute(null);
        public void Execute(object parameter) { if (CanExecute(parameter)) execute(); }
        public void Execute() => Execute(null);
    }

    public class MvxCommand<T> : MvxCommandBase, ICommand
    {
        readonly Action<T> execute;
        readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => canExecute?.Invoke(Cast<T>(parameter)) ?? true;
        public void Execute(object parameter) { if (CanExecute(parameter)) execute(Cast<T>(parameter)); }
    }

    /// <summary>Runs a Task; unless concurrent runs are allowed, CanExecute is false while it runs.</summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        int running;

        public bool IsRunning => running > 0;

        protected abstract bool CanExecuteImpl(object parameter);
        protected abstract Task ExecuteImpl(object parameter);

        /// <summary>
        /// This stub has no option for concurrent runs, so CanExecute is false whenever a run is in
        /// progress; in MvvmCross an async command's constructor can allow concurrent executions.
        /// </summary>
        public bool CanExecute(object parameter) => !IsRunning && CanExecuteImpl(parameter);
        public bool CanExecute() => CanExecute(null);

        public async void Execute(object parameter) => await Run(parameter);
        public void Execute() => Execute(null);

        protected async Task Run(object parameter)
        {
            if (!CanExecute(parameter)) return;
            Interlocked.Increment(ref running);
            RaiseCanExecuteChanged();
            try
            {
                await ExecuteImpl(parameter);
            }
            finally
            {
                Interlocked.Decrement(ref running);
                RaiseCanExecuteChanged();
            }
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        readonly Func<Task> execute;
        readonly Func<bool> canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter) => canExecute?.Invoke() ?? true;
        protected override Task ExecuteImpl(object parameter) => execute();
        public Task ExecuteAsync(object parameter = null) => Run(parameter);
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, ICommand
    {
        readonly Func<T, Task> execute;
        readonly Func<T, bool> canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter) => canExecute?.Invoke(Cast<T>(parameter)) ?? true;
        protected override Task ExecuteImpl(object parameter) => execute(Cast<T>(parameter));
    }
}
