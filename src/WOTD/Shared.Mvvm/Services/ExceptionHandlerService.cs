using System;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;

namespace WOTD.Shared.Mvvm.Services
{
    /// <summary>
    /// Logs handled exceptions to the app's error log.
    /// </summary>
    public class ExceptionHandlerService : IExceptionHandlerService
    {
        public void Handle(Exception exception) => global::Wotd.Shared.ErrorLog.Log(exception);
    }
}
