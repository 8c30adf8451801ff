/*
 * Shows a slideshow of media files from a folder resolved from MediaFolder, optionally through the
 * root path's Platforms.xml, filtered by MediaTypes. BuildFileList fills LSTmediafiles,
 * PresentInitialSelection positions CurrentIDX, and AdvanceToNextFile picks the next index
 * sequentially or at random and sets SelectedSlideshowMediaFile. Advances come from MYtimer in
 * Delay mode, or from text changes in KeyPress and SelectedItem modes. Mytimeractive copies the
 * selection to ActiveSlideshowMediaFile once 0.5 seconds pass without a further advance. With
 * RememberSelectedFile, the active file is written to a temp text file on unload or dispatcher
 * shutdown, and read back on load and on each SavedFileChangedTimer tick; Passthru instead lets
 * both file properties follow the passthru text elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml;

namespace COMMUNITY_Theme_Creator_Library
{
    public partial class UCSlideshow : UserControl, INotifyPropertyChanged
    {



        /// <summary>
        /// The wrapper below writes the registered KeyPressValue property only in KeyPress mode; a
        /// binding writes it directly. The getter reads the registered property either way.
        /// </summary>
        public static readonly DependencyProperty KeyPressValueProperty = DependencyProperty.Register("KeyPressValue", typeof(string), typeof(UCSlideshow));

        /// <summary>
        /// Last value the setter accepted; compared against incoming values so a repeated value
        /// does not write the registered property again.
        /// </summary>
        string _KeyPressValueProperty = "";
        public string KeyPressValue
        {
            get
            {
                return GetValue(KeyPressValueProperty) as string;
            }

            set
            {
                if (_KeyPressValueProperty != value)
                {
                    if (FileSelectionTriggeredBy == FileSelectionVia.KeyPress)
                    {
                        _KeyPressValueProperty = value;
                        SetValue(KeyPressValueProperty, value);
                    }
                }
            }
        }
        public static readonly DependencyProperty PlatformNameProperty = DependencyProperty.Register("PlatformName", typeof(string), typeof(UCSlideshow));

        public string PlatformName
        {
            get
            {
                return GetValue(PlatformNameProperty) as string;
            }

            set
            {
                SetValue(PlatformNameProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedItemValueProperty = DependencyProperty.Register("SelectedItemValue", typeof(string), typeof(UCSlideshow));

        public string SelectedItemValue
        {
            get
            {
                return GetValue(SelectedItemValueProperty) as string;
            }

            set
            {
                SetValue(SelectedItemValueProperty, value);
            }
        }

        public static readonly DependencyProperty PassthruSelectedSlideshowMediaFileProperty = DependencyProperty.Register("PassthruSelectedSlideshowMediaFile", typeof(string), typeof(UCSlideshow));

        public string PassthruSelectedSlideshowMediaFile
        {
            get
            {
                return GetValue(PassthruSelectedSlideshowMediaFileProperty) as string;
            }

            set
            {
                SetValue(PassthruSelectedSlideshowMediaFileProperty, value);
            }
        }
        public static readonly DependencyProperty PassthruActiveSlideshowMediaFileProperty = DependencyProperty.Register("PassthruActiveSlideshowMediaFile", typeof(string), typeof(UCSlideshow));


        public string PassthruActiveSlideshowMediaFile
        {
            get
            {
                return GetValue(PassthruActiveSlideshowMediaFileProperty) as string;
            }

            set
            {
                SetValue(PassthruActiveSlideshowMediaFileProperty, value);
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Delay is the starting mode; a change after load takes effect through the setter below,
        /// which rebuilds the list.
        /// </summary>
        FileSelectionVia _FileSelectionTriggeredBy = FileSelectionVia.Delay;
        public FileSelectionVia FileSelectionTriggeredBy
        {
            get
            {
                return _FileSelectionTriggeredBy;
            }

            set
            {
                if (_FileSelectionTriggeredBy != value)
                {
                    _FileSelectionTriggeredBy = value;
                    NotifyPropertyChanged("FileSelectionTriggeredBy");
                    // Changing the trigger mode after the XAML content has loaded rebuilds the
                    // file list and restarts selection, with the timer handlers attached afresh
                    // for the new mode once the control has loaded. Before load,
                    // Slideshow_Loaded does that work instead.
                    if (_contentLoaded == true)
                    {
                        if (HandlersAdded) { RemovePrimaryHandlers(); AddPrimaryHandlers(); }
                        PresentInitialSelection();
                    }
                }
            }
        }

        /// <summary>
        /// KeyPress advances one file per change of KeyPressValueText, Delay advances on MYtimer
        /// ticks, and SelectedItem advances one file per change of SelectedItemText.
        /// </summary>
        public enum FileSelectionVia
        {
            KeyPress,
            Delay,
            SelectedItem,
        }

        public enum SelectionMethod_enum
        {
            Sequential,
            Random,
        }
        /// <summary>
        /// Seconds before the first timed advance in Delay mode; zero selects a file at once when
        /// no remembered file was found in the list.
        /// </summary>
        double _SlideshowBeginDelay;
        public double SlideshowBeginDelay
        {
            get { return _SlideshowBeginDelay; }
            set
            {
                if (_SlideshowBeginDelay != value)
                {
                    _SlideshowBeginDelay = value;
                    NotifyPropertyChanged("SlideshowBeginDelay");
                }
            }
        }


        /// <summary>
        /// Seconds between timed advances; zero or less keeps StartTimer from restarting MYtimer
        /// and keeps AddPrimaryHandlers from attaching its Tick handler.
        /// </summary>
        double _Delay;
        public double Delay
        {
            get { return _Delay; }
            set
            {
                if (_Delay != value)
                {
                    // The floor applies only in Delay mode and only when the value differs from
                    // the stored one, so 0.2 is stored as 0.5, while a value set before the mode
                    // becomes Delay is not clamped afterwards.
                    if (FileSelectionTriggeredBy == FileSelectionVia.Delay && value < 0.5)
                    { value = 0.5; }
                    _Delay = value;
                    NotifyPropertyChanged("Delay");
                }
            }
        }
        SelectionMethod_enum _SelectionMethod;
        public SelectionMethod_enum SelectionMethod
        {
            get { return _SelectionMethod; }
            set
            {
                if (_SelectionMethod != value)
                {
                    _SelectionMethod = value;
                    NotifyPropertyChanged("SelectionMethod");
                }
            }
        }
        string _MediaFolder = "";
        public string MediaFolder
        {
            get { return _MediaFolder; }
            set
            {
                if (_MediaFolder != value)
                {
                    _MediaFolder = value;
                    NotifyPropertyChanged("MediaFolder");
                }
            }
        }
        /// <summary>
        /// A file is kept when its extension, upper-cased, occurs anywhere in this string
        /// upper-cased, so ".png;.mp4" accepts both "A.PNG" and "b.mp4".
        /// </summary>
        string _MediaTypes = "";
        public string MediaTypes
        {
            get { return _MediaTypes; }
            set
            {
                if (_MediaTypes != value)
                {
                    _MediaTypes = value;
                    NotifyPropertyChanged("MediaTypes");
                }
            }
        }
        bool _RememberSelectedFile;
        public bool RememberSelectedFile
        {
            get { return _RememberSelectedFile; }
            set
            {
                if (_RememberSelectedFile != value)
                {
                    _RememberSelectedFile = value;
                    NotifyPropertyChanged("RememberSelectedFile");
                }
            }
        }
        /// <summary>
        /// Names the temp file holding the remembered selection: the key "Wheel" gives TempPath +
        /// "Wheel.txt". An empty key disables saving and recovery even when RememberSelectedFile is
        /// true.
        /// </summary>
        string _RememberSelectedFileUsingKeyValue = "";
        public string RememberSelectedFileUsingKeyValue
        {
            get { return _RememberSelectedFileUsingKeyValue; }
            set
            {
                if (_RememberSelectedFileUsingKeyValue != value)
                {
                    _RememberSelectedFileUsingKeyValue = value;
                    NotifyPropertyChanged("RememberSelectedFileUsingKeyValue");
                }
            }
        }
        /// <summary>
        /// Follows SelectedSlideshowMediaFile only when Mytimeractive fires, so fast browsing
        /// changes it once at the end; SaveActiveSelection writes this value, not the selected one.
        /// </summary>
        string _ActiveSlideshowMediaFile = "";
        public string ActiveSlideshowMediaFile
        {
            get { return _ActiveSlideshowMediaFile; }
            set
            {
                if (_ActiveSlideshowMediaFile != value)
                {
                    _ActiveSlideshowMediaFile = value;
                    NotifyPropertyChanged("ActiveSlideshowMediaFile");
                }
            }
        }
        // Note: Used for binding: Example: Item="{Binding SelectedSlideshowMediaFile, ElementName=Slideshow}"
        string _SelectedSlideshowMediaFile = "";
        /// <summary>
        /// Changes on every advance, and is also set by saved-file recovery and the passthru
        /// handler; it is cleared on load and when a KeyPress or SelectedItem start finds no
        /// matching file.
        /// </summary>
        public string SelectedSlideshowMediaFile
        {
            get { return _SelectedSlideshowMediaFile; }
            set
            {
                if (_SelectedSlideshowMediaFile != value)
                {
                    _SelectedSlideshowMediaFile = value;
                    NotifyPropertyChanged("SelectedSlideshowMediaFile");
                }
            }
        }

        /// <summary>
        /// When true, AddPrimaryHandlers attaches no timers, and AdvanceToNextFile, saving and
        /// recovery all do nothing, leaving the passthru text handlers to set the file properties.
        /// </summary>
        bool _Passthru;
        public bool Passthru
        {
            get { return _Passthru; }
            set
            {
                if (_Passthru != value)
                {
                    _Passthru = value;
                    NotifyPropertyChanged("Passthru");
                }
            }
        }




        // An internal list of media files.
        private readonly List<string> LSTmediafiles = new List<string>();
        /// <summary>
        /// Advance timer: in Delay mode each tick moves to the next file and rearms it with Delay,
        /// while its first interval may be SlideshowBeginDelay instead.
        /// </summary>
        readonly DispatcherTimer MYtimer = new DispatcherTimer();
        /// <summary>
        /// Debounce timer: each advance restarts it at 0.5 seconds, and its tick publishes the
        /// selection as the active file.
        /// </summary>
        readonly DispatcherTimer Mytimeractive = new DispatcherTimer();
        /// <summary>
        /// Polls the remembered-selection file while RememberSelectedFile is set, so a new value
        /// written to that file, for example by another instance using the same key, moves this
        /// control's selection.
        /// </summary>
        readonly DispatcherTimer SavedFileChangedTimer = new DispatcherTimer();
        /// <summary>
        /// Index into LSTmediafiles of the current file; -1 means none, and sequential advancing
        /// increments before use, so -1 leads to index 0.
        /// </summary>
        int CurrentIDX = -1;
        bool Firsttime = true;
        bool UserControlLoaded = false;
        bool FileListBuilt = false;
        /// <summary>
        /// Indices already shown in Random mode; null means no history, and it is dropped when the
        /// list is rebuilt or every index has been used.
        /// </summary>
        private int[] aryFilesUsed;
        /// <summary>
        /// Last write time of the saved-selection file as a string; recovery rereads the file only
        /// when the current write time differs from this.
        /// </summary>
        string LastModifiedDateTime = "";
        readonly string TempPath = System.IO.Path.GetTempPath();
        /// <summary>
        /// Last passthru texts handled, so a binding update carrying unchanged text does not reset
        /// the file properties.
        /// </summary>
        string PassthruSelectedSlideshowMediaFile_InternalProperty = "";
        string PassthruActiveSlideshowMediaFile_InternalProperty = "";
        bool iamvisible = false;
        /// <summary>
        /// HandlersAdded guards the three timer Tick subscriptions and DispatchHandlerAdded the
        /// ShutdownStarted one, so repeated adds do not double-subscribe and removal skips what is
        /// not attached.
        /// </summary>
        bool HandlersAdded = false;
        bool DispatchHandlerAdded = false;
        public UCSlideshow()
        {
            InitializeComponent();
        }

        private void Slideshow_Initialized(object sender, EventArgs e)
        {
            // Slideshow is Initialized.
        }

        /// <summary>
        /// Clears both selections and attaches handlers, then recovers the saved file before
        /// PresentInitialSelection, so the remembered name is looked up in the freshly built list
        /// and the slideshow resumes from it.
        /// </summary>
        private void Slideshow_Loaded(object sender, RoutedEventArgs e)
        {
            // Slideshow is loaded.
            SelectedSlideshowMediaFile = null;
            ActiveSlideshowMediaFile = null;
            AddPrimaryHandlers();
            Slideshow_RecoverSavedFile();
            PresentInitialSelection();
        }

        /// <summary>
        /// Each subscription is guarded by its flag. MYtimer's Tick is attached only in Delay mode
        /// with a positive Delay, judged at the moment of attaching, so the mode setter removes and
        /// re-adds handlers for a new mode to take effect.
        /// </summary>
        private void AddPrimaryHandlers()
        {
            if (!DispatchHandlerAdded)
            {
                Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
                DispatchHandlerAdded = true;
            }
            if (!HandlersAdded)
            {
                if (Passthru == false)
                {
                    // The near-zero interval is never used as is: PresentInitialSelection and
                    // StartTimer set Interval before every Start.
                    if (FileSelectionTriggeredBy == FileSelectionVia.Delay && Delay > 0) { MYtimer.Tick += MYtimer_Tick; MYtimer.IsEnabled = false; MYtimer.Stop(); MYtimer.Interval = TimeSpan.FromSeconds(0.000001); }
                    // The debounce timer is attached in every non-Passthru mode, since each
                    // advance publishes through it.
                    Mytimeractive.Tick += Mytimeractive_Tick; Mytimeractive.Stop(); Mytimeractive.Interval = TimeSpan.FromSeconds(0.5);
                    if (RememberSelectedFile == true)
                    {
                        SavedFileChangedTimer.Tick += SavedFileChangedTimer_Tick;
                        SavedFileChangedTimer.Stop();
                        // A one-tick interval makes the saved file be checked on every dispatcher
                        // timer cycle; Slideshow_RecoverSavedFile only rereads it when its write
                        // time has changed.
                        SavedFileChangedTimer.Interval = TimeSpan.FromTicks(1);
                        SavedFileChangedTimer.Start();
                    }
                    HandlersAdded = true;
                }
            }
        }
        /// <summary>
        /// Stops all three timers and detaches their Tick handlers together with ShutdownStarted;
        /// called from SaveAndCleanup and from the mode setter before re-adding.
        /// </summary>
        private void RemovePrimaryHandlers()
        {
            if (DispatchHandlerAdded)
            { Dispatcher.ShutdownStarted -= Dispatcher_ShutdownStarted; DispatchHandlerAdded = false; }
            if (HandlersAdded)
            {
                MYtimer.Stop(); Mytimeractive.Stop(); SavedFileChangedTimer.Stop();
                MYtimer.Tick -= MYtimer_Tick;
                Mytimeractive.Tick -= Mytimeractive_Tick;
                SavedFileChangedTimer.Tick -= SavedFileChangedTimer_Tick;
                HandlersAdded = false;
            }
        }

        /// <summary>
        /// Runs on each SavedFileChangedTimer tick, rereading the saved file and, only if that
        /// changed SelectedSlideshowMediaFile, rebuilding the list and repositioning on the new
        /// file.
        /// </summary>
        private void CheckForSavedImageUpdate()
        {
            if (RememberSelectedFile == true && !string.IsNullOrEmpty(RememberSelectedFileUsingKeyValue))
            {
                if (Passthru == false)
                {
                    string prevSelectedSlideshowMediaFile = SelectedSlideshowMediaFile;
                    Slideshow_RecoverSavedFile();
                    if (SelectedSlideshowMediaFile != prevSelectedSlideshowMediaFile)
                    { PresentInitialSelection(); }
                }
            }
        }

        private void SavedFileChangedTimer_Tick(object sender, EventArgs e)
        {
            CheckForSavedImageUpdate();
        }

        private void Slideshow_Unloaded(object sender, RoutedEventArgs e)
        {
            iamvisible = false;
            // Save media file selections, and clean up resources.
            SaveAndCleanup();
        }
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            iamvisible = false;
            SaveAndCleanup();
        }

        /// <summary>
        /// Shared by Unloaded and dispatcher shutdown. Saving the active rather than the selected
        /// file means a file browsed past within the last 0.5 seconds is not remembered.
        /// </summary>
        private void SaveAndCleanup()
        {
            MYtimer.Stop();
            Mytimeractive.Stop();
            SaveActiveSelection();
            RemovePrimaryHandlers();
            GC.Collect();
        }
        /// <summary>
        /// Keeps only the file name from the saved text and joins it to the folder from
        /// GetCurrentPath, so the saved folder is ignored: "C:\Old\Mario.png" with current folder
        /// "D:\Media" becomes "D:\Media\Mario.png".
        /// </summary>
        private void Slideshow_RecoverSavedFile()
        {
            var newImage = "";
            if (RememberSelectedFile == true && !string.IsNullOrEmpty(RememberSelectedFileUsingKeyValue))
            {
                if (Passthru == false)
                {
                    // Path.GetTempPath ends with a separator, so the key is appended directly.
                    string FileName = TempPath + RememberSelectedFileUsingKeyValue + ".txt";
                    if (File.Exists(FileName))
                    {
                        string LastChangedDateTime = File.GetLastWriteTime(FileName).ToString();
                        if (LastChangedDateTime != LastModifiedDateTime)
                        {
                            newImage = File.ReadAllText(FileName);
                            newImage = Path.GetFileName(newImage);
                            newImage = GetCurrentPath() + "\\" + newImage;
                            SelectedSlideshowMediaFile = newImage;
                            // The recovered file also becomes the active file straight away.
                            ActiveSlideshowMediaFile = SelectedSlideshowMediaFile;
                            LastModifiedDateTime = LastChangedDateTime;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list and finds SelectedSlideshowMediaFile in it by upper-cased name without
        /// extension, so "mario.png" matches "MARIO.mp4". A match sets CurrentIDX one below it so
        /// that the next sequential advance lands on it: a match at index 3 gives CurrentIDX 2,
        /// then 3.
        /// </summary>
        private void PresentInitialSelection()
        {
            MYtimer.IsEnabled = false;
            MYtimer.Stop();
            bool initialImageFound = false;
            CurrentIDX = -1;
            BuildFileList();
            if (!string.IsNullOrEmpty(SelectedSlideshowMediaFile))
            {
                string target = (Path.GetFileNameWithoutExtension(SelectedSlideshowMediaFile)).ToUpper();
                if (LSTmediafiles.Count() > 0)
                {
                    for (int x = 0; x < LSTmediafiles.Count; x++)
                    {
                        if (Path.GetFileNameWithoutExtension(LSTmediafiles[x].ToUpper()) == target)
                        {
                            CurrentIDX = x - 1;
                            initialImageFound = true;
                            break;
                        }
                    }
                }
            }
            Firsttime = false;
            // With a match, KeyPress and SelectedItem modes stop here and wait for the next text
            // change; without one, both selections are cleared and the first file is chosen at
            // once.
            if (FileSelectionTriggeredBy == FileSelectionVia.KeyPress || FileSelectionTriggeredBy == FileSelectionVia.SelectedItem)
            {
                if (initialImageFound == false)
                {
                    SelectedSlideshowMediaFile = null;
                    ActiveSlideshowMediaFile = null;
                    AdvanceToNextFile();
                    // Start the timer.
                    MYtimer.Interval = TimeSpan.FromSeconds(Delay);
                    MYtimer.IsEnabled = true;
                    MYtimer.Start();
                }

            }
            else
            {
                // Delay mode without a match: the first file is chosen now when
                // SlideshowBeginDelay is zero; otherwise the first MYtimer tick chooses it after
                // that delay.
                if (initialImageFound == false)
                {
                    if (SlideshowBeginDelay == 0)
                    {
                        AdvanceToNextFile();
                    }
                    else
                    {
                        MYtimer.Interval = TimeSpan.FromSeconds(SlideshowBeginDelay);
                        MYtimer.IsEnabled = true;
                        MYtimer.Start();
                    }
                }
                else
                {
                    // Delay mode with a match: the found file stays selected and MYtimer starts,
                    // waiting SlideshowBeginDelay if set, else Delay. In Sequential mode that
                    // first tick selects the match again, since CurrentIDX sits one below it.
                    if (SlideshowBeginDelay == 0)
                    {
                        MYtimer.Interval = TimeSpan.FromSeconds(Delay);
                        MYtimer.IsEnabled = true;
                        MYtimer.Start();
                    }
                    else
                    {
                        MYtimer.Interval = TimeSpan.FromSeconds(SlideshowBeginDelay);
                        MYtimer.IsEnabled = true;
                        MYtimer.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Clears the random history, stops both timers, resets CurrentIDX, then lists the files of
        /// the resolved folder whose extension is in MediaTypes, in Directory.GetFiles order. An
        /// empty MediaFolder or MediaTypes, a missing folder or an exception leaves the list empty
        /// or partial, yet FileListBuilt is set true, so later advances see an empty list and leave
        /// CurrentIDX at -1.
        /// </summary>
        private void BuildFileList()
        {
            if (aryFilesUsed != null) { aryFilesUsed = null; }
            MYtimer.IsEnabled = false;
            MYtimer.Stop(); Mytimeractive.Stop();
            string foldertoLoad = "";
            if (!string.IsNullOrEmpty(MediaFolder))
            { foldertoLoad = GetCurrentPath(); }
            CurrentIDX = -1;
            // Collect the image files from the basepath. 
            if (LSTmediafiles.Count > 0) { LSTmediafiles.Clear(); }
            if (!string.IsNullOrEmpty(foldertoLoad) && !string.IsNullOrEmpty(MediaTypes))
            {
                if (Directory.Exists(foldertoLoad) == true)
                {
                    try
                    {
                        string[] files = Directory.GetFiles(foldertoLoad);
                        foreach (var file in files)
                        {
                            // Files with no extension are skipped.
                            string extension = Path.GetExtension(file);
                            // Only add standard images, videos etc to image file list.
                            if (extension != "" && MediaTypes.ToUpper().IndexOf(extension.ToUpper(), 0) != -1)
                            { LSTmediafiles.Add(file); }
                        }
                    }
                    catch { }
                }
            }
            FileListBuilt = true;
        }
        private string GetCurrentPath()
        {
            string returnFullFolder = "";
            // Only the last segment without extension is compared, so a MediaFolder ending in
            // "[LB] Box Front" maps to "Box - Front"; every other name maps to empty and skips the
            // XML lookup.
            string deducedMediaType = Path.GetFileNameWithoutExtension(MediaFolder);
            switch (deducedMediaType)
            {
                case "[LB] Game Videos":
                    deducedMediaType = "Video";
                    break;
                case "[LB] Banners":
                    deducedMediaType = "Banner";
                    break;
                case "[LB] Box Front 3D":
                    deducedMediaType = "Box - 3D";
                    break;
                case "[LB] Box Front":
                    deducedMediaType = "Box - Front";
                    break;
                case "[LB] Box Back":
                    deducedMediaType = "Box - Back";
                    break;
                case "[LB] Cart 3D":
                    deducedMediaType = "Cart - 3D";
                    break;
                case "[LB] Cart Back":
                    deducedMediaType = "Cart - Back";
                    break;
                case "[LB] Cart Front":
                    deducedMediaType = "Cart - Front";
                    break;
                case "[LB] Clear Logo":
                    deducedMediaType = "Clear Logo";
                    break;
                case "[LB] Fanart Background":
                    deducedMediaType = "Fanart - Background";
                    break;
                case "[LB] Game Over":
                    deducedMediaType = "Screenshot - Game Over";
                    break;
                case "[LB] Game Select":
                    deducedMediaType = "Screenshot - Game Select";
                    break;
                case "[LB] Game Title":
                    deducedMediaType = "Screenshot - Game Title";
                    break;
                case "[LB] Gameplay":
                    deducedMediaType = "Screenshot - Gameplay";
                    break;
                case "[LB] High Scores":
                    deducedMediaType = "Screenshot - High Scores";
                    break;
                case "[LB] Steam Banner":
                    deducedMediaType = "Steam Banner";
                    break;
                case "[LB] Steam Poster":
                    deducedMediaType = "Steam Poster";
                    break;
                case "[LB] Steam Screenshot":
                    deducedMediaType = "Steam Screenshot";
                    break;
                default:
                    deducedMediaType = "";
                    break;
            }
            if (!string.IsNullOrEmpty(deducedMediaType))
            {
                // Dynamically deduced path from the Platforms.xml file.
                // Query XML for MediaPath...
                string xmlpath = MediaFolder;
                // Platforms.xml is read from the Data folder under the root path that
                // Functions.ReturnLBPath returns for MediaFolder.
                string LBRootPath = Functions.ReturnLBPath(xmlpath);
                var Platformsxml = System.IO.Path.Combine(LBRootPath, "Data\\Platforms.xml");
                XmlNode aXmlNode; XmlDocument aXmlDocument = new XmlDocument();
                try
                {
                    aXmlDocument.XmlResolver = null;
                    aXmlDocument.Load(Platformsxml);
                    aXmlNode = null;
                    // The first PlatformFolder whose Platform equals PlatformNameText's text and
                    // whose MediaType equals the mapped type is used; elements lacking either
                    // child fail the comparison through the null-conditional reads. With no match,
                    // xmlpath keeps MediaFolder itself.
                    foreach (XmlNode platformFolder in aXmlDocument.SelectNodes("LaunchBox/PlatformFolder"))
                    {
                        if (platformFolder["Platform"]?.InnerText == PlatformNameText.Text && platformFolder["MediaType"]?.InnerText == deducedMediaType)
                        { aXmlNode = platformFolder; break; }
                    }
                    if (aXmlNode != null)
                    {
                        try
                        {
                            // An entry without FolderPath makes the indexer return null, and the
                            // resulting exception is caught as an empty path.
                            xmlpath = aXmlNode["FolderPath"].InnerText;
                        }
                        catch
                        {
                            xmlpath = "";
                        }
                    }
                }
                catch
                {
                    // Error.
                    return string.Empty;
                }
                // FolderPath may be absolute or relative to the root path, so an existing absolute
                // folder wins and anything else is combined with LBRootPath. An empty one loads no
                // files.
                if (string.IsNullOrEmpty(xmlpath)) { return string.Empty; }
                // Path.GetFullPath resolves a relative value against the process's current
                // directory, so a relative FolderPath is used as is only if it also exists there;
                // otherwise it is joined to LBRootPath.
                if (Directory.Exists(Path.GetFullPath(xmlpath)) == true)
                { returnFullFolder = Path.GetFullPath(xmlpath); }
                else
                { returnFullFolder = Path.Combine(LBRootPath, xmlpath); }
            }
            else
            {
                // Placeholder paths need a platform name; without one the result stays empty and
                // no files load.
                if (MediaFolder.IndexOf("@@PLATFORM@@", 0) != -1)
                {

                    // Default to main media folder.
                    if (!string.IsNullOrEmpty(PlatformNameText.Text))
                    {
                        try
                        {
                            returnFullFolder = MediaFolder;
                            // The platform name passes through
                            // Functions.ScrubInvalidCharactersFromString before substitution, and
                            // the whole path then through Functions.ConvertUriToLocal; any
                            // exception yields an empty path.
                            string newplatform = Functions.ScrubInvalidCharactersFromString(PlatformNameText.Text);
                            returnFullFolder = returnFullFolder.Replace("@@PLATFORM@@", newplatform);
                            returnFullFolder = Functions.ConvertUriToLocal(returnFullFolder);
                        }
                        catch
                        {
                            returnFullFolder = "";
                        }
                    }
                }
                else
                { returnFullFolder = Functions.ConvertUriToLocal(MediaFolder); }
            }
            return returnFullFolder;
        }

        /// <summary>
        /// Restarts MYtimer with Delay, read from the field, only when Delay is positive, content
        /// has loaded and the list is built; otherwise MYtimer stays stopped.
        /// </summary>
        private void StartTimer()
        {
            MYtimer.IsEnabled = false;
            MYtimer.Stop();

            // Start the timer.
            if (_Delay > 0)
            {
                MYtimer.Interval = TimeSpan.FromSeconds(_Delay);
                if (_contentLoaded == true && FileListBuilt == true)
                {
                    MYtimer.IsEnabled = true;
                    MYtimer.Start();
                }
            }
        }

        /// <summary>
        /// Each tick advances one file. KeyPress mode stops the timer after that single advance;
        /// other modes rearm it through StartTimer with Delay, so a SlideshowBeginDelay interval
        /// applies only to the first tick.
        /// </summary>
        private void MYtimer_Tick(object sender, EventArgs e)
        {
            // Timer interval elapsed. Go to next image/video/audio in list.
            if (_contentLoaded == true && FileListBuilt == true)
            {
                // Go to next image in the list.

                AdvanceToNextFile();
                if (FileSelectionTriggeredBy == FileSelectionVia.KeyPress)
                {
                    MYtimer.IsEnabled = false; MYtimer.Stop(); return;
                }
                StartTimer();
            }
        }
        /// <summary>
        /// Fires 0.5 seconds after the last advance: three advances 0.2 seconds apart make only the
        /// third file active, 0.5 seconds after it was selected.
        /// </summary>
        private void Mytimeractive_Tick(object sender, EventArgs e)
        {
            if (_contentLoaded == true && FileListBuilt == true)
            {
                // Render Active slideshow image + audio. 
                // This timerdelay is to enable browsed through images to be skipped during rendering.
                UpdateActiveSelection();
            }
        }
        /// <summary>
        /// Stops the debounce timer so it fires once per advance, then publishes the selection. In
        /// Delay mode it also starts MYtimer if stopped, which begins timed advancing after a start
        /// that selected the first file directly.
        /// </summary>
        void UpdateActiveSelection()
        {
            Mytimeractive.Stop();
            if (_contentLoaded == true && FileListBuilt == true)
            {
                ActiveSlideshowMediaFile = SelectedSlideshowMediaFile;
                if (FileSelectionTriggeredBy == FileSelectionVia.Delay)
                { if (MYtimer.IsEnabled == false) { StartTimer(); } }
            }
        }

        /// <summary>
        /// Writes the active file's full path to TempPath + key + ".txt"; write failures are
        /// ignored.
        /// </summary>
        private void SaveActiveSelection()
        {

            // Preserve the current selection if required (only on shutdown).
            if (RememberSelectedFile == true && !string.IsNullOrEmpty(RememberSelectedFileUsingKeyValue))
            {
                if (Passthru == false)
                {
                    string fileName = TempPath + RememberSelectedFileUsingKeyValue + ".txt";
                    try
                    { File.WriteAllText(fileName, ActiveSlideshowMediaFile); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Does nothing before content loads, before a list is built or in Passthru mode. Picks the
        /// next index, sets SelectedSlideshowMediaFile when it differs and restarts the 0.5 second
        /// debounce; an empty list leaves the selection unchanged.
        /// </summary>
        private void AdvanceToNextFile()
        {
            if (_contentLoaded == true)
            {
                if (FileListBuilt == true && Passthru == false)
                {
                    // Obtain a new FilePath to advance to.
                    switch (SelectionMethod)
                    {
                        case SelectionMethod_enum.Sequential:
                            try
                            {
                                if (LSTmediafiles.Count() > 0)
                                {
                                    // Wraps to the start: with 4 files, index 3 becomes 4, past
                                    // the last index 3, so it resets to 0.
                                    CurrentIDX = CurrentIDX + 1;
                                    if (CurrentIDX > LSTmediafiles.Count() - 1)
                                    { CurrentIDX = 0; }
                                }
                                else
                                { CurrentIDX = -1; }
                            }
                            catch
                            { CurrentIDX = -1; }
                            break;
                        case SelectionMethod_enum.Random:
                            if (LSTmediafiles.Count() > 0)
                            {
                                // Obtain a new random number, making sure that it's not already been shown.
                                // By creating a N temporary array size N (and counting down), random file 
                                // selection will end up with all files being shown exactly once unless
                                // a folder change occurs.
                                int arylen = 0;
                                int RND;
                                bool BreakOutUnique = false;
                                // Draws repeat until an index not yet in aryFilesUsed turns up; if
                                // none does within 50 draws, the next pass forces index 0 and
                                // marks the history for clearing.
                                if (aryFilesUsed != null)
                                {
                                    arylen = aryFilesUsed.Length;
                                    int IDXFound;
                                    int TriedUnique = 0;
                                    // A "fail-safe" counter to break out if unable to obtain a unique number.
                                    do
                                    {
                                        Random rnd = new Random();
                                        TriedUnique = TriedUnique + 1;
                                        RND = rnd.Next(0, LSTmediafiles.Count);
                                        IDXFound = Array.IndexOf(aryFilesUsed, RND);
                                        if (TriedUnique > 50) { BreakOutUnique = true; RND = 0; break; }
                                    } while (IDXFound >= 0);
                                }
                                else
                                {
                                    RND = new Random().Next(0, LSTmediafiles.Count);
                                }
                                // Grows the history by one and records the pick. With 3 files,
                                // picks 2 and 0 leave only 1 unused, and recording the third pick
                                // makes the length 3, equal to the count, so the history resets.
                                Array.Resize<int>(ref aryFilesUsed, arylen + 1);
                                aryFilesUsed[arylen] = RND;
                                // Clear array if all elements used.
                                if (aryFilesUsed.Length == LSTmediafiles.Count || BreakOutUnique == true)
                                { if (aryFilesUsed != null) { aryFilesUsed = null; } }
                                CurrentIDX = RND;
                            }
                            break;
                    }
                    // Allow randomly selected images to preview if the browse is fast (by
                    // stopping the timer).
                    Mytimeractive.Stop();
                    if (CurrentIDX != -1)
                    {
                        // The debounce restarts even when the same file is picked again, so the
                        // active file is republished after 0.5 seconds.
                        if (LSTmediafiles[CurrentIDX] != SelectedSlideshowMediaFile)
                        { SelectedSlideshowMediaFile = LSTmediafiles[CurrentIDX]; }
                        Mytimeractive.Interval = TimeSpan.FromSeconds(0.5);
                        Mytimeractive.Start();
                    }
                    GC.Collect();
                }
            }
        }

        #region Hooky Bits
        /// <summary>
        /// In KeyPress mode each text change advances exactly one file; MYtimer stops after a
        /// single tick in this mode.
        /// </summary>
        private void KeyPressValueText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_contentLoaded == true)
            {
                if (FileListBuilt == true && Passthru == false && FileSelectionTriggeredBy == FileSelectionVia.KeyPress)
                { AdvanceToNextFile(); }
            }
        }
        /// <summary>
        /// The platform decides the folder GetCurrentPath resolves, so a change rebuilds the list
        /// and repositions the selection, in every mode including Passthru.
        /// </summary>
        private void PlatformNameText_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (e.Property == TextBlock.TextProperty)
            {
                // Respond to a change in the PlatformNameText.text value...
                PresentInitialSelection();
            }
        }
        /// <summary>
        /// Same as the KeyPress handler but for SelectedItem mode, so each change of the selected
        /// item text moves one file on.
        /// </summary>
        private void SelectedItemText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_contentLoaded == true)
            {
                if (FileListBuilt == true && Passthru == false && FileSelectionTriggeredBy == FileSelectionVia.SelectedItem)
                { AdvanceToNextFile(); }
            }
        }

        /// <summary>
        /// Keeps only the file name of the passed text and joins it to this control's folder:
        /// "X:\A\Mario.png" with current folder "D:\Box" gives "D:\Box\Mario.png". The selected
        /// file is set directly, without the debounce.
        /// </summary>
        private void PassthruSelectedSlideshowMediaFile_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (e.Property == TextBlock.TextProperty)
            {
                // Respond to a change in the PassthruSelectedSlideshowMediaFileText.text value...
                if (PassthruSelectedSlideshowMediaFileText.Text != PassthruSelectedSlideshowMediaFile_InternalProperty)
                {
                    PassthruSelectedSlideshowMediaFile_InternalProperty = PassthruSelectedSlideshowMediaFileText.Text;
                    string currentFolder = GetCurrentPath();
                    var fileName = Path.GetFileName(PassthruSelectedSlideshowMediaFile_InternalProperty);
                    SelectedSlideshowMediaFile = Path.Combine(currentFolder, fileName);
                }
            }
        }

        /// <summary>
        /// Same mapping as the selected-file handler, applied to the active file.
        /// </summary>
        private void PassthruActiveSlideshowMediaFile_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (e.Property == TextBlock.TextProperty)
            {
                // Respond to a change in the PassthruActiveSlideshowMediaFileText.text value...
                if (PassthruActiveSlideshowMediaFileText.Text != PassthruActiveSlideshowMediaFile_InternalProperty)
                {
                    PassthruActiveSlideshowMediaFile_InternalProperty = PassthruActiveSlideshowMediaFileText.Text;
                    string currentFolder = GetCurrentPath();
                    var fileName = Path.GetFileName(PassthruActiveSlideshowMediaFile_InternalProperty);
                    ActiveSlideshowMediaFile = Path.Combine(currentFolder, fileName);
                }
            }
        }
        #endregion
    }
}
