/*
 * StartupTask stays pending until Complete is first called; TrySetResult makes any later calls
 * harmless no-ops.
 */
using System.Threading.Tasks;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;

namespace WOTD.Shared.Mvvm.Services
{
    public class StartupTracker : IStartupTracker
    {
        private readonly TaskCompletionSource<bool> _started = new TaskCompletionSource<bool>();

        public Task StartupTask => _started.Task;

        public void Complete() => _started.TrySetResult(true);
    }
}
