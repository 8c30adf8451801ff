/*
 * Draws the SVG file named by PathName's text into a bitmap and shows it in RenderedImage, or
 * clears the image when the path names no existing file. The bitmap reaches WPF through an icon
 * handle that is freed once the BitmapSource exists.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Svg;

namespace COMMUNITY_Theme_Creator_Library
{
    public partial class UCSvgImage : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Registered string property; the rendering code reads PathName.Text rather than this
        /// value.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SourceProperty = System.Windows.DependencyProperty.Register("Source", typeof(string), typeof(UCSvgImage));

        public string Source
        {
            get
            {
                return GetValue(SourceProperty) as string;
            }

            set
            {
                SetValue(SourceProperty, value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The Uri of the SVG file shown, or null when Source names no existing file.
        /// </summary>
        Uri _Source;

        /// <summary>
        /// Frees the icon handle that Bitmap.GetHicon allocates; without it each update would leave
        /// a GDI handle behind.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public UCSvgImage()
        {
            InitializeComponent();
        }
        private void PathName_Updated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            if (e.Property == TextBlock.TextProperty)
            {
                // An existing file is drawn to a bitmap and shown, keeping its transparency
                // through an icon handle; any other path clears the image.
                if (System.IO.File.Exists(PathName.Text))
                {
                    _Source = new Uri(System.IO.Path.GetFullPath(PathName.Text));
                    // The System.Drawing bitmap is disposed at the end of the block, after the
                    // BitmapSource has been built from it.
                    using (System.Drawing.Bitmap bitmap = SvgDocument.Open(PathName.Text).Draw())
                    {
                        IntPtr hIcon = bitmap.GetHicon();
                        RenderedImage.Source = Imaging.CreateBitmapSourceFromHIcon(hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        DestroyIcon(hIcon);
                    }
                }
                else
                {
                    // A missing file clears both the stored Uri and the shown image, so an old
                    // picture does not remain after the path changes.
                    _Source = null;
                    RenderedImage.Source = null;
                }
            }
        }
    }
}
