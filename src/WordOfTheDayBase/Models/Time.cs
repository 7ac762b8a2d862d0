/*
 * Immutable hour and minute pair; the constructor does no range checks.
 */
namespace WordOfTheDayBase.Models;

public readonly struct Time
{
    public int Hour { get; }
    public int Minute { get; }

    public Time(int hour, int minute)
    {
        Hour = hour;
        Minute = minute;
    }
}
