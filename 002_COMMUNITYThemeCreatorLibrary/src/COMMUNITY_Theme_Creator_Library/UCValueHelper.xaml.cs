/*
 * Computes either a display string or an image file for a template from its bound inputs, choosing
 * the work by Action. RunProcess compares the current inputs with the bw snapshot fields; only
 * when one differs does it copy them, call PerformAction and publish Value, Source, SourcePath and
 * HasImage. PerformAction reads only the snapshots. The text actions format ValueToConvert or one
 * delimited element of it, and the media actions check one file or search a folder, falling back
 * to FallbackValue. RunProcess runs on Loaded and when a binding updates a TextBlock's Text or
 * Foreground. The dependency properties have no change callbacks, so setting them alone recomputes
 * nothing.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media;

namespace COMMUNITY_Theme_Creator_Library
{
    public partial class UCValueHelper : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        //Data Source
        public static readonly DependencyProperty PathProperty =
         DependencyProperty.Register("Path", typeof(string), typeof(UCValueHelper));
        /// <summary>
        /// MediaPath reads this value as the file to check, after converting it from a URI to a
        /// local path.
        /// </summary>
        public string Path
        {
            get
            {
                return (string)GetValue(PathProperty);
            }
            set
            {
                SetValue(PathProperty, value);
            }
        }
        //Color Tint
        public static readonly DependencyProperty ColorTintProperty =
        DependencyProperty.Register("ColorTint", typeof(Brush), typeof(UCValueHelper));
        /// <summary>
        /// The tint passed to the grayscale conversion. RunProcess compares it by reference with
        /// its snapshot.
        /// </summary>
        public Brush ColorTint
        {
            get
            {
                return (Brush)GetValue(ColorTintProperty);
            }
            set
            {
                SetValue(ColorTintProperty, value);
            }
        }

        //Value To Convert
        public static readonly DependencyProperty ValueToConvertProperty =
         DependencyProperty.Register("ValueToConvert", typeof(string), typeof(UCValueHelper));
        public string ValueToConvert
        {
            get
            {
                return (string)GetValue(ValueToConvertProperty);
            }
            set
            {
                SetValue(ValueToConvertProperty, value);
            }
        }

        //PlatformOrPlaylist
        public static readonly DependencyProperty PlatformOrPlaylistProperty =
         DependencyProperty.Register("PlatformOrPlaylist", typeof(string), typeof(UCValueHelper));
        public string PlatformOrPlaylist
        {
            get
            {
                return (string)GetValue(PlatformOrPlaylistProperty);
            }
            set
            {
                SetValue(PlatformOrPlaylistProperty, value);
            }
        }

        //Filter
        public static readonly DependencyProperty FilterProperty =
         DependencyProperty.Register("Filter", typeof(string), typeof(UCValueHelper));
        public string Filter
        {
            get
            {
                return (string)GetValue(FilterProperty);
            }
            set
            {
                SetValue(FilterProperty, value);
            }
        }

        //GameID
        public static readonly DependencyProperty GameIDProperty =
         DependencyProperty.Register("GameID", typeof(string), typeof(UCValueHelper));
        /// <summary>
        /// Stored and compared like every other input. PerformAction's actions do not read it.
        /// </summary>
        public string GameID
        {
            get
            {
                return (string)GetValue(GameIDProperty);
            }
            set
            {
                SetValue(GameIDProperty, value);
            }
        }

        //GameTitle
        public static readonly DependencyProperty GameTitleProperty =
         DependencyProperty.Register("GameTitle", typeof(string), typeof(UCValueHelper));
        public string GameTitle
        {
            get
            {
                return (string)GetValue(GameTitleProperty);
            }
            set
            {
                SetValue(GameTitleProperty, value);
            }
        }

        //FallbackValue
        public static readonly DependencyProperty FallbackValueProperty =
         DependencyProperty.Register("FallbackValue", typeof(string), typeof(UCValueHelper));
        /// <summary>
        /// Used when an action finds no usable value. The text actions show it as text, and the
        /// media actions treat it as a file or folder path.
        /// </summary>
        public string FallbackValue
        {
            get
            {
                return (string)GetValue(FallbackValueProperty);
            }
            set
            {
                SetValue(FallbackValueProperty, value);
            }
        }

        private Action_Enum _Action;
        /// <summary>
        /// Selects the branch in PerformAction. The default is FormatText, the enum's first member.
        /// </summary>
        public Action_Enum Action
        {
            get
            {
                return _Action;
            }

            set
            {
                if (_Action != value)
                {
                    _Action = value;
                    NotifyPropertyChanged("Action");
                }
            }
        }

        private string _PreferredMediaExtensions = string.Empty;
        /// <summary>
        /// Must be non-empty before either media action looks at Path or FolderPath; MediaSearch
        /// also passes it to the file lookup.
        /// </summary>
        public string PreferredMediaExtensions
        {
            get
            {
                return _PreferredMediaExtensions;
            }

            set
            {
                if (_PreferredMediaExtensions != value)
                {
                    _PreferredMediaExtensions = value;
                    NotifyPropertyChanged("PreferredMediaExtensions");
                }
            }
        }

        //LaunchBoxPath
        private string _LaunchBoxPath = string.Empty;
        public string LaunchBoxPath
        {
            get
            {
                return _LaunchBoxPath;
            }

            set
            {
                if (_LaunchBoxPath != value)
                {
                    _LaunchBoxPath = value;
                    NotifyPropertyChanged("LaunchBoxPath");
                }
            }
        }

        //ThemePath
        private string _ThemePath = string.Empty;
        public string ThemePath
        {
            get
            {
                return _ThemePath;
            }

            set
            {
                if (_ThemePath != value)
                {
                    _ThemePath = value;
                    NotifyPropertyChanged("ThemePath");
                }
            }
        }

        //FolderPath
        private string _FolderPath = string.Empty;
        public string FolderPath
        {
            get
            {
                return _FolderPath;
            }

            set
            {
                if (_FolderPath != value)
                {
                    _FolderPath = value;
                    NotifyPropertyChanged("FolderPath");
                }
            }
        }

        private int _Instance;
        /// <summary>
        /// The element position passed to GetDelimittedValue by ReturnElementX and MediaSearch. It
        /// defaults to 0.
        /// </summary>
        public int Instance
        {
            get
            {
                return _Instance;
            }

            set
            {
                if (_Instance != value)
                {
                    _Instance = value;
                    NotifyPropertyChanged("Instance");
                }
            }
        }

        private string _Format = string.Empty;
        public string Format
        {
            get
            {
                return _Format;
            }

            set
            {
                if (_Format != value)
                {
                    _Format = value;
                    NotifyPropertyChanged("Format");
                }
            }
        }

        private string _GrayScale = string.Empty;
        /// <summary>
        /// Any non-empty value other than "None" makes the media actions build Source through
        /// ConvertImageToGrayScaleWithTint; otherwise Source stays null and only SourcePath names
        /// the file.
        /// </summary>
        public string GrayScale
        {
            get
            {
                return _GrayScale;
            }

            set
            {
                if (_GrayScale != value)
                {
                    _GrayScale = value;
                    NotifyPropertyChanged("GrayScale");
                }
            }
        }

        private string _ApplyColor = string.Empty;
        public string ApplyColor
        {
            get
            {
                return _ApplyColor;
            }

            set
            {
                if (_ApplyColor != value)
                {
                    _ApplyColor = value;
                    NotifyPropertyChanged("ApplyColor");
                }
            }
        }

        private string _Value = string.Empty;
        /// <summary>
        /// One of the four outputs. Only RunProcess assigns it, after PerformAction.
        /// </summary>
        public string Value
        {
            get
            {
                return _Value;
            }

            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }

        private string _SourcePath = string.Empty;
        public string SourcePath
        {
            get
            {
                return _SourcePath;
            }

            set
            {
                if (_SourcePath != value)
                {
                    _SourcePath = value;
                    NotifyPropertyChanged("SourcePath");
                }
            }
        }

        ImageSource _Source;
        /// <summary>
        /// Reads return bwSource, the result of the last PerformAction. RunProcess assigns that
        /// same value through the setter so that PropertyChanged is raised.
        /// </summary>
        public ImageSource Source
        {
            get
            {
                return bwSource;
            }

            set
            {
                if (_Source != value)
                {
                    _Source = value;
                    NotifyPropertyChanged("Source");
                }
            }
        }

        private bool _HasImage = false;
        /// <summary>
        /// True when a media action picked a file, including an unchecked fallback path. It is
        /// false for every text action.
        /// </summary>
        public bool HasImage
        {
            get
            {
                return _HasImage;
            }
            set
            {
                if (_HasImage != value)
                {
                    _HasImage = value;
                    NotifyPropertyChanged("HasImage");
                }
            }
        }

        public enum Action_Enum
        {
            /// <summary>
            /// Formats ValueToConvert as a whole with Format.
            /// </summary>
            FormatText,
            /// <summary>
            /// Takes the element at Instance from ValueToConvert, then formats it with Format.
            /// </summary>
            ReturnElementX,
            /// <summary>
            /// Formats ValueToConvert through FormatDateTime with Format.
            /// </summary>
            DateTime,
            /// <summary>
            /// Checks the single file named by Path.
            /// </summary>
            MediaPath,
            /// <summary>
            /// Searches FolderPath for a file whose name is built from ValueToConvert.
            /// </summary>
            MediaSearch
        }

        public UCValueHelper()
        {
            InitializeComponent();
        }

        private void ValueHelper_Loaded(object sender, RoutedEventArgs e)
        {
            // The first call always recomputes. The string snapshots start null while the plain
            // string properties start empty, so the comparison in RunProcess already differs.
            RunProcess();
        }

        private void ValueHelper_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        private void DepProperty_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Only updates to Text or Foreground trigger a rerun. Target updates for other
            // properties are ignored here.
            if (e.Property == TextBlock.TextProperty ||
                e.Property == TextBlock.ForegroundProperty)
            {
                RunProcess();
            }
        }

        /// <summary>
        /// These fields hold the inputs as of the last PerformAction, and bwValue through
        /// bwHasImage hold its outputs. PerformAction reads and writes only these fields, never the
        /// live properties.
        /// </summary>
        private string bwPath;
        private Brush bwColorTint;
        private string bwValueToConvert;
        private string bwPlatformOrPlaylist;
        private string bwFilter;
        private string bwGameID;
        private string bwGameTitle;
        private string bwFallbackValue;
        private Action_Enum bwAction;
        private string bwPreferredMediaExtensions;
        private string bwLaunchBoxPath;
        private string bwThemePath;
        private string bwFolderPath;
        private int bwInstance;
        private string bwFormat;
        private string bwGrayScale;
        private string bwApplyColor;
        private string bwValue;
        private ImageSource bwSource;
        private string bwSourcePath;
        private bool bwHasImage;
        private void RunProcess()
        {
            // Brushes are compared by reference, so a new Brush instance of the same colour still
            // counts as a change. The four outputs are not part of this comparison.
            if (bwPath != Path ||
                bwColorTint != ColorTint ||
                bwValueToConvert != ValueToConvert ||
                bwPlatformOrPlaylist != PlatformOrPlaylist ||
                bwFilter != Filter ||
                bwGameID != GameID ||
                bwGameTitle != GameTitle ||
                bwFallbackValue != FallbackValue ||
                bwAction != Action ||
                bwPreferredMediaExtensions != PreferredMediaExtensions ||
                bwLaunchBoxPath != LaunchBoxPath ||
                bwThemePath != ThemePath ||
                bwFolderPath != FolderPath ||
                bwInstance != Instance ||
                bwFormat != Format ||
                bwGrayScale != GrayScale ||
                bwApplyColor != ApplyColor)
            {
                bwPath = Path;
                bwColorTint = ColorTint;
                bwValueToConvert = ValueToConvert;
                bwPlatformOrPlaylist = PlatformOrPlaylist;
                bwFilter = Filter;
                bwGameID = GameID;
                bwGameTitle = GameTitle;
                bwFallbackValue = FallbackValue;
                bwAction = Action;
                bwPreferredMediaExtensions = PreferredMediaExtensions;
                bwLaunchBoxPath = LaunchBoxPath;
                bwThemePath = ThemePath;
                bwFolderPath = FolderPath;
                bwInstance = Instance;
                bwFormat = Format;
                bwGrayScale = GrayScale;
                bwApplyColor = ApplyColor;

                // Must follow the snapshot copy, because PerformAction reads only the bw fields.
                PerformAction();

                // Each output setter notifies only when its value changed, so an identical result
                // raises no PropertyChanged.
                Value = bwValue;
                Source = bwSource;
                SourcePath = bwSourcePath;
                HasImage = bwHasImage;
            }
        }

        public struct PathAndFileInstance_Struct
        {
            public string Path;
            public int FileInstance;
        }

        private void PerformAction()
        {
            // All outputs are reset first. Any path that sets nothing, including the default case,
            // therefore leaves empty text, no image and HasImage false.
            bwValue = string.Empty;
            bwSource = null;
            bwSourcePath = string.Empty;
            bwHasImage = false;

            string valData = string.Empty;

            switch (bwAction)
            {
                case Action_Enum.ReturnElementX:
                    // Example: an empty ValueToConvert skips the lookup, so valData stays empty
                    // and Value becomes FallbackValue. The same happens when the lookup returns
                    // empty for the given Instance.
                    if (!string.IsNullOrEmpty(bwValueToConvert))
                    {
                        valData = Functions.GetDelimittedValue(bwValueToConvert, bwInstance);
                    }
                    if (!string.IsNullOrEmpty(valData))
                    {
                        bwValue = Functions.FormatTextValue(valData, bwFormat);
                    }
                    else
                    {
                        bwValue = bwFallbackValue;
                    }
                    break;
                case Action_Enum.FormatText:
                    valData = bwValueToConvert;
                    if (!string.IsNullOrEmpty(valData))
                    {
                        bwValue = Functions.FormatTextValue(valData, bwFormat);
                    }
                    else
                    {
                        bwValue = bwFallbackValue;
                    }
                    break;
                case Action_Enum.DateTime:
                    valData = bwValueToConvert;
                    if (!string.IsNullOrEmpty(valData))
                    {
                        // As with the other text actions, the formatter runs only on a non-empty
                        // value.
                        bwValue = TextCompanionConversions.FormatDateTime(valData, bwFormat);
                    }
                    else
                    {
                        bwValue = bwFallbackValue;
                    }
                    break;
                case Action_Enum.MediaPath:
                    bool useFallback = false;
                    // Both Path and PreferredMediaExtensions must be non-empty; otherwise the
                    // fallback is used.
                    if (!string.IsNullOrEmpty(bwPath) && !string.IsNullOrEmpty(bwPreferredMediaExtensions))
                    {
                        string im = Functions.ConvertUriToLocal(bwPath);
                        // Path is used only when the converted local file exists. A missing file
                        // switches to the fallback.
                        if (File.Exists(im))
                        {
                            if (!string.IsNullOrEmpty(bwGrayScale) && bwGrayScale != "None")
                            {
                                bwSource = Functions.ConvertImageToGrayScaleWithTint(im, bwGrayScale, bwApplyColor, bwColorTint);
                            }
                            else
                            {
                                bwSource = null;
                            }
                            bwHasImage = true;
                            bwSourcePath = im;
                            // Leaves the switch at once, so the fallback block below runs only
                            // after a failed check.
                            break;
                        }
                        else
                        {
                            useFallback = true;
                        }
                    }
                    else
                    {
                        useFallback = true;
                    }

                    // The fallback is accepted when its raw string ends in a file name, and it is
                    // not checked for existence. Example: "C:\Art\none.png" sets SourcePath to its
                    // converted form and HasImage to true. "C:\Art\" has no file name, so nothing
                    // is set and HasImage stays false from the reset.
                    if (useFallback && !string.IsNullOrEmpty(bwFallbackValue))
                    {
                        string im2 = Functions.ConvertUriToLocal(bwFallbackValue);
                        if (!String.IsNullOrEmpty(System.IO.Path.GetFileName(bwFallbackValue)))
                        {
                            if (!string.IsNullOrEmpty(bwGrayScale) && bwGrayScale != "None")
                            {
                                bwSource = Functions.ConvertImageToGrayScaleWithTint(im2, bwGrayScale, bwApplyColor, bwColorTint);
                            }
                            else
                            {
                                bwSource = null;
                            }
                            bwHasImage = true;
                            bwSourcePath = im2;
                        }
                    }
                    else
                    {
                        // Reached when FallbackValue is empty. It repeats the reset values.
                        bwHasImage = false;
                        bwSource = null;
                        bwSourcePath = string.Empty;
                    }

                    break;
                case Action_Enum.MediaSearch:
                    useFallback = false;
                    string valfileName = "";
                    // All three inputs must be non-empty. Otherwise valfileName stays empty and
                    // the fallback is used.
                    if (!string.IsNullOrEmpty(bwFolderPath) &&
                        !string.IsNullOrEmpty(bwValueToConvert) &&
                        !string.IsNullOrEmpty(bwPreferredMediaExtensions))
                    {
                        // The file name is built in three steps: take one delimited element by
                        // Instance, format it with Format, then strip the characters that
                        // ScrubInvalidCharactersFromString removes.
                        valfileName = Functions.GetDelimittedValue(bwValueToConvert, bwInstance);
                        valfileName = Functions.FormatTextValue(valfileName, bwFormat);
                        valfileName = Functions.ScrubInvalidCharactersFromString(valfileName);

                        string FolderPath = Functions.ConvertUriToLocal(bwFolderPath);
                        // Example: "C:\Media\@@PLATFORM@@\Box" with PlatformOrPlaylist "Arcade"
                        // becomes "C:\Media\Arcade\Box", assuming scrubbing leaves that name
                        // unchanged. If the placeholder is present but PlatformOrPlaylist is
                        // empty, the search is skipped and the fallback is used.
                        if (FolderPath.IndexOf("@@PLATFORM@@", 0) != -1)
                        {
                            if (!string.IsNullOrEmpty(bwPlatformOrPlaylist))
                            {
                                string PlaylistOrPlatform = Functions.ScrubInvalidCharactersFromString(bwPlatformOrPlaylist);
                                FolderPath = FolderPath.Replace("@@PLATFORM@@", PlaylistOrPlatform);
                            }
                            else
                            {
                                useFallback = true;
                            }
                        }

                        if (!useFallback)
                        {
                            // An empty result means no matching file was found, which switches to
                            // the fallback.
                            string foundFileName = Functions.LocateFileNameUsingVariants_New(FolderPath, valfileName, "", "", false, 1, bwPreferredMediaExtensions);
                            if (!string.IsNullOrEmpty(foundFileName))
                            {
                                if (!string.IsNullOrEmpty(bwGrayScale) && bwGrayScale != "None")
                                {
                                    bwSource = Functions.ConvertImageToGrayScaleWithTint(foundFileName, bwGrayScale, bwApplyColor, bwColorTint);
                                }
                                else
                                {
                                    bwSource = null;
                                }
                                bwHasImage = true;
                                bwSourcePath = foundFileName;
                            }
                            else
                            {
                                useFallback = true;
                            }
                        }
                    }
                    else
                    {
                        useFallback = true;
                    }

                    if (useFallback)
                    {
                        if (!string.IsNullOrEmpty(bwFallbackValue))
                        {
                            string im2 = Functions.ConvertUriToLocal(bwFallbackValue);
                            // A fallback with no file name part gets the built name appended.
                            // Example: "C:\Art\" with valfileName "Game Name" gives "C:\Art\Game
                            // Name". When the earlier checks failed, valfileName is empty and
                            // Combine returns the folder unchanged. The result is not checked for
                            // existence.
                            if (String.IsNullOrEmpty(System.IO.Path.GetFileName(im2)))
                            {
                                im2 = System.IO.Path.Combine(im2, valfileName);
                            }
                            if (!string.IsNullOrEmpty(bwGrayScale) && bwGrayScale != "None")
                            {
                                bwSource = Functions.ConvertImageToGrayScaleWithTint(im2, bwGrayScale, bwApplyColor, bwColorTint);
                            }
                            else
                            {
                                bwSource = null;
                            }
                            bwHasImage = true;
                            bwSourcePath = im2;
                        }
                        else
                        {
                            bwHasImage = false;
                            bwSource = null;
                            bwSourcePath = string.Empty;
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// BitmapCacheOption.OnLoad loads the whole image at EndInit, so the file is not held open
        /// afterwards. The filename must be a string that new Uri accepts, such as an absolute
        /// path; a relative name makes the Uri constructor throw UriFormatException.
        /// </summary>
        private BitmapImage CreateCachedBitmap(string filename)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(filename);
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.EndInit();
            return bitmap;
        }

        public struct XmlNodeAttributes
        {
            public string xmlFile;
            public string xmlNode;
            public string xmlNodeKey;
            public string xmlKey;
            public string xmlKey2;
            public string DataType;
            public string TextFormat;
            public int Instance;
        }
    }
}
