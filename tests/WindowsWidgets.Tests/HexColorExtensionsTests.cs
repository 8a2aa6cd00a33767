/*
 * Checks with xUnit that ConvertToColor reads an eight-digit hex string with alpha first, uses FF
 * as alpha for six digits, and gives opaque black for null, and that ConvertToHex writes the color
 * back.
 */
using Windows.UI;
using WindowsWidgets.UWP.Views.Utilities.Extensions.Controls;
using Xunit;

namespace WindowsWidgets.Tests
{
    public class HexColorExtensionsTests
    {
        [Fact]
        public void ConvertToColor_ReadsAlphaFromEightDigits()
        {
            // In "#80123456", the first pair 80 is the alpha, then 12, 34 and 56 are red, green
            // and blue.
            Assert.Equal(Color.FromArgb(0x80, 0x12, 0x34, 0x56), "#80123456".ConvertToColor());
        }

        [Fact]
        public void ConvertToColor_TakesAlphaFFForSixDigits()
        {
            Assert.Equal(Color.FromArgb(0xFF, 0x12, 0x34, 0x56), "#123456".ConvertToColor());
        }

        [Fact]
        public void ConvertToColor_GivesOpaqueBlackForNull()
        {
            Assert.Equal(Color.FromArgb(0xFF, 0, 0, 0), ((string)null).ConvertToColor());
        }

        [Fact]
        public void ConvertToHex_WritesTwoDigitsForEachChannel()
        {
            Assert.Equal("#0A0B1C2D", Color.FromArgb(0x0A, 0x0B, 0x1C, 0x2D).ConvertToHex());
        }
    }
}
