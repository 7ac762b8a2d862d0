using System.Threading.Tasks;

namespace WOTD.Shared.Mvvm.Services.Abstractions.Interfaces
{
    /// <summary>
    /// StartupTask completes once the app start's first word has been shown; Complete may be called any number of times.
    /// </summary>
    public interface IStartupTracker
    {
        Task StartupTask { get; }
        void Complete();
    }
}
