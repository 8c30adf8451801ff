/*
 * Keeps a list of thumbnail items and the styling values for the selected item, and refreshes each
 * item's image from platform and game lookups. Refresh only stores the platform view, game view,
 * paths and video priorities in fields and starts a 10 ms DispatcherTimer. The work happens in
 * MYtimer_Tick, which stops the timer, walks ItemsSource and writes each matched game's front
 * image path into the item. Refresh stops and restarts the timer, so several calls within one
 * interval collapse into a single pass that uses the arguments of the last call. Every public
 * property raises PropertyChanged only when the new value differs from the stored one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Threading;

namespace COMMUNITY_Theme_Creator_Library
{
    public partial class UCThumbnailList : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private object _ItemsSource;
        /// <summary>
        /// The value is compared by reference, so assigning the same collection instance again
        /// raises no notification even if its contents changed. While it is null, Refresh returns
        /// early and no pass runs.
        /// </summary>
        public object? ItemsSource
        {
            get
            {
                return _ItemsSource;
            }

            set
            {
                if (_ItemsSource != value)
                {
                    _ItemsSource = value;
                    NotifyPropertyChanged("ItemsSource");
                }
            }
        }

        /// <summary>
        /// Starts at -1, with no item selected. The setter does not check the value against
        /// ItemsSource, so any int is stored.
        /// </summary>
        private int _SelectedIndex = -1;
        public int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }

            set
            {
                if (_SelectedIndex != value)
                {
                    _SelectedIndex = value;
                    NotifyPropertyChanged("SelectedIndex");
                }
            }
        }

        /// <summary>
        /// The selected-item brushes, border thickness, corner radius and content margin all start
        /// transparent or zero, so no selection styling shows until they are set.
        /// </summary>
        private Brush _SelectedItemBackColor = new SolidColorBrush(Colors.Transparent);
        public Brush SelectedItemBackColor
        {
            get
            {
                return _SelectedItemBackColor;
            }

            set
            {
                if (_SelectedItemBackColor != value)
                {
                    _SelectedItemBackColor = value;
                    NotifyPropertyChanged("SelectedItemBackColor");
                }
            }
        }

        private Brush _SelectedItemBorderColor = new SolidColorBrush(Colors.Transparent);
        public Brush SelectedItemBorderColor
        {
            get
            {
                return _SelectedItemBorderColor;
            }

            set
            {
                if (_SelectedItemBorderColor != value)
                {
                    _SelectedItemBorderColor = value;
                    NotifyPropertyChanged("SelectedItemBorderColor");
                }
            }
        }

        private Thickness _SelectedItemBorderThickness = new Thickness(0, 0, 0, 0);
        public Thickness SelectedItemBorderThickness
        {
            get
            {
                return _SelectedItemBorderThickness;
            }

            set
            {
                if (_SelectedItemBorderThickness != value)
                {
                    _SelectedItemBorderThickness = value;
                    NotifyPropertyChanged("SelectedItemBorderThickness");
                }
            }
        }

        private CornerRadius _SelectedItemBorderCornerRadius = new CornerRadius(0, 0, 0, 0);
        public CornerRadius SelectedItemBorderCornerRadius
        {
            get
            {
                return _SelectedItemBorderCornerRadius;
            }

            set
            {
                if (_SelectedItemBorderCornerRadius != value)
                {
                    _SelectedItemBorderCornerRadius = value;
                    NotifyPropertyChanged("SelectedItemBorderCornerRadius");
                }
            }
        }

        private Thickness _SelectedItemContentMargin = new Thickness(0, 0, 0, 0);
        public Thickness SelectedItemContentMargin
        {
            get
            {
                return _SelectedItemContentMargin;
            }

            set
            {
                if (_SelectedItemContentMargin != value)
                {
                    _SelectedItemContentMargin = value;
                    NotifyPropertyChanged("SelectedItemContentMargin");
                }
            }
        }

        private double _ItemContentScale;
        /// <summary>
        /// Starts at 0.0 because its field is never initialised.
        /// </summary>
        public double ItemContentScale
        {
            get
            {
                return _ItemContentScale;
            }

            set
            {
                if (_ItemContentScale != value)
                {
                    _ItemContentScale = value;
                    NotifyPropertyChanged("ItemContentScale");
                }
            }
        }

        /// <summary>
        /// Used as a one-shot timer: Refresh starts it and every tick stops it at once, so each
        /// Refresh gives at most one pass.
        /// </summary>
        readonly DispatcherTimer MYtimer = new DispatcherTimer();

        /// <summary>
        /// These hold the arguments of the last Refresh that got past its null checks, and the next
        /// tick reads them. When Refresh returns early they keep their earlier values.
        /// </summary>
        private object? _OCPlatformsView;
        private object? _OCGamesView;
        private string _LBpath = "";
        private string _ThemeName = "";
        private string _ThemeBigBoxImagePath = "";
        private string _VideoTypePriorities = "";

        public UCThumbnailList()
        {
            InitializeComponent();
            MYtimer.Tick += new EventHandler(MYtimer_Tick);
            MYtimer.Interval = TimeSpan.FromMilliseconds(10);
            // Keeps the new timer idle, so no pass runs before the first Refresh.
            MYtimer.Stop();
        }

        private void ThumbnailList_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region Methods
        public void Refresh(object? pOCPlatformsView, object? pOCGamesView, string pLBpath, string pThemeName, string pThemeBigBoxImagePath, string pVideoTypePriorities)
        {
            // Stopping first cancels a pass queued by an earlier call. The pass stays cancelled if
            // this call then returns early because ItemsSource or either view is null.
            MYtimer.Stop();
            if (_ItemsSource == null || pOCPlatformsView == null || pOCGamesView == null) { return; }

            _OCPlatformsView = pOCPlatformsView;
            _OCGamesView = pOCGamesView;
            _LBpath = pLBpath;
            _ThemeName = pThemeName;
            _ThemeBigBoxImagePath = pThemeBigBoxImagePath;
            _VideoTypePriorities = pVideoTypePriorities;

            // Defers the pass to the dispatcher. A second Refresh within 10 ms restarts the wait
            // and replaces the stored arguments.
            MYtimer.Start();
        }

        /// <summary>
        /// One pass for each Refresh: resolves each listed game's media and shows its box front.
        /// An item whose platform or game is not found keeps its Image.
        /// </summary>
        private void MYtimer_Tick(object sender, EventArgs e)
        {
            // Stopping here makes the repeating DispatcherTimer run this handler once per Refresh.
            MYtimer.Stop();
            // An ItemsSource that is not enumerable, such as a single object, ends the pass
            // without changing anything.
            if (_ItemsSource is not System.Collections.IEnumerable items) { return; }

            foreach (object entry in items)
            {
                // Entries of any other type are skipped.
                if (entry is DataModel.ThumbnailImagelist item)
                {
                    DataModel.PlatformDetails platform = DataModel.PlatformDetails_RetrieveInformation(_OCPlatformsView, item.Platform);
                    DataModel.GameDetails game = DataModel.GameDetails_RetrieveInformation(_OCGamesView, item.ID);
                    // Both lookups must succeed; otherwise the item keeps its current Image.
                    if (platform != null && game != null)
                    {
                        // This call resolves the paths on the game object, so FrontImagePath must
                        // be read after it.
                        DataModel.GameDetails_UpdatePaths(platform, game, _LBpath, _ThemeName, _ThemeBigBoxImagePath, _VideoTypePriorities);
                        item.Image = game.FrontImagePath;
                    }
                }
            }
        }
        #endregion

    }
}
