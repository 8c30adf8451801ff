/*
 * Wraps a ListBox named CenteredLB in a user control and exposes its look and data as dependency
 * properties. Most of these have CLR wrappers that keep a private field and call SetValue only
 * when the value changes. ItemsSource and SelectedIndex go straight to the inner ListBox instead.
 * When the selection changes, ScrollIntoView asks the ListBox to center the selected item. It then
 * publishes a one-based position through SelectedItemIndex, which raises PropertyChanged rather
 * than being a dependency property.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ListBoxScrollCenterNS
{
    /// <summary>
    /// Interaction logic for SystemList.xaml
    /// </summary>
    public partial class SystemList : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// These fields hold only values assigned through the CLR setters, so the matching getters
        /// never see values that reach the dependency properties by other means, such as a binding
        /// or a style.
        /// </summary>
        private string _TextFormatProperty;
        private string _TextAlignmentProperty;
        private string _TextWrappingProperty;
        private string _TextTrimmingProperty;
        private Thickness _ItemMarginProperty;
        /// <summary>
        /// One-based position of the current selection; it stays 0 until the first selection
        /// change.
        /// </summary>
        private int _SelectedItemIndex;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Nothing is raised when there are no subscribers; only SelectedItemIndex calls this.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public SystemList()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Every property here is registered without metadata, so its default is the type default:
        /// null for strings, brushes and ItemsSource, a zero Thickness for ItemMargin and 0 for
        /// SelectedIndex.
        /// </summary>
        public static readonly DependencyProperty TextFormatProperty =
            DependencyProperty.Register("TextFormat", typeof(string), typeof(SystemList));

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(string), typeof(SystemList));

        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register("TextWrapping", typeof(string), typeof(SystemList));

        public static readonly DependencyProperty TextTrimmingProperty =
            DependencyProperty.Register("TextTrimming", typeof(string), typeof(SystemList));

        public static readonly DependencyProperty SelectedItemBackgroundColorProperty =
            DependencyProperty.Register("SelectedItemBackgroundColor", typeof(Brush), typeof(SystemList));

        public static readonly DependencyProperty SelectedItemForegroundColorProperty =
            DependencyProperty.Register("SelectedItemForegroundColor", typeof(Brush), typeof(SystemList));

        public static readonly DependencyProperty SelectedItemEffectColorProperty =
            DependencyProperty.Register("SelectedItemEffectColor", typeof(Brush), typeof(SystemList));

        public static readonly DependencyProperty ItemMarginProperty =
            DependencyProperty.Register("ItemMargin", typeof(Thickness), typeof(SystemList));

        /// <summary>
        /// Registered as object, but the setter casts to IEnumerable, so assigning a non-enumerable
        /// value through the CLR property throws InvalidCastException.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(SystemList));

        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(SystemList));

        public string TextFormat
        {
            get { return _TextFormatProperty; }
            set
            {
                // String equality means assigning the same text again skips SetValue and raises no
                // dependency property change.
                if (_TextFormatProperty != value)
                {
                    _TextFormatProperty = value;
                    SetValue(TextFormatProperty, value);
                }
            }
        }

        public string TextAlignment
        {
            get { return _TextAlignmentProperty; }
            set
            {
                if (_TextAlignmentProperty != value)
                {
                    _TextAlignmentProperty = value;
                    SetValue(TextAlignmentProperty, value);
                }
            }
        }

        public string TextWrapping
        {
            get { return _TextWrappingProperty; }
            set
            {
                if (_TextWrappingProperty != value)
                {
                    _TextWrappingProperty = value;
                    SetValue(TextWrappingProperty, value);
                }
            }
        }

        public string TextTrimming
        {
            get { return _TextTrimmingProperty; }
            set
            {
                if (_TextTrimmingProperty != value)
                {
                    _TextTrimmingProperty = value;
                    SetValue(TextTrimmingProperty, value);
                }
            }
        }

        /// <summary>
        /// Unlike the string properties, the brushes have no field and read the dependency property
        /// directly, so values supplied by bindings are visible here.
        /// </summary>
        public System.Windows.Media.Brush SelectedItemBackgroundColor
        {
            get { return (Brush)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }

        public System.Windows.Media.Brush SelectedItemForegroundColor
        {
            get { return (Brush)GetValue(SelectedItemForegroundColorProperty); }
            set { SetValue(SelectedItemForegroundColorProperty, value); }
        }

        public System.Windows.Media.Brush SelectedItemEffectColor
        {
            get { return (Brush)GetValue(SelectedItemEffectColorProperty); }
            set { SetValue(SelectedItemEffectColorProperty, value); }
        }

        public Thickness ItemMargin
        {
            get { return _ItemMarginProperty; }
            set
            {
                // Thickness compares all four sides by value, so an equal margin built anew does
                // not trigger SetValue.
                if (_ItemMarginProperty != value)
                {
                    _ItemMarginProperty = value;
                    SetValue(ItemMarginProperty, value);
                }
            }
        }

        /// <summary>
        /// The wrapped ListBox owns the real source; the getter reads it back. A value set by a
        /// binding reaches the ListBox through its ItemsSource binding in the XAML.
        /// </summary>
        public object ItemsSource
        {
            get { return CenteredLB.ItemsSource; }
            set
            {
                // Because the property type is object, this check compares references; a different
                // collection with the same items is still assigned.
                if (CenteredLB.ItemsSource != value)
                {
                    CenteredLB.ItemsSource = (IEnumerable)value;
                    SetValue(ItemsSourceProperty, value);
                }
            }
        }

        /// <summary>
        /// There is no equality check, so every assignment is forwarded to the ListBox and recorded
        /// in the dependency property.
        /// </summary>
        public int SelectedIndex
        {
            get { return CenteredLB.SelectedIndex; }
            set
            {
                CenteredLB.SelectedIndex = value;
                SetValue(SelectedIndexProperty, value);
            }
        }
        /// <summary>
        /// Observers get this value through INotifyPropertyChanged, and an unchanged value raises
        /// no event.
        /// </summary>
        public int SelectedItemIndex
        {
            get { return _SelectedItemIndex; }
            set
            {
                if (_SelectedItemIndex != value)
                {
                    _SelectedItemIndex = value;
                    this.NotifyPropertyChanged("SelectedItemIndex");
                }
            }
        }

        /// <summary>
        /// Centering runs before the index update, so listeners to SelectedItemIndex see a list
        /// already scrolled to the new item.
        /// </summary>
        private void ScrollIntoView(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CenteredLB.ScrollToCenterOfView(CenteredLB.SelectedItem);
            // Converts to one-based: selecting the third item gives SelectedIndex 2, so 3 is
            // stored; clearing the selection gives -1, so 0 is stored.
            SelectedItemIndex = CenteredLB.SelectedIndex + 1;
        }
    }
}
