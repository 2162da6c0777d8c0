/*
 * Turns a bound bool into the label Main or Sub, and reads the converter parameter when the value
 * is null; ConvertBack returns true whatever the text.
 */
using System;
using System.Globalization;
using System.Reflection.Emit;
using Xamarin.Forms;
namespace ValteTo.Views
{
    public class BoolToStreamTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool flag = true;
            if (value != null)
            {
                flag = (bool)value;
            }
            else if (value == null && parameter != null)
            {
                // The parameter must be a boxed bool, because unboxing a string such as "false"
                // throws InvalidCastException.
                flag = (bool)parameter;
            }

            return flag ? "Main" : "Sub";

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
