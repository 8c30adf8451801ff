using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace COMMUNITY_Theme_Creator_Library
{
    /// <summary>
    /// Turns text into a brush. A single value such as "Red" is returned as that string for WPF to
    /// convert. "L:sx:sy:ex:ey;off:color:off:color..." gives a linear gradient, and
    /// "R:ox:oy:rx:ry;..." gives a radial gradient centred at 0.5,0.5.
    /// </summary>
    public class TextToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string SolidColor = "Transparent";
            // The value must be a string; null gives the transparent default, and other types
            // fail at the cast below.
            if (string.IsNullOrEmpty(value?.ToString())) { return SolidColor; }

            string[] parameters = ((string)value).Split(';');
            if (parameters.Count() == 1)
            {
                SolidColor = (string)value;

                return SolidColor; //just a solid value was sent, return that color without any extra calculations
            }

            LinearGradientBrush GradientColor = new LinearGradientBrush(); //preset with no background
            RadialGradientBrush CircleColor = new RadialGradientBrush(); //preset with no background

            string[] TypeAndCoords = parameters[0].Split(':');
            string[] ColorAndPositions;

            switch (TypeAndCoords[0]) //set background type and center of shape
            {
                case "L": //expect("L:startX:startY:EndX:EndY")
                    GradientColor.StartPoint = new Point(double.Parse(TypeAndCoords[1], CultureInfo.InvariantCulture), double.Parse(TypeAndCoords[2], CultureInfo.InvariantCulture)); //from.x, from.y 
                    GradientColor.EndPoint = new Point(double.Parse(TypeAndCoords[3], CultureInfo.InvariantCulture), double.Parse(TypeAndCoords[4], CultureInfo.InvariantCulture)); //to.x, to.y
                    break;
                case "R": //expect("R:originX:originY:radiusX:radiusY")
                    CircleColor.GradientOrigin = new Point(double.Parse(TypeAndCoords[1], CultureInfo.InvariantCulture), double.Parse(TypeAndCoords[2], CultureInfo.InvariantCulture)); //origin().x, origin().y
                    CircleColor.Center = new Point(0.5, 0.5); //set to center 50%, 50% by default
                    CircleColor.RadiusX = double.Parse(TypeAndCoords[3], CultureInfo.InvariantCulture); //focused.x, radiusX, 
                    CircleColor.RadiusY = double.Parse(TypeAndCoords[4], CultureInfo.InvariantCulture); //focused.y, radiusY
                    break;
            }

            //second string creates the positions base upon an even set of numbers "50:168,168,168:100:154,64,37"
            ColorAndPositions = parameters[1].Split(':');
            // The stops are read as offset/colour pairs; a last offset without a colour is skipped.
            for (int i = 0; i + 1 < ColorAndPositions.Count(); i += 2)
            {
                GradientStop GradientStopColor = new GradientStop()
                {
                    Offset = double.Parse(ColorAndPositions[i], CultureInfo.InvariantCulture),
                    Color = (Color)ColorConverter.ConvertFromString(ColorAndPositions[i + 1])
                };

                switch (TypeAndCoords[0]) //set background type and center of shape
                {
                    case "L":
                        GradientColor.GradientStops.Add(GradientStopColor);
                        break;
                    case "R":
                        CircleColor.GradientStops.Add(GradientStopColor);
                        break;
                    default:
                        break;
                }
            }

            switch (TypeAndCoords[0])
            {
                case "L":
                    return GradientColor;
                case "R":
                    return CircleColor;
                default:
                    // An unrecognised type prefix returns a linear brush with default points that
                    // still holds no stops.
                    return GradientColor;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
