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

        public static byte[] UrlEncodeToBytes(byte[] bytes, int offset, int count)
        {
            var result = new System.IO.MemoryStream(count);
            for (int i = offset; i < offset + count; i++)
            {
                var b = bytes[i];
                char c = (char)b;
                if (b == ' ')
                    result.WriteByte((byte)'+');
                else if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || NotEncoded(c))
                    result.WriteByte(b);
                else
                {
                    result.WriteByte((byte)'%');
                    result.WriteByte((byte)"0123456789abcdef"[b >> 4]);
                    result.WriteByte((byte)"0123456789abcdef"[b & 15]);
                }
            }
            return result.ToArray();
        }
    }
}
