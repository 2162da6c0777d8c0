/*
 * Turns a bound bool into an opacity, 1.0 for true and 0.5 for false, with the same fallback to
 * the parameter when the value is null; ConvertBack always returns true.
 */
using System;
using System.Globalization;
using System.Reflection.Emit;
using Xamarin.Forms;
namespace ValteTo.Views
{
    public class BoolToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // When the value and the parameter are both null, the result stays fully opaque at
            // 1.0.
            bool flag = true;
            if (value != null)
            {
                flag = (bool)value;
            }
            else if (value == null && parameter != null)
            {
                flag = (bool)parameter;
            }

            return flag ? 1.0 : 0.5;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
