using System;
using Windows.UI;

namespace WindowsWidgets.UWP.Views.Utilities.Extensions.Controls
{
    /// <summary>
    /// The class which holds the extensions of the hexadecimal displays.
    /// </summary>
    public static class HexColorExtensions
    {
        /// <summary>
        /// Converts a hexadecimal string into a Runtime color.
        /// </summary>
        /// <param name="hex">The hexadecimal to convert in string form.</param>
        /// <returns>Returns a runtime color.</returns>
        public static Color ConvertToColor(this string hex)
        {
            Color c;
            // A null string gives opaque black.
            if (hex != null)
            {
                string cleanString = hex.Replace("#", string.Empty);
                // Six digits are read as RRGGBB with full alpha, and eight as AARRGGBB. For
                // example, "#80FF0000" gives A=128, R=255, G=0, B=0. ConvertToHex always writes
                // the eight-digit form, so its output parses back here.
                byte a = 255;
                int start = 0;
                //Getting alpha pieces.
                if (cleanString.Length == 8)
                {
                    // Two hex digits are at most 255, so the byte cast keeps the whole value.
                    a = (byte)Convert.ToUInt32(cleanString.Substring(0, 2), 16);
                    start = 2;
                }
                //Getting colors
                byte r = (byte)Convert.ToUInt32(cleanString.Substring(start, 2), 16);
                // The offsets shift by start. With alpha, red is at 2, green at 4 and blue at 6.
                byte g = (byte)Convert.ToUInt32(cleanString.Substring(2 + start, 2), 16);
                byte b = (byte)Convert.ToUInt32(cleanString.Substring(4 + start, 2), 16);
                c = Color.FromArgb(a, r, g, b);
            }
            else
                c = Color.FromArgb(255, 0, 0, 0);
            return c;
        }

        /// <summary>
        /// Converts a runtime colors into a hexadecimal string.
        /// </summary>
        /// <param name="color">The color to convert into hexadecimal string.</param>
        /// <returns>Returns a hexadecimal string.</returns>
        public static string ConvertToHex(this Color color)
        {
            //Alpha, Red, Green, Blue, Hex
            return string.Format("#{0}{1}{2}{3}",
                color.A.ToString("X").Length == 1 ? string.Format("0{0}", color.A.ToString("X")) : color.A.ToString("X"),
                color.R.ToString("X").Length == 1 ? string.Format("0{0}", color.R.ToString("X")) : color.R.ToString("X"),
                color.G.ToString("X").Length == 1 ? string.Format("0{0}", color.G.ToString("X")) : color.G.ToString("X"),
                color.B.ToString("X").Length == 1 ? string.Format("0{0}", color.B.ToString("X")) : color.B.ToString("X"));
        }
    }
}
