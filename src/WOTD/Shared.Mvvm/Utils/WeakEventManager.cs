using WOTD.Shared.Mvvm.Utils.Abstractions;

namespace WOTD.Shared.Mvvm.Utils
{
    /// <summary>
    /// One per view; nothing subscribes through it yet, so disposing has nothing to release.
    /// </summary>
    public sealed class WeakEventManager : IWeakEventManager
    {
        public void Dispose()
        {
        }
    }
}
