using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace COMMUNITY_Theme_Creator_Library
{
    /// <summary>
    /// Computes a margin that places an element just outside the visible area. values are width,
    /// height, side ("L", "T", "R" or "B") and the element's current position as a double.
    /// </summary>
    public class OffscreenPositionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or empty entry among the four values gives null.
            if (string.IsNullOrEmpty(values[0]?.ToString()) || string.IsNullOrEmpty(values[1]?.ToString()) || string.IsNullOrEmpty(values[2]?.ToString()) || string.IsNullOrEmpty(values[3]?.ToString())) { return null; }
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue || values[3] == DependencyProperty.UnsetValue)
            {
                return "";
            }
            // Numbers are read and written with "." decimals, whatever the thread's culture.
            string ReturnedWidth = System.Convert.ToString(values[0], CultureInfo.InvariantCulture);
            string ReturnedHeight = System.Convert.ToString(values[1], CultureInfo.InvariantCulture);
            string SideToMoveOffScreen = values[2].ToString();

            double MaximumHeightOrWidth;
            double ParsedWidth;
            double ElementPosition;

            try
            {
                ParsedWidth = double.Parse(ReturnedWidth, CultureInfo.InvariantCulture);
                MaximumHeightOrWidth = double.Parse(ReturnedHeight, CultureInfo.InvariantCulture);
                // values[3] must already be a boxed double; any other type falls into the catch
                // and gives "".
                ElementPosition = (double)values[3];
            }
            catch
            {
                return "";
            }

            // The larger of width and height is used for every side, so one distance works for
            // both axes.
            if (MaximumHeightOrWidth < ParsedWidth) { MaximumHeightOrWidth = ParsedWidth; }
            double CalculatedMargins = 0;
            switch (SideToMoveOffScreen)
            {
                case "L": //left side of the element, move the element off screen to the left
                    // Left and top move the element to minus twice the size. For example, 800x600
                    // gives -1600.
                    CalculatedMargins = 0 - (MaximumHeightOrWidth * 2);
                    break;
                case "T": //top side of the element, move the element off screen to the top
                    CalculatedMargins = 0 - (MaximumHeightOrWidth * 2);
                    break;
                case "R": //right side of the element, move the element off screen to the right
                    // Right and bottom offset from the current position by one size. For example,
                    // position 100 with 800x600 gives 900. An unknown side gives "0".
                    CalculatedMargins = ElementPosition + (MaximumHeightOrWidth * 1);
                    break;
                case "B": //bottom side of the element, move the element off screen to the bottom
                    CalculatedMargins = ElementPosition + (MaximumHeightOrWidth * 1);
                    break;
                default:
                    break;
            }
            return CalculatedMargins.ToString(CultureInfo.InvariantCulture);
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { value, Binding.DoNothing };
        }
    }
}
