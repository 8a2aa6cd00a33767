/*
 * Builds a file path for a binding by ignoring the bound value and instead joining, in order, the
 * Text of every item in the ItemsControl passed as the converter parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace WindowsWidgets.UWP.Views.Utilities.Converters
{
    public class PathCombineToSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            ItemsControl baseControl = parameter as ItemsControl;
            List<string> items = new List<string>();
            // Each item is expected to be a TextBlock, and its Text becomes one path segment, so
            // items "Assets" and "logo.png" combine to "Assets\logo.png".
            foreach(var item in baseControl.Items)
            {
                TextBlock textBlock = item as TextBlock;
                items.Add(textBlock.Text);
            }
            // With no items, the result is an empty string.
            if (items.Count > 0)
            {
                return System.IO.Path.Combine(items.ToArray());
            }
            else
                return string.Empty;
        }
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
