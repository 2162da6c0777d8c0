using System;
using System.Globalization;
using Xamarin.Forms;

namespace ValteTo.Views
{
    public class IntegerToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            /* 여기에 이전 뷰로부터 들어온 값(value), 
               현재 뷰에서 매칭 시킨 타입(targetType),
               parameter,
               culture : 값의 언어 타입 
               을 이용하여 해당 뷰에 적용시킬 값들을 가공할 수 있다.
               */

            int flag = 0;
            if (value != null)
            {
                // This unboxing cast needs a boxed int, so a long or a string throws.
                flag = (int)value;
            }
            else if (value == null && parameter != null)
            {
                flag = (int)parameter;
            }

            // Only 1 maps to false; 0, negatives and any other number give true, so a null value
            // with no parameter also gives true.
            if (flag == 1)
                return false;
            else
                return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {

            bool flag = false;
            // With value and parameter both null, the flag stays false and 1 is returned.
            if (value != null)
            {
                flag = (bool)value;
            }
            else if (value == null && parameter != null)
            {
                flag = (bool)parameter;
            }

            // true gives 0 and false gives 1, so 0 and 1 round-trip but other inputs come back as
            // 0.
            if (flag)
                return 0;
            else
                return 1;

        }
    }
}
