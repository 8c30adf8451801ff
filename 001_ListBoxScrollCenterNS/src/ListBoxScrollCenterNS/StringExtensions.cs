/*
 * Substring helpers on string: they take a prefix, take a suffix, or take the text stored between
 * a key marker and the next closing tag.
 */
namespace ListBoxScrollCenterNS
{
    using System;
    public static class StringExtensions
    {
        /// <summary>
        /// Null or empty strings come back unchanged. A negative length counts as its absolute
        /// value, so Left(-2) equals Left(2).
        /// </summary>
        public static string Left(this string value, int maxLength)
        {
            if (String.IsNullOrEmpty(value)) return value;
            maxLength = Math.Abs(maxLength);

            return (value.Length <= maxLength
                   ? value
                   : value.Substring(0, maxLength)
                   );
        }

        /// <summary>
        /// There are no checks here: a length above the string's length, or a negative one, makes
        /// Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string Right(this string str, int length)
        {
            return str.Substring(str.Length - length, length);
        }

        /// <summary>
        /// Finds the first occurrence of the key followed by "&lt;" and returns the text up to the
        /// next "/&gt;". For example, key "name" in "name&lt;Foo/&gt;" gives "Foo". No match, or
        /// any exception, gives an empty string.
        /// </summary>
        public static string KeyValue(this string str, string key)
        {
            if(string.IsNullOrEmpty(str)) return str;

            string strResult = "";
            try
            {
                int intStart = 0;
                string tmpKeyStart = key + "<";
                int intKeyStart = str.IndexOf(tmpKeyStart, intStart);
                if (intKeyStart != -1)
                {
                    int intKeyStop = intKeyStart + tmpKeyStart.Length;
                    int intTagStop = str.IndexOf("/>", intKeyStop);
                    if (intTagStop != -1)
                    {
                        int intLength = intTagStop - intKeyStop;
                        if (intLength != -1)
                        {
                            strResult = str.Substring(intKeyStop, intLength);
                        }
                    }
                }
            }
            catch { strResult = ""; }

            return strResult;
        }
    }
}
