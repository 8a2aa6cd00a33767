/*
 * Checks with xUnit that BooleanToVisibilityConverter maps true to Visible and false to Collapsed,
 * and that setting IsReversed swaps these two results.
 */
using Windows.UI.Xaml;
using WindowsWidgets.UWP.Views.Utilities.Converters;
using Xunit;

namespace WindowsWidgets.Tests
{
    public class BooleanToVisibilityConverterTests
    {
        [Fact]
        public void Convert_ShowsTrueAndCollapsesFalse()
        {
            var converter = new BooleanToVisibilityConverter();

            Assert.Equal(Visibility.Visible, converter.Convert(true, typeof(Visibility), null, null));
            Assert.Equal(Visibility.Collapsed, converter.Convert(false, typeof(Visibility), null, null));
        }

        [Fact]
        public void Convert_WhenReversed_CollapsesTrueAndShowsFalse()
        {
            // IsReversed is set in the initializer before any Convert call, so both assertions
            // below run against the swapped mapping.
            var converter = new BooleanToVisibilityConverter { IsReversed = true };

            Assert.Equal(Visibility.Collapsed, converter.Convert(true, typeof(Visibility), null, null));
            Assert.Equal(Visibility.Visible, converter.Convert(false, typeof(Visibility), null, null));
        }
    }
}
