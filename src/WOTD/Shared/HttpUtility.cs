/*
 * URL-encodes a string by first scanning for any character that needs escaping. Only if one is
 * found are the string's bytes encoded through HttpEncoder, and the result is read back as ASCII.
 */
using System.Text;

namespace Wotd.Shared
{
    public sealed class HttpUtility
    {
        public static string UrlEncode(string str)
        {
            return UrlEncode(str, System.Text.Encoding.UTF8);
        }

        public static string UrlEncode(string s, Encoding enc)
        {
            if (s == null)
                return null;

            if (s == string.Empty)
                return string.Empty;

            // Letters and digits never force encoding, and other characters force it unless
            // HttpEncoder.NotEncoded accepts them. If none force it, the input is returned as is,
            // e.g. "abc123".
            bool needEncode = false;
            int length = s.Length;
            for (int i = 0; i < length; i++)
            {
                char c = s[i];
                if (((c < '0') || ((c < 'A') && (c > '9')) || ((c > 'Z') && (c < 'a')) || (c > 'z')))
                {
                    if (HttpEncoder.NotEncoded(c))
                        continue;

                    needEncode = true;
                    break;
                }
            }

            if (!needEncode)
                return s;

            // encode 
            byte[] bytes = new byte[enc.GetMaxByteCount(s.Length)];
            // The buffer is sized for the worst case, so only the first len bytes are real and
            // only those are encoded.
            int len = enc.GetBytes(s, 0, s.Length, bytes, 0);
            byte[] encodedBytes = UrlEncodeToBytes(bytes, 0, len);
            return System.Text.Encoding.ASCII.GetString(encodedBytes, 0, encodedBytes.Length);
        }

        public static byte[] UrlEncodeToBytes(byte[] bytes, int offset, int count)
        {
            if (bytes == null)
                return null;

            return HttpEncoder.UrlEncodeToBytes(bytes, offset, count);
        }
    }
}
