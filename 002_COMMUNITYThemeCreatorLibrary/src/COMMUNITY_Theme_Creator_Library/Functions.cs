/*
 * Static helpers for a WPF theme library. They fit a box of a chosen aspect ratio to the primary
 * screen, split delimited values, find media files on disk, turn text into brushes, format text,
 * read battery state, and re-encode, grayscale or tint images. File search centres on
 * LocateFileNameUsingVariants_New, which tries stricter matches before looser ones. It tries an
 * exact name through FindExactFileUsingPreferredExtensions, then a game-ID wildcard, then the
 * scrubbed title, and finally several LocateFileName passes that compare word sets built by
 * GetWordsFromString. The file lookups run their folder through ConvertUriToLocal, which uses
 * ReturnLBPath and ExtractPathLeftOfTag to swap everything before a known content folder such as
 * Themes or Images for a local root. The class holds no fields, so its methods share no state and
 * can be called in any order.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;
using SystemInformation = System.Windows.Forms.SystemInformation;


namespace COMMUNITY_Theme_Creator_Library
{
    public static class Functions
    {

        /// <summary>
        /// Uses WPF SystemParameters, which report device-independent units rather than physical
        /// pixels, so on a display scaled above 96 DPI the result is smaller than the native
        /// resolution; fractions are truncated by the int cast.
        /// </summary>
        public static System.Drawing.Size GetPrimaryResolution()
        {
            return new System.Drawing.Size((int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight);
        }

        /// <summary>
        /// Returns the largest size with the requested ratio that fits inside the primary screen:
        /// each case first derives the height from the full screen width and, if that is too tall,
        /// pins the height to the screen and derives the width instead. "Stretch" and any ratio not
        /// listed fall through with the full screen size; ratios are matched as exact strings, so
        /// "16:9 " or "16/9" also give the full screen.
        /// </summary>
        public static System.Drawing.Size GetSizeBasedOnAspectRatio(string pAspectRatio)
        {
            var PrimRes = GetPrimaryResolution();
            double dWidth = PrimRes.Width;
            double dHeight = PrimRes.Height;
            double dSizeWidth = dWidth;
            double dSizeHeight = dHeight;
            switch (pAspectRatio)
            {
                case "21:9":
                    // On a 1920x1080 screen, 1920 * 9 / 21 = 822.86 fits under 1080, so the result
                    // is 1920x822 after truncation.
                    dSizeHeight = dWidth * 9 / 21;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 21 / 9;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 9 / 21;
                    }
                    break;
                case "16:9":
                    dSizeHeight = dWidth * 9 / 16;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 16 / 9;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 9 / 16;
                    }
                    break;
                case "16:10":
                    dSizeHeight = dWidth * 10 / 16;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 16 / 10;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 10 / 16;
                    }
                    break;
                case "4:3":

                    // On a 1920x1080 screen 1920 * 3 / 4 = 1440 is taller than 1080, so the height
                    // becomes 1080 and the width 1080 * 4 / 3 = 1440, giving 1440x1080.
                    dSizeHeight = dWidth * 3 / 4;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 4 / 3;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 3 / 4;
                    }
                    break;
                case "9:16":
                    // Portrait ratios start from a height larger than the width, so on a landscape
                    // screen the height check fires: 1920 * 16 / 9 = 3413 exceeds 1080, giving
                    // 1080 * 9 / 16 = 607.5, or 607x1080.
                    dSizeHeight = dWidth * 16 / 9;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 9 / 16;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 16 / 9;
                    }
                    break;
                case "10:16":
                    dSizeHeight = dWidth * 16 / 10;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 10 / 16;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 16 / 10;
                    }
                    break;
                case "3:4":
                    dSizeHeight = dWidth * 4 / 3;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 3 / 4;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 4 / 3;
                    }
                    break;
                // On 1920x1080, 1920 * 18 / 16 = 2160 is too tall, so the height is pinned to 1080
                // and the width becomes 1080 * 16 / 18 = 960.
                case "16:18":
                    dSizeHeight = dWidth * 18 / 16;
                    if (dSizeHeight > dHeight)
                    {
                        dSizeHeight = dHeight;
                        dSizeWidth = dHeight * 16 / 18;
                    }
                    if (dSizeWidth > dWidth)
                    {
                        dSizeWidth = dWidth;
                        dSizeHeight = dWidth * 18 / 16;
                    }
                    break;
                case "Stretch":
                    break;
            }

            // Both sides are truncated toward zero, so a derived 822.86 becomes 822 and the result
            // can be a pixel short of the exact ratio.
            return new System.Drawing.Size((int)dSizeWidth, (int)dSizeHeight);
        }

        /// <summary>
        /// Returns the Instance-th field of a delimited string, counting from 1, with surrounding
        /// spaces trimmed. Instance zero or below returns the input untouched, and an index past
        /// the last field returns an empty string.
        /// </summary>
        public static string GetDelimittedValue(string ValueIn, int Instance)
        {
            string strReturn = string.Empty;

            if (Instance > 0)
            {
                // The separator is chosen by presence, not position: ';' wins if it appears
                // anywhere, else '/', else ','. For "a/b;c" with Instance 2 the split is on ';',
                // giving "a/b" and "c", so the result is "c".
                char cValue = char.Parse(",");
                // ValueIn must not be null once Instance is positive, since calling ToString on
                // null throws.
                var sValue = ValueIn.ToString();

                if (sValue.IndexOf(";", 0) != -1)
                {
                    cValue = char.Parse(";");
                }
                else
                {
                    if (sValue.IndexOf("/", 0) != -1)
                    {
                        cValue = char.Parse("/");
                    }

                }

                string[] arrString = sValue.Split(cValue);
                // A split result always has lower bound 0, so this accepts Instance from 1 up to
                // the number of fields.
                if (Instance - 1 >= arrString.GetLowerBound(0) && Instance - 1 <= arrString.GetUpperBound(0))
                {
                    strReturn = arrString[Instance - 1].Trim();
                }
                else
                {
                    strReturn = "";
                }

            }
            else
            {
                strReturn = ValueIn;
            }

            return strReturn;
        }

        /// <summary>
        /// Tries MediaFileName with each extension in PreferredExtensions, in the listed order, and
        /// returns the first file that exists. Extensions are separated by single spaces and are
        /// appended directly, so they must carry their own dot: ".png .jpg" checks "mario.png"
        /// before "mario.jpg". Returns the full local path when CombineFolderAndMediaFileName is
        /// set, otherwise only name plus extension. An empty folder or name, a missing folder or no
        /// hit returns an empty string.
        /// </summary>
        public static string FindExactFileUsingPreferredExtensions(string FolderPath, string MediaFileName, string PreferredExtensions, bool CombineFolderAndMediaFileName)
        {
            if (!string.IsNullOrEmpty(FolderPath) && !string.IsNullOrEmpty(MediaFileName))
            {
                if (!string.IsNullOrEmpty(FolderPath))
                {
                    if (!Directory.Exists(ConvertUriToLocal(FolderPath)))
                    {
                        return string.Empty;
                    }
                }
                // Two spaces in a row yield an empty entry, which tests the bare name with no
                // extension; PreferredExtensions must not be null once folder and name are
                // non-empty.
                string[] sExtensions = PreferredExtensions.Split(" ");
                var sWildCardMediaFileName = MediaFileName;
                foreach (string sExt in sExtensions)
                {
                    // The path is joined from the unconverted FolderPath and converted as a whole
                    // afterwards, so a marker folder such as /Themes inside FolderPath is still
                    // mapped to the local root, with its slashes turned into backslashes.
                    string fullPath = FolderPath + "\\" + sWildCardMediaFileName + sExt;
                    fullPath = ConvertUriToLocal(fullPath);
                    if (File.Exists(fullPath))
                    {
                        if (CombineFolderAndMediaFileName)
                        {
                            return fullPath;
                        }
                        else
                        {
                            return (MediaFileName + sExt);
                        }


                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Walks FolderPath and all subfolders and keeps files whose extension appears in
        /// PreferredExtensions. It returns the first whose name without extension contains
        /// MediaFileName or, failing that for the same file, AltMediaFileName, ignoring case. With
        /// several partial matches the winner depends on the file system's enumeration order, not
        /// on how close each name is.
        /// </summary>
        public static string GetFirstFileUsingPreferredExtensions(string FolderPath, string MediaFileName, string AltMediaFileName, string PreferredExtensions)
        {
            if (!string.IsNullOrEmpty(FolderPath) && !string.IsNullOrEmpty(MediaFileName))
            {
                if (!string.IsNullOrEmpty(FolderPath))
                {
                    FolderPath = ConvertUriToLocal(FolderPath);
                    if (!Directory.Exists(FolderPath))
                    {
                        return string.Empty;
                    }
                }

                // The extension test is a substring search in the list. A file with no extension
                // passes, since an empty string is found at index 0, and ".jp" would pass for a
                // list holding ".jpg". The query is lazy: Count() walks the folder tree once and
                // the foreach walks it again.
                var FilteredFiles = from file in Directory.EnumerateFiles(FolderPath, "*.*", SearchOption.AllDirectories)
                                    where (PreferredExtensions.ToUpper().IndexOf(System.IO.Path.GetExtension(file).ToUpper()) != -1)
                                    select file;


                if (FilteredFiles.Count() > 0)
                {
                    foreach (var sFile in FilteredFiles)
                    {
                        string sTestFile = System.IO.Path.GetFileNameWithoutExtension(sFile);
                        if (!string.IsNullOrEmpty(MediaFileName))
                        {
                            if (sTestFile.ToUpper().IndexOf(MediaFileName.ToUpper()) != -1)
                            {
                                return sFile;
                            }
                        }
                        if (!string.IsNullOrEmpty(AltMediaFileName))
                        {
                            if (sTestFile.ToUpper().IndexOf(AltMediaFileName.ToUpper()) != -1)
                            {
                                return sFile;
                            }
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Like FindExactFileUsingPreferredExtensions, but also checks AltMediaFileName, and
        /// extension order takes priority over name order. For each extension the main name is
        /// tried and then the alternate, so with ".png .jpg" and both "main.jpg" and "alt.png" on
        /// disk the result is "alt.png". The folder is converted before joining, and Path.Combine
        /// supplies the separator.
        /// </summary>
        public static string FindExactFileUsingPreferredExtensions_AltName(string FolderPath, string MediaFileName, string AltMediaFileName, string PreferredExtensions, bool CombineFolderAndMediaFileName)
        {
            if (!string.IsNullOrEmpty(FolderPath) && !string.IsNullOrEmpty(MediaFileName))
            {
                if (!string.IsNullOrEmpty(FolderPath))
                {
                    FolderPath = ConvertUriToLocal(FolderPath);
                    if (!Directory.Exists(FolderPath))
                    {
                        return string.Empty;
                    }
                }
                var sNewPath = "";
                string[] sExtensions = PreferredExtensions.Split(" ");
                foreach (string sExt in sExtensions)
                {
                    sNewPath = Path.Combine(FolderPath, MediaFileName + sExt);
                    if (File.Exists(sNewPath))
                    {
                        if (CombineFolderAndMediaFileName)
                        {
                            return sNewPath;
                        }
                        else
                        {
                            return (MediaFileName + sExt);
                        }

                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(AltMediaFileName))
                        {
                            sNewPath = Path.Combine(FolderPath, AltMediaFileName + sExt);
                            if (File.Exists(sNewPath))
                            {
                                if (CombineFolderAndMediaFileName)
                                {
                                    return sNewPath;
                                }
                                else
                                {
                                    return (AltMediaFileName + sExt);
                                }

                            }
                        }
                    }
                }


            }

            return "";
        }

        /// <summary>
        /// Parses a brush from text. Null or empty gives a transparent SolidColorBrush, and text
        /// without ':' is parsed as one color by WPF's ColorConverter, such as "Red" or
        /// "#FF102030". Text with ':' becomes a four-stop linear gradient. A malformed color or
        /// offset throws rather than falling back to transparent.
        /// </summary>
        public static System.Windows.Media.Brush ConvertTextToBrush(string sValueIn)
        {
            System.Windows.Media.Brush returnBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("Transparent"));
            NumberStyles style;
            // Only a decimal point is allowed, and en-US fixes '.' as the separator whatever the
            // machine's culture, so "0.5" parses everywhere while "-0.5", "1e-1" or "0,5" throw.
            style = NumberStyles.AllowDecimalPoint;
            CultureInfo culture;
            // Define a Culture variable for the United States.
            culture = new CultureInfo("en-US");
            if (string.IsNullOrEmpty(sValueIn))
            {
                return returnBrush;
            }
            var sNewWord = sValueIn.Split(':');
            if (sNewWord.GetUpperBound(0) == 0)
            {

                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(sValueIn));
            }
            else
            {
                // The gradient form is a direction followed by four offset:color pairs, e.g.
                // "V:0:Black:0.4:Gray:0.6:Gray:1:Black". "H" runs left to right and "V" top to
                // bottom, while any other first part leaves the brush's default diagonal from
                // (0,0) to (1,1). Fewer than nine parts throws when a missing index is read, and
                // parts beyond nine are ignored.
                if (sNewWord.GetUpperBound(0) > 0)//Gradient Brush
                {
                    var gBrush = new LinearGradientBrush();
                    switch (sNewWord[0])
                    {
                        case "H":
                            gBrush.StartPoint = new Point(0, 0);
                            gBrush.EndPoint = new Point(1, 0);
                            break;
                        case "V":
                            gBrush.StartPoint = new Point(0, 0);
                            gBrush.EndPoint = new Point(0, 1);
                            break;
                    }
                    GradientStop background1 = new GradientStop();
                    background1.Offset = double.Parse(sNewWord[1], style, culture);
                    background1.Color = (Color)(ColorConverter.ConvertFromString(sNewWord[2]));
                    gBrush.GradientStops.Add(background1);

                    GradientStop background2 = new GradientStop();
                    background2.Offset = double.Parse(sNewWord[3], style, culture);
                    background2.Color = (Color)(ColorConverter.ConvertFromString(sNewWord[4]));
                    gBrush.GradientStops.Add(background2);

                    GradientStop background3 = new GradientStop();
                    background3.Offset = double.Parse(sNewWord[5], style, culture);
                    background3.Color = (Color)(ColorConverter.ConvertFromString(sNewWord[6]));
                    gBrush.GradientStops.Add(background3);

                    GradientStop background4 = new GradientStop();
                    background4.Offset = double.Parse(sNewWord[7], style, culture);
                    background4.Color = (Color)(ColorConverter.ConvertFromString(sNewWord[8]));
                    gBrush.GradientStops.Add(background4);
                    return gBrush;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces each of \ / : * ? " &lt; &gt; | and the single quote with an underscore. For
        /// example, "Tom's: Quest?" becomes "Tom_s_ Quest_", which can then sit inside a file name
        /// or wildcard pattern without adding separators or wildcards.
        /// </summary>
        public static string ScrubInvalidCharactersFromString(string sValueIn)
        {
            StringBuilder sb = new StringBuilder(sValueIn);

            string doubleQuote = '"'.ToString();
            string singleQuote = '\''.ToString();

            sb.Replace("\\", "_");
            sb.Replace("/", "_");
            sb.Replace(":", "_");
            sb.Replace("*", "_");
            sb.Replace("?", "_");

            sb.Replace(doubleQuote, "_");
            sb.Replace("<", "_");
            sb.Replace(">", "_");
            sb.Replace("|", "_");
            sb.Replace(singleQuote, "_");

            return sb.ToString();
        }

        /// <summary>
        /// Finds a media file for a game, returning the first hit from stricter to looser matches.
        /// It tries the exact ROM name with a preferred extension, then any file whose name
        /// contains the game ID, then a file named exactly as the scrubbed title, then word-set
        /// matches on the title under several stop-character rules. iFileInstance chooses among
        /// several hits, counting from 1. A non-empty sPath that does not exist returns an empty
        /// string at once.
        /// </summary>
        public static string LocateFileNameUsingVariants_New(string sPath, string RomFile, string Title, string pGameID, bool VersionBreak, int iFileInstance, string sPreferredFileType)
        {
            string return_FileName = "";

            if (!string.IsNullOrEmpty(sPath))
            {
                sPath = ConvertUriToLocal(sPath);
                if (!Directory.Exists(sPath))
                {
                    return "";
                }
            }

            // Check Rom filename exact match
            if (!string.IsNullOrEmpty(RomFile))
            {
                // A ROM value that parses as a number is kept as is, because
                // GetFileNameWithoutExtension would cut "1.5" to "1". Any other value loses its
                // folder and extension, so "C:\Roms\Game (USA).zip" becomes "Game (USA)".
                if (!double.TryParse(RomFile, out _))
                {

                    RomFile = Path.GetFileNameWithoutExtension(RomFile);
                }
                // The combine flag is true, so an exact hit comes back as a full path rather than
                // a bare file name.
                return_FileName = FindExactFileUsingPreferredExtensions(sPath, RomFile, sPreferredFileType, true);
                if (!string.IsNullOrEmpty(return_FileName))
                {
                    return return_FileName;
                }
            }

            if (string.IsNullOrEmpty(return_FileName) && !string.IsNullOrEmpty(sPath) && !string.IsNullOrEmpty(pGameID))
            {
                // The pattern matches the ID anywhere in the name, so "1234" finds
                // "Box-1234-front.png" in any subfolder; the extension filter is the same
                // substring test used elsewhere.
                var WildCardFileName = "*" + pGameID + "*.*";
                var FilteredFiles = from file in Directory.EnumerateFiles(sPath, WildCardFileName, SearchOption.AllDirectories)
                                    where (sPreferredFileType.ToUpper().IndexOf(System.IO.Path.GetExtension(file).ToUpper()) != -1)
                                    select file;

                if (FilteredFiles.Count() > 0)
                {
                    // Iterate to find file at the instant number
                    var instance = iFileInstance - 1;
                    // The instance is clamped rather than rejected: with three matches,
                    // iFileInstance 0 picks the first and 5 picks the third.
                    if (instance < 0) { instance = 0; }
                    if (instance > FilteredFiles.Count() - 1) { instance = FilteredFiles.Count() - 1; }

                    return_FileName = FilteredFiles.ElementAt(instance);
                    return return_FileName;

                }
            }

            // The title is scrubbed first because '*' and '?' would act as wildcards in the
            // pattern below and other characters are not valid in file names.
            var NewTitle = ScrubInvalidCharactersFromString(Title);

            if (string.IsNullOrEmpty(return_FileName) && !string.IsNullOrEmpty(sPath) && !string.IsNullOrEmpty(NewTitle))
            {
                // Title plus ".*" matches a file named exactly as the title with any extension, in
                // any subfolder, before the preferred-type filter narrows it.
                var WildCardFileName = NewTitle + ".*";
                var FilteredFiles = from file in Directory.EnumerateFiles(sPath, WildCardFileName, SearchOption.AllDirectories)
                                    where (sPreferredFileType.ToUpper().IndexOf(System.IO.Path.GetExtension(file).ToUpper()) != -1)
                                    select file;

                if (FilteredFiles.Count() > 0)
                {
                    // Iterate to find file at the instant number
                    var instance = iFileInstance - 1;
                    if (instance < 0) { instance = 0; }
                    if (instance > FilteredFiles.Count() - 1) { instance = FilteredFiles.Count() - 1; }

                    return_FileName = FilteredFiles.ElementAt(instance);
                    return return_FileName;

                }
            }

            // Title words are computed once with no stop character and reused by every pass.
            // LocateFileName sorts this array in place, and each pass sorts it the same way.
            string[] sSearchWords = Functions.GetWordsFromString(NewTitle, "", false);
            // The passes differ only in how each file name is cut before splitting into words.
            // With "-" cut at its last occurrence, "Super Game - Deluxe" yields SUPER GAME and
            // matches the title "Super Game". "." and "(" cut at the first occurrence, so "Super
            // Game (USA) (Rev 1)" matches on the "(" pass. " " drops the last word, and ""
            // compares the whole name.
            return_FileName = LocateFileName(sPath, NewTitle, iFileInstance, "-", false, sPreferredFileType, true, sSearchWords);

            if (string.IsNullOrEmpty(return_FileName))
            {
                return_FileName = LocateFileName(sPath, NewTitle, iFileInstance, ".", true, sPreferredFileType, true, sSearchWords);

                if (string.IsNullOrEmpty(return_FileName))
                {
                    return_FileName = LocateFileName(sPath, NewTitle, iFileInstance, "(", true, sPreferredFileType, true, sSearchWords);
                    if (string.IsNullOrEmpty(return_FileName))
                    {
                        return_FileName = LocateFileName(sPath, NewTitle, iFileInstance, " ", false, sPreferredFileType, true, sSearchWords);
                        if (string.IsNullOrEmpty(return_FileName))
                        {

                            // find the first file that meets search criteria at the requested instance
                            return_FileName = LocateFileName(sPath, NewTitle, iFileInstance, "", false, sPreferredFileType, true, sSearchWords);
                        }
                    }
                }
            }

            return return_FileName;
        }

        /// <summary>
        /// Returns the FileInstance-th file under sPath and its subfolders whose name yields the
        /// same words as the search, in any order; 0 or less means the first. File name words come
        /// from GetWordsFromString with the given stop rule. Search words come from pSearchWords
        /// or, when that is null, from SearchString with no stop character. If no file matches with
        /// FavorFileType, the search runs once more with no type restriction.
        /// </summary>
        public static string LocateFileName(string sPath, string SearchString, int FileInstance, string StopCharacter, bool StopAtFirstOccurenceOfStopCharacter, string FavorFileType, bool ConvertPathToLocal, string[] pSearchWords)
        {

            string return_FileName = "";
            string NewPath = sPath;


            if (ConvertPathToLocal)
            {
                NewPath = Functions.ConvertUriToLocal(sPath);
            }
            if (!Directory.Exists(ConvertUriToLocal(NewPath)))
            {
                return "";
            }

            string[] sSearchWords;
            if (pSearchWords != null)
            {
                sSearchWords = pSearchWords;
            }
            else
            {
                sSearchWords = Functions.GetWordsFromString(SearchString, "", false);
            }

            if (sSearchWords.Length > 0)
            {
                // With a non-empty FavorFileType, only files whose word count equals the search's
                // and whose extension appears in the list get through. With an empty FavorFileType
                // every file gets through, and the length test happens in the loop below.
                var FilteredFiles = from file in Directory.EnumerateFiles(NewPath, "*.*", SearchOption.AllDirectories)
                                    where ((Functions.GetWordsFromString(Path.GetFileNameWithoutExtension(file), StopCharacter, StopAtFirstOccurenceOfStopCharacter).Length == sSearchWords.Length) && !string.IsNullOrEmpty(FavorFileType) && (FavorFileType.ToUpper().IndexOf(System.IO.Path.GetExtension(file).ToUpper()) != -1)) || (string.IsNullOrEmpty(FavorFileType))
                                    select file;

                var NumOfMatches = 0;

                // Sorting both word arrays makes the comparison order-insensitive, so "Game Super"
                // matches a title "Super Game", while repeated words must appear equally often on
                // both sides. When pSearchWords is supplied, the caller's array is reordered.
                Array.Sort(sSearchWords);

                // A SearchString of "*FIRSTFILE" returns the first file the filter lets through,
                // without comparing words. With a FavorFileType, that still requires a one-word
                // file name when the words are taken from the marker, which yields the single word
                // FIRSTFILE.
                foreach (var imported_file in FilteredFiles)
                {
                    // File fully matches - return the filename
                    if (SearchString == "*FIRSTFILE")
                    {
                        // find the first one
                        return imported_file;
                    }

                    // return the instance
                    string[] Test_File_Words = Functions.GetWordsFromString(Path.GetFileNameWithoutExtension(imported_file), StopCharacter, StopAtFirstOccurenceOfStopCharacter);
                    // The comparison is element by element after sorting: any differing word or a
                    // different word count sets MatchCount to -1 and ends the check for this file.
                    Array.Sort(Test_File_Words);
                    int MatchCount = 0;
                    int x = 0;
                    foreach (string s in sSearchWords)
                    {
                        if (x > Test_File_Words.GetUpperBound(0))
                        {
                            break;
                        }
                        if (sSearchWords.Length == Test_File_Words.Length)
                        {
                            if (s == Test_File_Words[x])
                            {
                                MatchCount++;
                            }
                            else
                            {
                                MatchCount = -1;
                                break;
                            }
                            x++;
                        }
                        else
                        {
                            MatchCount = -1;
                            break;
                        }
                    }
                    // A full match needs MatchCount equal to the file's word count; search words
                    // GAME and SUPER against a file giving GAME and SUPER count 2 of 2.
                    if (MatchCount == Test_File_Words.Length)
                    {
                        NumOfMatches++;
                        // Matches are counted in enumeration order. Unlike the wildcard passes in
                        // LocateFileNameUsingVariants_New there is no clamping, so asking for the
                        // third match when only two exist finds nothing on this pass.
                        if (FileInstance > 0)
                        {
                            if (FileInstance != NumOfMatches)
                            {
                                continue;
                            }
                            return imported_file;
                        }
                        else
                        {
                            return imported_file;
                        }

                    }
                }

            }

            if (!string.IsNullOrEmpty(FavorFileType))
            {
                // The retry passes an empty FavorFileType, so it cannot recurse further, and it
                // carries the already-sorted words.
                return_FileName = Functions.LocateFileName(NewPath, SearchString, FileInstance, StopCharacter, StopAtFirstOccurenceOfStopCharacter, "", ConvertPathToLocal, sSearchWords);
            }

            return return_FileName;
        }

        /// <summary>
        /// Splits text into upper-case words for matching. It trims and upper-cases, optionally
        /// cuts at a stop character, turns common punctuation into spaces, folds É and À to E and
        /// A, and drops empty pieces. "X-Men, Vol.2" yields "X-MEN,", "VOL" and "2". sStringIn must
        /// not be null, since Trim is called on it.
        /// </summary>
        public static string[] GetWordsFromString(string sStringIn, string StopCharacter, bool StopAtFirstStopCharacter)
        {
            string[] sReturnWords = new string[0];

            string sString = sStringIn.Trim();

            sString = sString.ToUpper();

            // Apply some word rules

            // Drop all characters following a stop character -if any are present

            string doubleQuote = '"'.ToString();

            if (!string.IsNullOrEmpty(sString) && !string.IsNullOrEmpty(StopCharacter))
            {
                int current = 0;
                int previous = 0;
                bool bKeepSearching = true;
                // The loop records the last occurrence of StopCharacter, or the first when
                // StopAtFirstStopCharacter is set; an occurrence at index 0 is stepped over and
                // never becomes the cut point. For "(USA) Game (Rev 1)" with "(" and
                // stop-at-first, index 0 is skipped and the cut lands at 11, keeping "(USA) GAME
                // ", which later gives USA and GAME.
                do
                {
                    current = sString.IndexOf(StopCharacter, current);
                    if (current > 0)
                    {
                        previous = current;
                        current = (previous + 1);
                    }
                    else if (current == 0)
                    {
                        current++;
                    }

                    if (current == -1 || (StopAtFirstStopCharacter && previous > 0))
                    {
                        bKeepSearching = false;
                    }
                }
                while (bKeepSearching);
                // previous stays 0 when no usable stop character is found, so the string is left
                // whole.
                if (previous > 0)
                {
                    sString = sString.Left(previous);
                }
            }

            // '-' and ',' are not in this list, so they remain part of the words they touch.
            sString = sString.Replace("_", " ");
            sString = sString.Replace(".", " ");
            sString = sString.Replace("&", " ");
            sString = sString.Replace("\\", " ");
            sString = sString.Replace("/", " ");
            sString = sString.Replace("!", " ");
            sString = sString.Replace("#", " ");
            sString = sString.Replace("$", " ");
            sString = sString.Replace("%", " ");
            sString = sString.Replace("^", " ");
            sString = sString.Replace("*", " ");
            sString = sString.Replace("(", " ");
            sString = sString.Replace(")", " ");
            sString = sString.Replace("@", " ");
            sString = sString.Replace(":", " ");
            sString = sString.Replace("?", " ");
            sString = sString.Replace("É", "E");
            sString = sString.Replace("À", "A");
            sString = sString.Replace("'", " ");

            sString = sString.Replace(doubleQuote, " ");

            // Splitting on single spaces leaves empty entries for runs of spaces; they are skipped
            // below, so "A  B" gives two words.
            var sNewWords = sString.Split(' ');

            if (sNewWords.Length > 0)
            {
                foreach (string sNewWord in sNewWords)
                {
                    if (!string.IsNullOrEmpty(sNewWord))
                    {
                        var iSize = sReturnWords.Length + 1;
                        Array.Resize(ref sReturnWords, iSize);
                        sReturnWords[iSize - 1] = sNewWord;
                    }
                }

            }

            return sReturnWords;
        }

        public static string ConvertUriToLocal(string uripath)
        {
            string NewPath = uripath;
            string OurFolderPath = ReturnLBPath(NewPath);
            string upperUriPath = uripath.ToUpper();
            int iPos = -1;

            foreach (string sPathValue in new string[] { "/THEMES", @"\THEMES", "/STARTUPTHEMES", @"\STARTUPTHEMES", "/PAUSETHEMES", @"\PAUSETHEMES", "/IMAGES", @"\IMAGES", @"\VIDEOS", "/VIDEOS", "/DATA", @"\DATA" })
            {
                iPos = upperUriPath.IndexOf(sPathValue, 0);
                if (iPos != -1)
                {
                    break;
                }
            }

            // A marker at index 0, or no marker at all, returns the path unchanged with its
            // original slashes.
            if (iPos > 0)
            {
                var iRightSize = upperUriPath.Length - iPos;
                string sRightOfPath = StringExtensions.Right(uripath, iRightSize);
                NewPath = OurFolderPath + sRightOfPath;
                NewPath = NewPath.Replace("/", @"\");
            }

            return NewPath;
        }

        /// <summary>
        /// Picks the local root. When the path holds either tag from the list, ignoring case, the
        /// root comes from the folder of the executing assembly; otherwise it comes from the path
        /// itself. In both cases the text is cut before its first marker folder, so an assembly in
        /// "D:\App\Plugins\Lib" yields "D:\App".
        /// </summary>
        public static string ReturnLBPath(string pPath)
        {
            string NewPath = pPath;

            int iPos = -1;
            foreach (string sPathValue in new string[] { "PACK://SITEOFORIGIN", "LAUNCHBOX_ROOT_FOLDER" })
            {
                iPos = pPath.ToUpper().IndexOf(sPathValue, 0);
                if (iPos != -1)
                {
                    break;
                }
            }

            if (iPos != -1)
            {//path is embedded in my resources
                NewPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                NewPath = ExtractPathLeftOfTag(NewPath);
            }
            else
            {
                NewPath = ExtractPathLeftOfTag(pPath);
            }

            return NewPath;
        }

        /// <summary>
        /// Returns the part of pPath before the first marker folder from the list that appears past
        /// index 0, checked in list order and ignoring case. Plugins is a marker here but not in
        /// ConvertUriToLocal, and a path with no marker comes back whole.
        /// </summary>
        public static string ExtractPathLeftOfTag(string pPath)
        {
            string NewPath = pPath;

            string[] sSearchValues = new string[] { "\\THEMES", "/THEMES", @"\STARTUPTHEMES", "/STARTUPTHEMES", @"\PAUSETHEMES", "/PAUSETHEMES", @"\IMAGES", "/IMAGES", @"\VIDEOS", "/VIDEOS", @"\DATA", "/DATA", @"\PLUGINS", "/PLUGINS" };
            int iPos = -1;

            foreach (string sSearchValue in sSearchValues)
            {
                iPos = pPath.ToUpper().IndexOf(sSearchValue, 0);
                if (iPos > 0)
                {
                    break;
                }
            }
            if (iPos > 0)
            {
                NewPath = pPath.Left(iPos);
            }

            return NewPath;
        }

        /// <summary>
        /// Builds a forward-slash path for one of three selectors. "Platform Or Playlist" prefers
        /// the playlist name and falls back to the platform, and "Platform" uses the platform.
        /// "Game" nests under Games and the platform, e.g. "T/Games/Arcade/Pac.png" for filepath
        /// "T". Any other selector is taken as a literal file name with no extension appended, and
        /// an empty choice returns an empty string.
        /// </summary>
        public static string ReturnFileName(string filepath, string platformorplaylist, string selectedplatform, string selectedgame, string selectedfilename, string fileextension)

        {
            string returnfilevalue = "";

            switch (selectedfilename)
            {
                case "Platform Or Playlist":
                    if (platformorplaylist != "")


                    {
                        returnfilevalue = filepath + "/" + platformorplaylist + fileextension;
                    }
                    else if (selectedplatform != "")
                    {
                        returnfilevalue = filepath + "/" + selectedplatform + fileextension;
                    }
                    else
                    {

                        returnfilevalue = "";
                    }
                    break;
                case "Platform":
                    if (selectedplatform != "")


                    {
                        returnfilevalue = filepath + "/" + selectedplatform + fileextension;
                    }
                    else
                    {

                        returnfilevalue = "";
                    }
                    break;
                case "Game":
                    if (selectedgame != "")


                    {
                        returnfilevalue = filepath + "/Games/" + selectedplatform + "/" + selectedgame + fileextension;
                    }
                    else
                    {

                        returnfilevalue = "";
                    }
                    break;
                default:
                    if (selectedfilename != "")


                    {
                        returnfilevalue = filepath + "/" + selectedfilename;
                    }
                    else
                    {

                        returnfilevalue = "";
                    }
                    break;
            }

            return returnfilevalue;
        }

        /// <summary>
        /// Encodes power state as text: "0" on battery, "1" plugged in and not charging, "2"
        /// plugged in and charging. It returns "" when there is no battery, the battery state is
        /// unknown, or the power line state is unknown.
        /// </summary>
        public static string GetBatteryStatus()
        {
            string returnvalue = "";
            //Check power status
            PowerStatus power = SystemInformation.PowerStatus;
            if ((power.BatteryChargeStatus != BatteryChargeStatus.NoSystemBattery) && (power.BatteryChargeStatus != BatteryChargeStatus.Unknown))
            {
                if (power.PowerLineStatus == System.Windows.Forms.PowerLineStatus.Offline)
                {//On battery

                    returnvalue = "0";

                }
                if (power.PowerLineStatus == System.Windows.Forms.PowerLineStatus.Online)
                {//On power supply
                    if (power.BatteryChargeStatus == BatteryChargeStatus.Charging)
                    {//Battery charging
                        returnvalue = "2";
                    }
                    else
                    {
                        returnvalue = "1";//Battery found - not charging
                    }
                }
            }
            return returnvalue;
        }
        /// <summary>
        /// BatteryLifePercent is a fraction, so 0.874 becomes 87 after truncation; 0 is returned
        /// whenever GetBatteryStatus reports no usable state.
        /// </summary>
        public static int GetBatteryPercentage()
        {
            int returnvalue = 0;
            if (GetBatteryStatus() != "")
            {
                //Check power status
                PowerStatus power = SystemInformation.PowerStatus;
                returnvalue = (int)(power.BatteryLifePercent * 100);
            }
            return returnvalue;
        }

        /// <summary>
        /// Applies a named format, matched ignoring case; an unknown format or an empty value
        /// returns the value unchanged. "0" keeps the first character. "0.0" forces one decimal
        /// place by truncation: "7" becomes "7.0", "3,5" becomes "3.5" and "4.75" becomes "4.7".
        /// </summary>
        public static string FormatTextValue(string strValue, string TextFormat)
        {
            string returnvalue = strValue;
            if (!string.IsNullOrEmpty(returnvalue))
            {
                switch (TextFormat.ToUpper())
                {
                    case "ALL LOWERCASE":
                        returnvalue = returnvalue.ToLower();
                        break;
                    case "ALL UPPERCASE":
                        returnvalue = returnvalue.ToUpper();
                        break;
                    case "UPPERCASE 1ST LETTER":
                        returnvalue = Upper1stLetterOfWord(returnvalue, true);
                        break;
                    case "UPPERCASE 1ST LETTER PER WORD":
                        returnvalue = Upper1stLetterOfWord(returnvalue, false);
                        break;
                    case "0":
                        returnvalue = returnvalue.Left(1);
                        break;
                    case "0.0":
                        switch (returnvalue.Length)
                        {
                            case 0:
                                returnvalue = "0.0";
                                break;
                            case 1:
                                returnvalue = returnvalue + ".0";
                                break;
                            default:
                                returnvalue = returnvalue.Replace(",", ".");
                                break;
                        }
                        returnvalue = returnvalue.Left(3);
                        break;
                    default:
                        break;
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Lower-cases the whole string, then upper-cases each a–z letter that starts the string or
        /// follows a space; with FirstWordOnly it stops after the first such change. Only spaces
        /// separate words, and a word starting with a digit or accented letter is left as is. "1st
        /// PLACE-winner" becomes "1st Place-winner" in either mode.
        /// </summary>
        public static string Upper1stLetterOfWord(string strValue, bool FirstWordOnly)
        {
            string sWorkString = strValue;
            bool bLastWasSpace = true;
            sWorkString = sWorkString.ToLower();
            for (int i = 0; i < sWorkString.Length; i++)
            {
                string sChar = sWorkString.Substring(i, 1);
                if (sChar != " ")
                {
                    if (bLastWasSpace)
                    {
                        if ("abcdefghijklmnopqrstuvwxyz".IndexOf(sChar) != -1)
                        {
                            // Remove and Insert at the same index keep the string's length, so the
                            // loop index and bound stay valid.
                            sWorkString = sWorkString.Remove(i, 1);
                            sWorkString = sWorkString.Insert(i, sChar.ToUpper());
                            if (FirstWordOnly)
                            {
                                break;
                            }
                        }
                    }
                    bLastWasSpace = false;
                }
                else
                {
                    bLastWasSpace = true;
                }

            }
            return sWorkString;
        }

        /// <summary>
        /// Climbs the logical Parent chain to the nearest ancestor whose full type name contains
        /// ".USERCONTROL". The test is on the name: System.Windows.Controls.UserControl matches,
        /// but a class derived from it matches only if its own full name contains ".UserControl".
        /// The starting element must have a parent, since GetType is called on it at once, and each
        /// parent in the chain must be a FrameworkElement or the cast throws.
        /// </summary>
        public static FrameworkElement GetTopMostElement(FrameworkElement startingwithfwe)
        {

            FrameworkElement parent = (FrameworkElement)startingwithfwe.Parent;
            if (parent.GetType().ToString().ToUpper().IndexOf(".USERCONTROL", 0) != -1) { return parent; }
            bool bFoundUserControl = false;
            do
            {
                // The climb stops at the first ancestor whose type name contains ".USERCONTROL",
                // the parent included, so the starting element itself is never returned. If no
                // such ancestor exists, the result is null.
                if (parent.Parent != null)
                {
                    parent = (FrameworkElement)parent.Parent;
                    if (parent.GetType().ToString().ToUpper().IndexOf(".USERCONTROL", 0) != -1)
                    {
                        bFoundUserControl = true;
                        break;
                    }
                }
            }
            while (parent.Parent != null);

            if (bFoundUserControl)
            {
                return parent;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Encodes source with the caller's encoder into memory and decodes the bytes into a new
        /// BitmapImage, so the encoder type sets the round-trip format, e.g. PNG keeps transparency
        /// and JPEG drops it. OnLoad reads the whole stream during EndInit, so both streams can be
        /// disposed afterwards. Freeze makes the image read-only and usable from other threads. The
        /// caller's encoder keeps the frame added here.
        /// </summary>
        public static BitmapImage GetImage(BitmapSource source, BitmapEncoder encoder)
        {
            var bi = new System.Windows.Media.Imaging.BitmapImage();

            using (var ms = new System.IO.MemoryStream())
            {
                encoder.Frames.Add(BitmapFrame.Create(source));
                encoder.Save(ms);
                ms.Position = 0;

                using (var ms2 = new System.IO.MemoryStream(ms.ToArray()))
                {
                    bi.BeginInit();
                    bi.StreamSource = ms2;
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.EndInit();
                    bi.Freeze();
                }
            }

            return bi;
        }

        /// <summary>
        /// Loads an image file, optionally converts it to a grayscale pixel format and optionally
        /// lays a tint brush over it. The level sets bits per pixel: "Very Low" is 1-bit black and
        /// white, "Low" 2-bit, "Medium" 8-bit, "High" 16-bit and "Very High" 32-bit float gray. Any
        /// other level keeps the original format. Any failure while loading or converting returns
        /// null.
        /// </summary>
        public static System.Windows.Media.ImageSource ConvertImageToGrayScaleWithTint(string pSourceFile, string pGrayScale, string pApplyColor, System.Windows.Media.Brush pColorTint)
        {
            System.Windows.Media.PixelFormat MediaPixelFormat = System.Windows.Media.PixelFormats.Default;
            switch (pGrayScale)
            {
                case "Very Low":
                    MediaPixelFormat = System.Windows.Media.PixelFormats.BlackWhite;
                    break;
                case "Low":
                    MediaPixelFormat = System.Windows.Media.PixelFormats.Gray2;
                    break;
                case "Medium":
                    MediaPixelFormat = System.Windows.Media.PixelFormats.Gray8;
                    break;
                case "High":
                    MediaPixelFormat = System.Windows.Media.PixelFormats.Gray16;
                    break;
                case "Very High":
                    MediaPixelFormat = System.Windows.Media.PixelFormats.Gray32Float;
                    break;
                default:
                    break;
            }

            System.Windows.Media.ImageSource returnSource;
            try
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // OnLoad reads the file fully during EndInit, so the file is not held open.
                // IgnoreImageCache makes a changed file on disk load fresh rather than from WPF's
                // cache. pSourceFile must be absolute; a relative path fails the Uri constructor
                // and ends in the outer catch.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                bitmapImage.UriSource = new 
                    System.Uri(pSourceFile, UriKind.Absolute);
                bitmapImage.EndInit();

                if (MediaPixelFormat != System.Windows.Media.PixelFormats.Default)
                {
                    FormatConvertedBitmap convertedBitmap = new FormatConvertedBitmap();
                    try
                    {
                        convertedBitmap.BeginInit();
                        convertedBitmap.Source = bitmapImage;
                        convertedBitmap.DestinationFormat = MediaPixelFormat;
                        convertedBitmap.EndInit();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("{0} Exception caught.", e);
                        return null;
                    }
                    returnSource = convertedBitmap;
                    convertedBitmap = null;
                }
                else
                {
                    returnSource = bitmapImage;
                    bitmapImage = null;
                }
            }
            catch
            {
                return null;
            }

            // The tint needs pApplyColor equal to "true" in any case and a non-null brush. The
            // tint rectangle covers the whole image and is drawn on top, so an opaque brush hides
            // the image, while one such as "#80FF0000" lets it show through. Both layers use the
            // image's Width and Height in device-independent units.
            if ((!string.IsNullOrEmpty(pSourceFile)) && (pApplyColor.ToUpper() == "TRUE") && (pColorTint != null))
            {
                // Setup our ImageDrawing
                var imageDrawing = new ImageDrawing(returnSource, new Rect(0, 0, returnSource.Width, returnSource.Height));

                // Create a drawing of a clear rectangle with the width and height we want
                var tintDrawing = new GeometryDrawing(pColorTint, new Pen(System.Windows.Media.Brushes.Transparent, 0),
                    new RectangleGeometry(new Rect(0, 0, returnSource.Width, returnSource.Height)));

                // Create an image drawing layers
                var drawingGroup = new DrawingGroup();
                drawingGroup.Children.Add(imageDrawing);
                drawingGroup.Children.Add(tintDrawing);

                // Setup our ImageSource with both layers
                returnSource = new DrawingImage(drawingGroup);

            }

            return returnSource;


        }

        /// <summary>
        /// Picks a random file from pPath itself, not its subfolders, among those whose extension
        /// appears in pPreferredExtensions. Next(0, count) excludes the upper bound, so with 4
        /// files the index is 0 to 3. An empty or missing path, or no match, returns an empty
        /// string.
        /// </summary>
        public static string GetRandomFile(string pPath, string pPreferredExtensions)
        {
            string returnFile = "";
            if (!string.IsNullOrEmpty(pPath))
            {
                pPath = ConvertUriToLocal(pPath);
                if (Directory.Exists(pPath))
                {
                    var FilteredFiles = from file in Directory.EnumerateFiles(pPath, "*.*", SearchOption.TopDirectoryOnly)
                                        where (pPreferredExtensions.ToUpper().IndexOf(System.IO.Path.GetExtension(file).ToUpper()) != -1)
                                        select file;

                    if (FilteredFiles.Count() > 0)
                    {
                        // Pick a file at a random position
                        var instance = new Random().Next(0, FilteredFiles.Count());
                        returnFile = FilteredFiles.ElementAt(instance);
                    }
                }
            }
            return returnFile;
        }
    }
}
