/*
 * The single entry point that the shared code hands caught exceptions to.
 */
using System;

namespace WOTD.Shared.Mvvm.Services.Abstractions.Interfaces
{
    public interface IExceptionHandlerService
    {
        void Handle(Exception exception);
    }
}
