using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace COMMUNITY_Theme_Creator_Library
{
    public partial class UCSvgImage : UserControl, INotifyPropertyChanged
    {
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
        /// _Source is not read or written by any code shown here.
        /// </summary>
        Uri _Source;

        public UCSvgImage()
        {
            InitializeComponent();
        }
        private void PathName_Updated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            if (e.Property == TextBlock.TextProperty)
            {
                // The result of File.Exists is discarded, so a change to Source has no effect on
                // this control.
                System.IO.File.Exists(PathName.Text);
            }
        }
    }
}
