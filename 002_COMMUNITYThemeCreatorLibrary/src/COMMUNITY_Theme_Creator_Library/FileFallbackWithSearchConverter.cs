/*
 * Resolves a media file path for a WPF multi-binding, first from a main file name under a theme
 * folder and then from a fallback folder. Convert reads the bound values by index, each guarded so
 * that a null or failing entry becomes null or empty, and joins the optional parent folders onto
 * the theme and fallback folders. The main name may first be reshaped as a number. It is then kept
 * if it ends in a known media extension, or else resolved through
 * Functions.FindExactFileUsingPreferredExtensions. When no file exists at the result, a named or
 * randomly picked fallback file is tried instead, and null means nothing was found. ConvertBack
 * returns the value for the first source and Binding.DoNothing for the second.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace COMMUNITY_Theme_Creator_Library
{
    public class FileFallbackWithSearchConverter : IMultiValueConverter
    {
        /// <summary>
        /// The values array needs at least eight entries, because indexes 1, 3 and 7 are compared
        /// before any guard. Index 8 is read inside a try, so a shorter array only leaves the
        /// fallback parent folder out.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string PreferredFileExtension;
            //0-ThemeFolder, 1-MainFileResult, 2-FallbackFileForSearch, 3-FileResult, 4-FallbackFileResult, 5-PreferredExtension, 6-DynameFileType, 7-ParentFolder, 8-FallbackParentFolder
            if (values[1] == DependencyProperty.UnsetValue) { return ""; }
            if (values[3] == DependencyProperty.UnsetValue) { return ""; }
            if (values[7] == DependencyProperty.UnsetValue) { return ""; }

            // Set only when the file result is "*Random". It later turns the fallback step into a
            // random pick from the fallback folder.
            bool IsSearchingForFileAtPath = false;

            string ReturnedThemeFolder;
            // ToString on a null entry throws, so a missing theme folder becomes null here. That
            // later skips both the parent-folder join and the theme-folder prefix.
            try { ReturnedThemeFolder = values[0].ToString(); }
            catch { ReturnedThemeFolder = null; }

            string ReturnedFile;
            try
            {
                ReturnedFile = values[1].ToString(); //@@Themepath@@\w@@WHICHSIZEFANART@@0_Repeat.#(C)\fanart2.png
                if (!string.IsNullOrEmpty(ReturnedThemeFolder)) //find any characters that may be in the file name that doesn't compute with the file system and replace to ensure a correct file
                {
                    ReturnedFile = Functions.ScrubInvalidCharactersFromString(ReturnedFile);
                }
            }
            catch { ReturnedFile = null; }

            string ReturnedFallbackFile;
            try { ReturnedFallbackFile = values[2].ToString(); }
            catch { ReturnedFallbackFile = ""; }

            string ReturnedFileResult;
            try
            {
                ReturnedFileResult = values[3].ToString(); //@@Themepath@@\w@@WHICHSIZEFANART@@0_Repeat.#(C)\fanart2.png
                // Only the exact text "*Random" enables the random fallback. The check runs before
                // scrubbing, while the asterisk is still in the text.
                if (ReturnedFileResult == "*Random") { IsSearchingForFileAtPath = true; }
                ReturnedFileResult = Functions.ScrubInvalidCharactersFromString(ReturnedFileResult);
            }
            catch { ReturnedFileResult = null; }

            string ReturnedFallbackFileResult;
            try { ReturnedFallbackFileResult = values[4].ToString(); }
            catch { ReturnedFallbackFileResult = ""; }

            try { PreferredFileExtension = values[5].ToString(); }
            catch { PreferredFileExtension = ""; }

            try { values[6].ToString(); }
            catch { }

            string ReturnedParentFolder;
            try
            {
                // The parent folder from index 7 is joined only when a theme folder exists. For
                // example, "Themes" and "Wide" give "Themes\Wide"; an empty parent leaves the
                // folder as it was.
                if (!string.IsNullOrEmpty(ReturnedThemeFolder))
                {
                    ReturnedParentFolder = values[7].ToString();
                    if (!string.IsNullOrEmpty(ReturnedParentFolder))
                    {
                        ReturnedParentFolder = Functions.ScrubInvalidCharactersFromString(ReturnedParentFolder);
                        ReturnedThemeFolder = ReturnedThemeFolder + @"\" + ReturnedParentFolder;
                    }
                }
            }
            catch { ReturnedParentFolder = null; }

            string ReturnedFallbackParentFolder;
            try
            {
                // The fallback parent from index 8 is appended to the fallback folder in the same
                // way, and only when that folder is set.
                if (!string.IsNullOrEmpty(ReturnedFallbackFile))
                {
                    ReturnedFallbackParentFolder = values[8].ToString();
                    if (!string.IsNullOrEmpty(ReturnedFallbackParentFolder))
                    {
                        ReturnedFallbackParentFolder = Functions.ScrubInvalidCharactersFromString(ReturnedFallbackParentFolder);
                        ReturnedFallbackFile = ReturnedFallbackFile + @"\" + ReturnedFallbackParentFolder;
                    }
                }
            }
            catch { ReturnedFallbackParentFolder = null; }

            string dContent = null; //declared in event we convert, we pass it along
            if (!string.IsNullOrEmpty(ReturnedFile))
            {
                // When the fallback result is "0" or "0.0", it acts as a number format for the
                // main name rather than as a file name. Any other value leaves the name untouched.
                if (!string.IsNullOrEmpty(ReturnedFallbackFileResult))
                {
                    switch (ReturnedFallbackFileResult)
                    {
                        case "0":
                            // Keeps the first character only, so "7.5" becomes "7".
                            ReturnedFile = ReturnedFile.Left(1); //1 number
                            break;
                        case "0.0":
                            // A one-character name gains ".0", so "7" becomes "7.0". Longer names
                            // have commas turned into dots, so "7,25" becomes "7.25".
                            switch (ReturnedFile.Length)
                            {
                                case 0:
                                    ReturnedFile = "0.0";
                                    break;
                                case 1:
                                    ReturnedFile = ReturnedFile + ".0";
                                    break;
                                default:
                                    ReturnedFile = ReturnedFile.Replace(",", ".");
                                    break;
                            }
                            // At most three characters are kept, so "7.25" becomes "7.2" and
                            // "12.5" becomes "12.".
                            ReturnedFile = ReturnedFile.Left(3); //3 characters including the .
                            break;
                    }
                }

                bool IsNoExtension = false;
                dContent = ReturnedFile;
                // Path.GetExtension returns the text from the last dot. A reshaped number such as
                // "7.0" therefore yields ".0", which is not in the list, so that name is searched
                // for.
                string CheckFileExtension = Path.GetExtension(dContent);
                if (string.IsNullOrEmpty(CheckFileExtension)) { IsNoExtension = true; }
                else
                {
                    switch (CheckFileExtension.ToUpperInvariant())
                    {
                        case ".BMP":
                        case ".PNG":
                        case ".JPG":
                        case ".MP4":
                        case ".MKV":
                        case ".MP3":
                        case ".AVI":
                        case ".GIF":
                        case ".WAV":
                        case ".SVG":
                        case ".JPEG":
                        case ".FLAC":
                            break;
                        default:
                            IsNoExtension = true; // its a file, but not a recognized media asset, search for one
                            break;
                    }
                }
                if (IsNoExtension)
                {
                    // The search runs in the theme folder with the false flag. A non-empty result
                    // is joined to the theme folder just below.
                    dContent = Functions.FindExactFileUsingPreferredExtensions(ReturnedThemeFolder, ReturnedFile, PreferredFileExtension, false);
                }
            }
            // A recognised name or a search result becomes relative to the theme folder. With no
            // theme folder it is used as given.
            if (!string.IsNullOrEmpty(ReturnedThemeFolder) && !string.IsNullOrEmpty(dContent))
            {
                dContent = ReturnedThemeFolder + @"\" + dContent;
            }
            bool NoFileFound = false;
            if (!string.IsNullOrEmpty(dContent))
            {
                // Only a path that exists on disk after Functions.ConvertUriToLocal is kept.
                // Otherwise, or when nothing was resolved at all, the fallback step runs.
                dContent = Functions.ConvertUriToLocal(dContent);
                if (!File.Exists(dContent))
                {
                    NoFileFound = true;
                }
            }
            else
            {
                NoFileFound = true;
            }
            if (NoFileFound)
            {
                // The fallback folder is converted the same way before it is enumerated or joined.
                ReturnedFallbackFile = Functions.ConvertUriToLocal(ReturnedFallbackFile);
                if (IsSearchingForFileAtPath) //pick a random file with a preferred extension from the fallback folder
                {
                    // The named fallback result is discarded, so only the random pick is used. An
                    // empty or missing folder leaves it empty and makes the result null.
                    ReturnedFallbackFileResult = "";
                    // The match is a substring test on the preferred extension list. For example,
                    // ".JP" would match ".JPG". A file with no extension is skipped, and a missing
                    // folder gives none.
                    IEnumerable<string> fileEntries = !Directory.Exists(ReturnedFallbackFile) ? new string[0] : Directory.EnumerateFiles(ReturnedFallbackFile, "*.*", SearchOption.TopDirectoryOnly).Where(file => Path.GetExtension(file) != "" && PreferredFileExtension.ToUpperInvariant().IndexOf(Path.GetExtension(file).ToUpperInvariant()) != -1);
                    // Matching files are copied into an array one at a time, so they can be
                    // counted and indexed for the random pick.
                    string[] result = new string[0];
                    foreach (string fichier in fileEntries)
                    {
                        int taille = result.Length + 1;
                        System.Array.Resize(ref result, taille);
                        result[taille - 1] = fichier;
                    }
                    if (result.Count() > 0)
                    {
                        Random rndm = new Random();
                        // Next(0, n) returns an index from 0 to n-1, so three files give 0, 1 or
                        // 2. Only the file name is kept; it is joined to the folder again below.
                        int randomindex = rndm.Next(0, result.Count());
                        ReturnedFallbackFileResult = Path.GetFileName(result[randomindex]);
                    }
                    else
                    {
                        ReturnedFallbackFileResult = "";
                    }
                }
                if (!string.IsNullOrEmpty(ReturnedFallbackFileResult)) //if still not empty, there must be a fallback file to look for
                {
                    // The same extension rule as for the main file applies. A recognised media
                    // extension is joined to the fallback folder directly, and anything else is
                    // searched for with the true flag, whose result is tested as a path without
                    // joining.
                    bool IsNoExtension = false;
                    string CheckFileExtension = Path.GetExtension(ReturnedFallbackFileResult);
                    if (string.IsNullOrEmpty(CheckFileExtension)) { IsNoExtension = true; }
                    else
                    {
                        switch (CheckFileExtension.ToUpperInvariant())
                        {
                            case ".BMP":
                            case ".PNG":
                            case ".JPG":
                            case ".MP4":
                            case ".MKV":
                            case ".MP3":
                            case ".AVI":
                            case ".GIF":
                            case ".WAV":
                            case ".SVG":
                            case ".JPEG":
                            case ".FLAC":
                                break;
                            default:
                                IsNoExtension = true; // its a file, but not a recognized media asset, search for one
                                break;
                        }
                    }

                    if (IsNoExtension)
                    {
                        ReturnedFallbackFileResult = Functions.FindExactFileUsingPreferredExtensions(ReturnedFallbackFile, ReturnedFallbackFileResult, PreferredFileExtension, true);
                    }
                    else
                    {
                        ReturnedFallbackFileResult = ReturnedFallbackFile + @"\" + ReturnedFallbackFileResult;
                    }
                    // A fallback file that does not exist gives null. In this case the converter
                    // returns null rather than an empty string.
                    if (!File.Exists(ReturnedFallbackFileResult))
                    {
                        ReturnedFallbackFileResult = null;
                    }
                }
                else
                {
                    ReturnedFallbackFileResult = null;
                }

                dContent = ReturnedFallbackFileResult;
            }
            return dContent;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { value, Binding.DoNothing };
        }
    }
}
