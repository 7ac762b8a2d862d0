// Stand-in for MvvmCross.Base (main-thread dispatcher) and MvvmCross.Logging (MvxLogHost): runs work on the UI thread and logs through the setup's ILoggerFactory.
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace MvvmCross.Base
{
    /// <summary>Runs work on the UI thread; the platform's setup says which thread that is and how work is posted to it.</summary>
    public abstract class MvxMainThreadDispatcher
    {
        public static MvxMainThreadDispatcher Instance { get; internal set; }

        public abstract bool IsOnMainThread { get; }

        protected abstract void Post(Action action);

        /// <summary>Runs the action now when on the UI thread (or before any setup), else posts it there.</summary>
        public static void Run(Action action)
        {
            if (Instance == null || Instance.IsOnMainThread) action();
            else Instance.Post(action);
        }

        /// <summary>Runs the function now when on the UI thread (or before any setup), else posts it there; the task ends with its result.</summary>
        public static Task<T> RunAsync<T>(Func<Task<T>> action)
        {
            if (Instance == null || Instance.IsOnMainThread) return action();
            var result = new TaskCompletionSource<T>();
            Instance.Post(async () =>
            {
                try { result.SetResult(await action()); }
                catch (Exception e) { result.SetException(e); }
            });
            return result.Task;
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
