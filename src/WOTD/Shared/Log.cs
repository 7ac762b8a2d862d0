/*
 * Offers WriteLine overloads for a value or for a format with one or two arguments; the bodies
 * shown write nothing.
 */
namespace Wotd.Shared
{
    public static class Log
    {
        public static void WriteLine(object value)
        {
        }

        public static void WriteLine(string format, object arg0)
        {
        }

        public static void WriteLine(string format, object arg0, object arg1)
        {
        }
    }
}
