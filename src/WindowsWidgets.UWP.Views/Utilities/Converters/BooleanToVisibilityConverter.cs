/*
 * Maps a bound value to Visibility for one-way XAML bindings: the value is read as a boolean,
 * optionally inverted, and true gives Visible while false gives Collapsed.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace WindowsWidgets.UWP.Views.Utilities.Converters
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public bool IsReversed { get; set; }
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // A null value reads as false, so it gives Collapsed unless IsReversed is set.
            bool isVisible = System.Convert.ToBoolean(value);
            if (IsReversed)
                isVisible = !isVisible;
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }
}
