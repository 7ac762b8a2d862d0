namespace WordOfTheDay.Droid.Core.Mvvm.Resources.Controls
{
    // Imported by CalendarView and HomeView; nothing in it is used yet.
    internal static class ControlsNamespace
    {
    }
}
