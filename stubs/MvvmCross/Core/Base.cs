// Stand-in for MvvmCross.Base (main-thread dispatcher) and MvvmCross.Logging (MvxLogHost): runs work on the UI thread and logs through the setup's ILoggerFactory.
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        bool IsOnMainThread { get; }
        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    /// <summary>By default the UI thread is the thread that ran the setup and its SynchronizationContext takes posted work; platforms override.</summary>
    public class MvxMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public static MvxMainThreadDispatcher Instance { get; internal set; }

        readonly int threadId = Environment.CurrentManagedThreadId;
        readonly SynchronizationContext context = SynchronizationContext.Current;

        public virtual bool IsOnMainThread => context == null || Environment.CurrentManagedThreadId == threadId;

        protected virtual void Post(Action action) => context.Post(_ => action(), null);

        /// <summary>Runs the action now when on the UI thread (or before any setup), else posts it there.</summary>
        public static void Run(Action action)
        {
            if (Instance == null || Instance.IsOnMainThread) action();
            else Instance.Post(action);
        }

        public async Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            try
            {
                if (IsOnMainThread) { await action(); return; }
                var done = new TaskCompletionSource<Task>();
                Post(() =>
                {
                    try { done.SetResult(action()); }
                    catch (Exception e) { done.SetException(e); }
                });
                await await done.Task;
            }
            catch (Exception e) when (maskExceptions)
            {
                MvvmCross.Logging.MvxLogHost.Default?.LogError(e, "Exception on the main thread");
            }
        }
    }
}

namespace MvvmCross.Logging
{
    public static class MvxLogHost
    {
        public static ILogger Default { get; internal set; }
    }
}
