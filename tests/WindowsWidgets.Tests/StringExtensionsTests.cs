/*
 * Checks with xUnit that ToEnum parses a name such as "Home" into the matching Symbol value.
 */
using Windows.UI.Xaml.Controls;
using WindowsWidgets.Standard.Common.Utilities.Extensions;
using Xunit;

namespace WindowsWidgets.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void ToEnum_TurnsTheNavigationBrowserItemSymbolIntoASymbol()
        {
            Assert.Equal(Symbol.Home, "Home".ToEnum<Symbol>());
        }
    }
}
