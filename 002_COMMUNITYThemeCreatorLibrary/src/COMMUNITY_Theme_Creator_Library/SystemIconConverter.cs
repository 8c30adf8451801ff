/*
 * Turns the converter parameter into a WPF image of the System.Drawing.SystemIcons property it
 * names, such as "Warning", found by reflection. An unknown name finds no property, so the call
 * throws. Converting back is not supported.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace COMMUNITY_Theme_Creator_Library
{
    public class SystemIconConverter : IValueConverter
    {
        public object Convert(object value, Type type, object parameter, CultureInfo culture)
        {
            return Imaging.CreateBitmapSourceFromHIcon(
                ((Icon)typeof(SystemIcons).GetProperty(parameter.ToString(), BindingFlags.Public | BindingFlags.Static).GetValue(null, null)).Handle,
                System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }

        public object ConvertBack(object value, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
