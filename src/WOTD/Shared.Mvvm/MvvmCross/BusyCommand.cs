/*
 * An MvvmCross async command that also reports Busy through INotifyPropertyChanged, so a view can
 * bind a spinner or disable a button while the work runs.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace WOTD.Shared.Mvvm.MvvmCross
{
    /// <summary>
    /// An async command whose Busy is true, and observable, while it runs; it cannot run twice at once.
    /// </summary>
    public class BusyCommand : MvxAsyncCommand, INotifyPropertyChanged
    {
        private bool _busy;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Busy
        {
            get => _busy;
            private set
            {
                // Raises PropertyChanged only on a real change.
                if (_busy == value)
                    return;
                _busy = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Busy)));
            }
        }

        private BusyCommand(Func<Task> execute) : base(execute)
        {
        }

        public static BusyCommand Create(Func<Task> execute)
        {
            // Set to null first so that the lambda can capture the variable. The lambda runs only
            // when the command executes, which is after the assignment, so it always sees the
            // instance.
            BusyCommand command = null;
            command = new BusyCommand(async () =>
            {
                command.Busy = true;
                try
                {
                    await execute();
                }
                finally
                {
                    // The finally block clears Busy even when execute throws, and the exception
                    // still propagates.
                    command.Busy = false;
                }
            });
            return command;
        }
    }
}
