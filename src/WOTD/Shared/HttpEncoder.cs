namespace Wotd.Shared
{
    /// <summary>
    /// URL encoding used by HttpUtility: letters, digits and <c>! ( ) * - . _</c> stay as they are, a space
    /// becomes '+', every other byte becomes %xx with lower-case hex.
    /// </summary>
    internal static class HttpEncoder
    {
        public static bool NotEncoded(char c) =>
            c == '!' || c == '(' || c == ')' || c == '*' || c == '-' || c == '.' || c == '_';

        public static byte[] UrlEncodeToBytes(byte[] bytes, int offset, int count) =>
            System.Web.HttpUtility.UrlEncodeToBytes(bytes, offset, count);
    }
}
