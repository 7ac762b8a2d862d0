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

    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
        void Cancel();
        bool IsRunning { get; }
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
        void Cancel();
        bool IsRunning { get; }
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

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        readonly Action<T> execute;
        readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => canExecute?.Invoke(Cast<T>(parameter)) ?? true;
        public bool CanExecute(T parameter) => CanExecute((object)parameter);
        public bool CanExecute() => CanExecute(null);
        public void Execute(object parameter) { if (CanExecute(parameter)) execute(Cast<T>(parameter)); }
        public void Execute(T parameter) => Execute((object)parameter);
        public void Execute() => Execute(null);
    }

    /// <summary>Runs a Task; unless concurrent runs are allowed, CanExecute is false while it runs.</summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        readonly bool allowConcurrentExecutions;
        int running;
        CancellationTokenSource cts;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions) { this.allowConcurrentExecutions = allowConcurrentExecutions; }

        public bool IsRunning => running > 0;

        protected abstract bool CanExecuteImpl(object parameter);
        protected abstract Task ExecuteImpl(object parameter, CancellationToken token);

        public bool CanExecute(object parameter) => (allowConcurrentExecutions || !IsRunning) && CanExecuteImpl(parameter);
        public bool CanExecute() => CanExecute(null);

        public async void Execute(object parameter) => await Run(parameter);
        public void Execute() => Execute(null);

        public void Cancel() => cts?.Cancel();

        protected async Task Run(object parameter)
        {
            if (!CanExecute(parameter)) return;
            cts ??= new CancellationTokenSource();
            Interlocked.Increment(ref running);
            RaiseCanExecuteChanged();
            try
            {
                await ExecuteImpl(parameter, cts.Token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                if (Interlocked.Decrement(ref running) == 0) { cts.Dispose(); cts = null; }
                RaiseCanExecuteChanged();
            }
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        readonly Func<CancellationToken, Task> execute;
        readonly Func<bool> canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(_ => execute(), canExecute, allowConcurrentExecutions) { }

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter) => canExecute?.Invoke() ?? true;
        protected override Task ExecuteImpl(object parameter, CancellationToken token) => execute(token);
        public Task ExecuteAsync(object parameter = null) => Run(parameter);
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        readonly Func<T, CancellationToken, Task> execute;
        readonly Func<T, bool> canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this((p, _) => execute(p), canExecute, allowConcurrentExecutions) { }

        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter) => canExecute?.Invoke(Cast<T>(parameter)) ?? true;
        protected override Task ExecuteImpl(object parameter, CancellationToken token) => execute(Cast<T>(parameter), token);
        public bool CanExecute(T parameter) => CanExecute((object)parameter);
        public void Execute(T parameter) => Execute((object)parameter);
        public Task ExecuteAsync(T parameter) => Run(parameter);
    }
}
