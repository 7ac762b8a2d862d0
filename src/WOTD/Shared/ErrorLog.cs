/*
 * Writes an exception's message and stack trace to Log with an ERROR prefix.
 */
using System;

namespace Wotd.Shared
{
    public static class ErrorLog
    {
        public static void Log(Exception ex)
        {
            Wotd.Shared.Log.WriteLine(@"ERROR: {0} - {1}", ex.Message, ex.StackTrace);
        }
    }
}
