/*
 * Two one-way converters turn a numeric binding value into a padding string in
 * left,top,right,bottom order. One tenth of the value is scaled: TextItemPadding uses 3 for both
 * sides, TextItemPaddingUpDownOnly uses 0, and both use 0.75 above and 1.25 below.
 */
namespace ListBoxScrollCenterNS
{
    using System;
    using System.Windows.Data;
    using System.Windows;

    public class TextItemPadding : IValueConverter
    {
        /// <summary>
        /// Null, empty or unset input gives a fixed default. Other input is parsed with
        /// double.Parse under the current culture, so text that isn't a number throws
        /// FormatException. For example, 20 gives size 2 and "6,1.5,6,2.5".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string output = "";

            if (string.IsNullOrEmpty(value?.ToString()) || value == DependencyProperty.UnsetValue)
            {
                output = "2,0.75,2,1.25";
            }
            else
            {
                double size = (double.Parse(value.ToString()) * 0.1);
                double h = (3 * size);
                double v = (3 * size);
                double top = (0.75 * size);
                double bottom = (1.25 * size);

                string strH = h.ToString();
                string strV = v.ToString();
                string strTop = top.ToString();
                string strBottom = bottom.ToString();

                // Commas become dots so that a culture writing decimal commas still yields numbers
                // that don't clash with the comma delimiters.
                strH = strH.Replace(",", ".");
                strV = strV.Replace(",", ".");
                strTop = strTop.Replace(",", ".");
                strBottom = strBottom.Replace(",", ".");

                output = strH + "," + strTop + "," + strV + "," + strBottom;
            }

            return output;
        }

        /// <summary>
        /// Returns Binding.DoNothing, so a binding in the target-to-source direction leaves the
        /// source unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    public class TextItemPaddingUpDownOnly : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string output = "";

            if (string.IsNullOrEmpty(value?.ToString()) || value == DependencyProperty.UnsetValue)
            {
                output = "0,0.75,0,1.25";
            }
            else
            {
                // The sides are always zero, so 20 gives "0,1.5,0,2.5".
                double size = (double.Parse(value.ToString()) * 0.1);
                double h = (0 * size);
                double v = (0 * size);
                double top = (0.75 * size);
                double bottom = (1.25 * size);

                string strH = h.ToString();
                string strV = v.ToString();
                string strTop = top.ToString();
                string strBottom = bottom.ToString();

                strH = strH.Replace(",", ".");
                strV = strV.Replace(",", ".");
                strTop = strTop.Replace(",", ".");
                strBottom = strBottom.Replace(",", ".");

                output = strH + "," + strTop + "," + strV + "," + strBottom;
            }

            return output;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
