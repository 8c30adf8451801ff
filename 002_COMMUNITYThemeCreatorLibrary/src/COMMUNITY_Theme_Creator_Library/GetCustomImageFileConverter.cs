/*
 * Finds an image in a platform folder. The folder template from index 0 has "@@PLATFORM@@"
 * replaced by the scrubbed platform name, and an exact match on the file name from index 2 is
 * tried first. Functions.LocateFileName then searches using the fallback name with a series of
 * separators. An empty string means there was no match, or that index 0, 1 or 3 was unset.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace COMMUNITY_Theme_Creator_Library
{
    public class GetCustomImageFileConverter : IMultiValueConverter
    {
        /// <summary>
        /// Indexes 2, 4 and 5 are optional. A null or failing entry becomes empty, and the range
        /// match becomes 0.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string dContent = "";
            string ReturnedThemeFolder, ReturnedPlatform, ReturnedFile, ReturnedFallbackFile;
            int ReturnedRangeMatch = 0;

            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue || values[3] == DependencyProperty.UnsetValue)
            {
                return "";
            }

            try
            {
                ReturnedThemeFolder = values[0].ToString();
            }
            catch
            {
                ReturnedThemeFolder = "";
            }

            try
            {
                ReturnedPlatform = Functions.ScrubInvalidCharactersFromString(values[1].ToString());
            }
            catch
            {
                ReturnedPlatform = "";
            }

            try
            {
                ReturnedFile = values[2].ToString();
            }
            catch
            {
                ReturnedFile = "";
            }

            try
            {
                ReturnedFallbackFile = values[3].ToString();
            }
            catch
            {
                ReturnedFallbackFile = "";
            }

            try
            {
                // The cast needs a string, so a boxed number such as 3 fails here and gives 0,
                // just as text that does not parse does.
                ReturnedRangeMatch = int.Parse((string)values[4]);
            }
            catch
            {
                ReturnedRangeMatch = 0;
            }

            string ReturnedPreferredFileExtension;
            try
            {
                ReturnedPreferredFileExtension = values[5].ToString();
            }
            catch
            {
                ReturnedPreferredFileExtension = "";
            }

            ReturnedThemeFolder = ReturnedThemeFolder.Replace("@@PLATFORM@@", ReturnedPlatform);

            // A non-empty exact result is returned at once, with no existence check here.
            string FindExactFileImage = Functions.FindExactFileUsingPreferredExtensions(ReturnedThemeFolder, ReturnedFile, ReturnedPreferredFileExtension, true);
            if (!string.IsNullOrEmpty(FindExactFileImage))
            {
                return FindExactFileImage;
            }

            if (string.IsNullOrEmpty(dContent))
            {
                if (!string.IsNullOrEmpty(ReturnedThemeFolder) && !string.IsNullOrEmpty(ReturnedFallbackFile))
                {
                    // The words of the fallback name are computed once and shared by every search
                    // below. The fuzzy search runs only when both the folder and the fallback name
                    // are present.
                    string[] ReturnedWords = Functions.GetWordsFromString(ReturnedFallbackFile, "", false);
                    // Separators are tried in the order "-", ".", "(", " " and finally none, each
                    // only if the one before found nothing. The fifth argument is true only for
                    // "." and "(".
                    dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFallbackFile, ReturnedRangeMatch, "-", false, ReturnedPreferredFileExtension, true, ReturnedWords);

                    if (string.IsNullOrEmpty(dContent))
                    {
                        dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFallbackFile, ReturnedRangeMatch, ".", true, ReturnedPreferredFileExtension, true, ReturnedWords);
                        if (string.IsNullOrEmpty(dContent))
                        {
                            dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFallbackFile, ReturnedRangeMatch, "(", true, ReturnedPreferredFileExtension, true, ReturnedWords);
                            if (string.IsNullOrEmpty(dContent))
                            {
                                dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFallbackFile, ReturnedRangeMatch, " ", false, ReturnedPreferredFileExtension, true, ReturnedWords);
                                if (string.IsNullOrEmpty(dContent))
                                {
                                    dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFallbackFile, ReturnedRangeMatch, "", false, ReturnedPreferredFileExtension, true, ReturnedWords);
                                }
                            }
                        }
                    }
                }
            }
            return dContent;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { value, Binding.DoNothing };
        }
    }
}
