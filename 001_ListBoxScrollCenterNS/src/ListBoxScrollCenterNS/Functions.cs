/*
 * Text formatting helpers. FormatTextValue picks a transformation from a format name, and for the
 * two capitalisation modes it hands off to Upper1stLetterOfWord, which lowercases the text and
 * then capitalises word starts.
 */
namespace ListBoxScrollCenterNS
{
    using System;
    public static class Functions
    {
        /// <summary>
        /// Null or empty input comes back as is, and so does any format name the switch doesn't
        /// list. "0" keeps only the first character. With "0.0", a single character gains ".0" ("7"
        /// becomes "7.0"); longer text has commas swapped for dots and is cut to three characters
        /// ("7,25" becomes "7.2").
        /// </summary>
        public static string FormatTextValue(string strValue, string TextFormat)
        {
            string tmpValue = strValue;

            if (!string.IsNullOrEmpty(tmpValue))
            {
                switch (TextFormat)
                {
                    case "All lowercase":
                        tmpValue = tmpValue.ToLower();
                        break;
                    case "All uppercase":
                        tmpValue = tmpValue.ToUpper();
                        break;
                    case "Uppercase 1st letter":
                        tmpValue = Upper1stLetterOfWord(tmpValue, true);
                        break;
                    case "Uppercase 1st letter per word":
                        tmpValue = Upper1stLetterOfWord(tmpValue, false);
                        break;
                    case "0":
                        tmpValue = tmpValue.Left(1);
                        break;
                    case "0.0":
                        switch (tmpValue.Length)
                        {
                            case 0:
                                tmpValue = "0.0";
                                break;
                            case 1:
                                tmpValue = tmpValue + ".0";
                                break;
                            default:
                                tmpValue = tmpValue.Replace(",", ".");
                                break;
                        }

                        tmpValue = tmpValue.Left(3);
                        break;
                    default:
                        break;
                }
            }
            return tmpValue;
        }

        /// <summary>
        /// Only ASCII letters a to z are capitalised. A space starts a new word, and the first
        /// non-space character of each word decides it, so "1st place" becomes "1st Place". With
        /// FirstWordOnly the loop stops after the first capital, so "hello world" becomes "Hello
        /// world". A word starting with a digit is passed over, so "1st place" still becomes "1st
        /// Place".
        /// </summary>
        public static string Upper1stLetterOfWord(string strValue, bool FirstWordOnly)
        {
            string NewValue = strValue;
            bool do_upper = true;
            string letters = "abcdefghijklmnopqrstuvwxyz";

            NewValue = NewValue.ToLower();

            for (int i = 0; i < NewValue.Length; i++)
            {
                string s = NewValue.Substring(i, 1);

                if (s.Equals(" "))
                {
                    do_upper = true;
                    continue;
                }
                if (do_upper == false)
                    continue;

                if (letters.IndexOf(s) != -1)
                {
                    NewValue = NewValue.Remove(i, 1);
                    NewValue = NewValue.Insert(i, s.ToUpper());
                    if (FirstWordOnly) break;
                }
                do_upper = false;
            }
            return NewValue;
        }
    }
}
