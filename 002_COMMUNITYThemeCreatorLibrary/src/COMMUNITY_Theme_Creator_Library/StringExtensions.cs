/*
 * String helpers for quoting, for taking the leading or trailing part of a string, and for reading
 * a value written as key<value/>.
 */
using System;

namespace COMMUNITY_Theme_Creator_Library
{
    public static class StringExtensions
    {
        public static string WithinDoubleQuotes(this string value)
        {
            return "\"" + value + "\"";
        }
        /// <summary>
        /// A negative count is made positive, so Left("abcd", -2) gives "ab". Null or empty input
        /// is returned unchanged.
        /// </summary>
        public static string Left(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) { return value; }

            maxLength = Math.Abs(maxLength);

            return (value.Length <= maxLength ? value : value.Substring(0, maxLength));
        }
        /// <summary>
        /// length must be from 0 to the string's length, or Substring throws. For example,
        /// Right("abcd", 2) gives "cd".
        /// </summary>
        public static string Right(this string str, int length)
        {
            return str.Substring(str.Length - length, length);
        }
        /// <summary>
        /// Finds the first occurrence of key followed by "&lt;" and returns the text up to the next
        /// "/&gt;", so "Size&lt;12/&gt;" with key "Size" gives "12". A missing key or closing
        /// marker gives "".
        /// </summary>
        public static string KeyValue(this string str, string key)
        {
            if (string.IsNullOrEmpty(str)) { return str; }
            string TextToReturn;
            try
            {
                int StartingPos = 0;
                string extract = key + "<";
                int firstChar = str.IndexOf(extract, StartingPos);
                if (firstChar != -1)
                {
                    int positionOfTextStart = firstChar + extract.Length;
                    int positionOfTextEnd = str.IndexOf("/>", positionOfTextStart);
                    if (positionOfTextEnd != -1)
                    {
                        int length = positionOfTextEnd - positionOfTextStart;
                        if (length != -1)
                        {
                            TextToReturn = str.Substring(positionOfTextStart, length);
                        }
                        else
                        {
                            TextToReturn = "";
                        }
                    }
                    else
                    {
                        TextToReturn = "";
                    }
                }
                else
                {
                    TextToReturn = "";
                }
            }
            catch
            {
                TextToReturn = "";
            }
            return TextToReturn;
        }
    }
}
