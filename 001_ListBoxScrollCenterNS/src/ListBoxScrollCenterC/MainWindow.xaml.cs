using System.Windows;
using System.Windows.Controls;

namespace ListBoxScrollCenterC
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The window's layout is defined entirely in its XAML; InitializeComponent loads it.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();    
        }
    }
}
