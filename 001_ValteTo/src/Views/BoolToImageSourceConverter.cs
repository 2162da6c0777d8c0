/*
 * Turns a bound bool into one of two image file names, and uses the converter parameter when the
 * value is null; ConvertBack ignores its input and returns true.
 */
using System;
using System.Globalization;
using System.Reflection.Emit;
using Xamarin.Forms;
namespace ValteTo.Views
{
    public class BoolToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // When the value and the parameter are both null, this default stays true and the y
            // image is returned.
            bool flag = true;
            if (value != null)
            {
                flag = (bool)value;
            }
            else if (value == null && parameter != null)
            {
                flag = (bool)parameter;
            }

            return flag ? "channel_state_y.png" : "channel_state_n.png";

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
