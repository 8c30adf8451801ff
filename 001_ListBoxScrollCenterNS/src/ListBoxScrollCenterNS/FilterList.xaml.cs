/*
 * Wraps an inner ListBox named CenteredLB as a user control that keeps its selected item centred
 * in view. Text and styling settings are dependency properties that the control's XAML can bind
 * to, while ItemsSource and SelectedIndex read and write the inner list directly. On each
 * selection change, ScrollIntoView centres the item through ScrollToCenterOfView and publishes a
 * one-based SelectedItemIndex through PropertyChanged. When the list loads, its selection is
 * cleared and restored so that selection handlers run again for the initial item.
 */
namespace ListBoxScrollCenterNS
{
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for FilterList.xaml 
    /// </summary>
    public partial class FilterList : UserControl, INotifyPropertyChanged
    {
        #region INPC
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property and does nothing when no handler is
        /// attached. Only SelectedItemIndex uses it; the dependency properties report changes
        /// through the property system.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public FilterList()
        {
            this.InitializeComponent();
        }

        #region Properties

        public static readonly DependencyProperty TextFormatProperty =
        DependencyProperty.Register("TextFormat", typeof(string), typeof(FilterList));
        private string _TextFormatProperty;
        /// <summary>
        /// The getter answers from the private field. The setter writes the field and the
        /// dependency property only when the value differs from the field, so a repeated assignment
        /// is ignored.
        /// </summary>
        public string TextFormat
        {
            get { return _TextFormatProperty; }
            set
            {
                if (_TextFormatProperty != value)
                {
                    _TextFormatProperty = value;
                    this.SetValue(TextFormatProperty, value);
                }
            }
        }


        public static readonly DependencyProperty TextAlignmentProperty =
        DependencyProperty.Register("TextAlignment", typeof(string), typeof(FilterList));
        private string _TextAlignmentProperty;
        public string TextAlignment
        {
            get { return _TextAlignmentProperty; }
            set
            {
                if (_TextAlignmentProperty != value)
                {
                    _TextAlignmentProperty = value;
                    this.SetValue(TextAlignmentProperty, value);
                }
            }
        }


        public static readonly DependencyProperty TextWrappingProperty =
        DependencyProperty.Register("TextWrapping", typeof(string), typeof(FilterList));
        private string _TextWrappingProperty;
        public string TextWrapping
        {
            get { return _TextWrappingProperty; }
            set
            {
                if (_TextWrappingProperty != value)
                {
                    _TextWrappingProperty = value;
                    this.SetValue(TextWrappingProperty, value);
                }
            }
        }


        public static readonly DependencyProperty TextTrimmingProperty =
        DependencyProperty.Register("TextTrimming", typeof(string), typeof(FilterList));
        private string _TextTrimmingProperty;
        public string TextTrimming
        {
            get { return _TextTrimmingProperty; }
            set
            {
                if (_TextTrimmingProperty != value)
                {
                    _TextTrimmingProperty = value;
                    this.SetValue(TextTrimmingProperty, value);
                }
            }
        }


        public static readonly DependencyProperty SelectedItemBackgroundColorProperty =
        DependencyProperty.Register("SelectedItemBackgroundColor", typeof(Brush), typeof(FilterList));
        /// <summary>
        /// The selection brushes have no private field: get and set go straight to the dependency
        /// property store, so a value set by binding or style is what the getter returns.
        /// </summary>
        public Brush SelectedItemBackgroundColor
        {
            get { return (Brush)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }


        public static readonly DependencyProperty SelectedItemForegroundColorProperty =
        DependencyProperty.Register("SelectedItemForegroundColor", typeof(Brush), typeof(FilterList));
        public Brush SelectedItemForegroundColor
        {
            get { return (Brush)GetValue(SelectedItemForegroundColorProperty); }
            set { SetValue(SelectedItemForegroundColorProperty, value); }
        }


        public static readonly DependencyProperty SelectedItemEffectColorProperty =
        DependencyProperty.Register("SelectedItemEffectColor", typeof(Brush), typeof(FilterList));
        public Brush SelectedItemEffectColor
        {
            get { return (Brush)GetValue(SelectedItemEffectColorProperty); }
            set { SetValue(SelectedItemEffectColorProperty, value); }
        }


        public static readonly DependencyProperty ItemMarginProperty =
        DependencyProperty.Register("ItemMargin", typeof(Thickness), typeof(FilterList));
        private Thickness _ItemMarginProperty;
        /// <summary>
        /// Thickness is a struct, so the inequality check compares all four sides. The field starts
        /// at zero on every side.
        /// </summary>
        public Thickness ItemMargin
        {
            get { return _ItemMarginProperty; }
            set
            {
                if (_ItemMarginProperty != value)
                {
                    _ItemMarginProperty = value;
                    this.SetValue(ItemMarginProperty, value);
                }
            }
        }


        public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(object), typeof(FilterList));
        /// <summary>
        /// Reads and writes the inner list's ItemsSource directly, and the dependency property only
        /// mirrors the value. The setter casts to IEnumerable, so a non-null value that isn't
        /// enumerable throws InvalidCastException, while null clears the list.
        /// </summary>
        public object ItemsSource
        {
            get { return CenteredLB.ItemsSource; }
            set
            {
                if (CenteredLB.ItemsSource != value)
                {
                    CenteredLB.ItemsSource = (System.Collections.IEnumerable)value;
                    this.SetValue(ItemsSourceProperty, value);
                }
            }
        }


        public static readonly DependencyProperty SelectedIndexProperty =
        DependencyProperty.Register("SelectedIndex", typeof(int), typeof(FilterList));
        /// <summary>
        /// Unlike the text properties, this has no equality check. The getter reads the inner list,
        /// so it also reflects selections the user makes there.
        /// </summary>
        public int SelectedIndex
        {
            get { return CenteredLB.SelectedIndex; }
            set
            {
                CenteredLB.SelectedIndex = value;
                this.SetValue(SelectedIndexProperty, value);
            }
        }

        private int _SelectedItemIndex;
        /// <summary>
        /// One-based position of the selected item, set by ScrollIntoView. A change raises
        /// PropertyChanged, so bindings to this plain property update.
        /// </summary>
        public int SelectedItemIndex
        {
            get { return _SelectedItemIndex; }
            set
            {
                if (_SelectedItemIndex != value)
                {
                    _SelectedItemIndex = value;
                    NotifyPropertyChanged("SelectedItemIndex");
                }
            }
        }
        #endregion
        /// <summary>
        /// Setting -1 and then the old index makes the list raise selection changes after it has
        /// loaded and generated containers. If the index was already -1, both assignments leave it
        /// unchanged and nothing is raised.
        /// </summary>
        private void CenteredLB_Loaded(object sender, RoutedEventArgs e)
        {
            int SelectedIndexValue = CenteredLB.SelectedIndex;
            CenteredLB.SelectedIndex = -1;
            CenteredLB.SelectedIndex = SelectedIndexValue;
        }

        /// <summary>
        /// Centres the newly selected item, then stores the one-based index: SelectedIndex 4 stores
        /// 5, and a cleared selection (-1) stores 0.
        /// </summary>
        private void ScrollIntoView(object sender, SelectionChangedEventArgs e)
        {
            CenteredLB.ScrollToCenterOfView(CenteredLB.SelectedItem);
            SelectedItemIndex = CenteredLB.SelectedIndex + 1;
        }
    }
}
