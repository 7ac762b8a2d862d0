namespace WordOfTheDay.Droid.Utils.Styles
{
    // Imported by CalendarView and HomeView; nothing in it is used yet.
    internal static class StylesNamespace
    {
    }
}
