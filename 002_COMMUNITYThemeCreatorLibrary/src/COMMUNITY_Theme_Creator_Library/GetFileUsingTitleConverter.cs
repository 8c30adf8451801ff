/*
 * Finds an image file for a game title, choosing the folder either from a folder template or, for
 * certain media types, from Platforms.xml. The last segment of the template names the media type.
 * A listed type is looked up by platform and media type in Data\Platforms.xml under the base
 * folder from Functions.ReturnLBPath, while an unlisted one just has "@@PLATFORM@@" replaced. In
 * that folder the converter tries, in turn, an exact title match when index 6 is "Exact", an exact
 * fallback-title match, and a fuzzy Functions.LocateFileName search on the title. An empty string
 * means nothing matched.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Xml;

namespace COMMUNITY_Theme_Creator_Library
{
    public class GetFileUsingTitleConverter : IMultiValueConverter
    {
        /// <summary>
        /// Indexes 0 to 2 must be bound. Indexes 3 to 6 are optional; when null or unusable they
        /// become empty, or 0 for the range match.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //@@LAUNCHBOX@@\Images\@@PLATFORM@@\Box - Front # Super Nintendo Entertainment System
            string dContent = "";
            string ReturnedThemeFolder, ReturnedPlatform, ReturnedFile, ReturnedFallbackFile, ReturnedPlatformName;
            int ReturnedRangeMatch = 0;

            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue || values[2] == DependencyProperty.UnsetValue)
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
                // The raw name matches the Platform element in the XPath query, while the scrubbed
                // form only replaces the folder placeholder.
                ReturnedPlatformName = values[1].ToString(); //this is what we'll pass to see what kind of game we are looking at
            }
            catch
            {
                ReturnedPlatform = "";
                ReturnedPlatformName = "";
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
                // The cast needs a string, so a boxed number or text that does not parse gives 0.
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

            string ReturnedDBFileType;
            try
            {
                ReturnedDBFileType = values[6].ToString();
            }
            catch
            {
                ReturnedDBFileType = "";
            }

            // For example, "...\@@PLATFORM@@\Fan art 3" gives "Fan art 3", which maps to "Fanart -
            // Background". Numbered gameplay screenshots map to "Screenshot - Gameplay" and the
            // other listed names are kept. Any other name becomes empty and skips the XML lookup.
            string CheckingTitle = Path.GetFileNameWithoutExtension(ReturnedThemeFolder);
            switch (CheckingTitle) //if this is a fanart background, change the path to the Fanart - Background case configured
            {
                case "Fan art 2":
                case "Fan art 3":
                case "Fan art 4":
                case "Fan art 5":
                case "Fan art 6":
                case "Fan art 7":
                case "Fan art 8":
                case "Fan art 9":
                    CheckingTitle = "Fanart - Background";
                    break;
                case "Screenshot - Gameplay 1":
                case "Screenshot - Gameplay 2":
                case "Screenshot - Gameplay 3":
                case "Screenshot - Gameplay":
                    CheckingTitle = "Screenshot - Gameplay";
                    break;
                case "Advertisement Flyer - Back": break;
                case "Advertisement Flyer - Front": break;
                case "Screenshot - Game Over": break;
                case "Screenshot - Game Select": break;
                case "Screenshot - High Scores": break;
                case "Screenshot - Game Title": break;
                default:
                    CheckingTitle = "";
                    break;
            }
            if (!string.IsNullOrEmpty(CheckingTitle))
            {
                // The template is upper-cased before Functions.ReturnLBPath derives the base
                // folder. That base serves both for finding Platforms.xml and for resolving
                // relative folder paths.
                string UpperThemeFolder = ReturnedThemeFolder.ToUpper();
                UpperThemeFolder = Functions.ReturnLBPath(UpperThemeFolder);
                string PlatformFile = Path.Combine(UpperThemeFolder, @"Data\Platforms.xml");

                XmlDocument doc = new XmlDocument();
                // A Platforms.xml that is missing or can't be read gives an empty result.
                try
                {
                    doc.Load(PlatformFile);
                }
                catch
                {
                    return "";
                }
                // Selects the first PlatformFolder whose Platform child equals the platform name
                // and whose MediaType child equals the mapped title, with both values wrapped in
                // double quotes. With no match, the folder template only has its placeholder
                // replaced.
                XmlNode node = doc.SelectSingleNode("LaunchBox/PlatformFolder[Platform=" + ReturnedPlatformName.WithinDoubleQuotes() + " and MediaType=" + CheckingTitle.WithinDoubleQuotes() + "]");
                if (node != null)
                {
                    try
                    {
                        // A matching node without a FolderPath child throws here. The folder is
                        // then left empty, which gives an empty result below.
                        ReturnedThemeFolder = node["FolderPath"].InnerText;
                    }
                    catch
                    {
                        ReturnedThemeFolder = "";
                    }
                }
                else { ReturnedThemeFolder = ReturnedThemeFolder.Replace("@@PLATFORM@@", ReturnedPlatform); }
                // An empty FolderPath gives an empty result. One that exists as given is used as a
                // full path; otherwise it is taken as relative to the resolved base folder.
                if (string.IsNullOrEmpty(ReturnedThemeFolder)) { return ""; }
                // Path.GetFullPath resolves a relative path against the process's current
                // directory, so this existence test depends on where the program is running from.
                if (Directory.Exists(Path.GetFullPath(ReturnedThemeFolder))) { ReturnedThemeFolder = Path.GetFullPath(ReturnedThemeFolder); }
                else { ReturnedThemeFolder = Path.Combine(UpperThemeFolder, ReturnedThemeFolder); }

            }
            else { ReturnedThemeFolder = ReturnedThemeFolder.Replace("@@PLATFORM@@", ReturnedPlatform); }
            if (!string.IsNullOrEmpty(ReturnedThemeFolder) && !string.IsNullOrEmpty(ReturnedFile))
            {
                // With "Exact", the scrubbed title is looked for by its exact name first. Any
                // other type goes straight to the fallback name.
                if (ReturnedDBFileType == "Exact")
                {
                    string TitleWithoutInvalidCharacters = Functions.ScrubInvalidCharactersFromString(ReturnedFile);
                    string FindExactFile = Functions.FindExactFileUsingPreferredExtensions(ReturnedThemeFolder, TitleWithoutInvalidCharacters, ReturnedPreferredFileExtension, true);
                    // File.Exists returns false for null or empty, so a failed search falls
                    // through to the next step.
                    if (File.Exists(FindExactFile))
                    {
                        return FindExactFile;
                    }
                }
                //if we can't find the file base upon an exact title match, then try the fallback (removes info such as region and version)

                if (!string.IsNullOrEmpty(ReturnedFallbackFile))
                {
                    // The fallback name is passed as bound, without scrubbing.
                    string FindExactFile = Functions.FindExactFileUsingPreferredExtensions(ReturnedThemeFolder, ReturnedFallbackFile, ReturnedPreferredFileExtension, true);
                    if (File.Exists(FindExactFile))
                    {
                        return FindExactFile;
                    }
                }
                // The fuzzy search takes its words and its name from the title, not from the
                // fallback name.
                string[] ReturnedWords = Functions.GetWordsFromString(ReturnedFile, "", false);

                // Separators are tried in the order "-", ".", "(", " " and finally none, each only
                // if the one before found nothing. The fifth argument is true only for "." and
                // "(".
                dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFile, ReturnedRangeMatch, "-", false, ReturnedPreferredFileExtension, true, ReturnedWords);

                if (string.IsNullOrEmpty(dContent))
                {
                    dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFile, ReturnedRangeMatch, ".", true, ReturnedPreferredFileExtension, true, ReturnedWords);
                    if (string.IsNullOrEmpty(dContent))
                    {
                        dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFile, ReturnedRangeMatch, "(", true, ReturnedPreferredFileExtension, true, ReturnedWords);
                        if (string.IsNullOrEmpty(dContent))
                        {
                            dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFile, ReturnedRangeMatch, " ", false, ReturnedPreferredFileExtension, true, ReturnedWords);
                            if (string.IsNullOrEmpty(dContent))
                            {
                                dContent = Functions.LocateFileName(ReturnedThemeFolder, ReturnedFile, ReturnedRangeMatch, "", false, ReturnedPreferredFileExtension, true, ReturnedWords);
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
