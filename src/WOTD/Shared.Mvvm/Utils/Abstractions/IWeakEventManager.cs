using System;

namespace WOTD.Shared.Mvvm.Utils.Abstractions
{
    /// <summary>
    /// Holds the event subscriptions of one view; Dispose drops them and may be called more than once.
    /// </summary>
    public interface IWeakEventManager : IDisposable
    {
    }

    public interface IWeakEventSubscriber
    {
        void RegisterEvents(IWeakEventManager eventManager);
    }
}
