using System;

namespace WindowsWidgets.Standard.Common.Utilities.Extensions
{
    /// <summary>
    /// The class which holds the extensions of strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Converts the name of an enum value into that value.
        /// </summary>
        /// <typeparam name="T">The enum type.</typeparam>
        /// <param name="value">The name of the value, such as "Home".</param>
        /// <returns>Returns the enum value.</returns>
        public static T ToEnum<T>(this string value) where T : struct
        {
            // Matching is case-sensitive: "Home" gives Symbol.Home, but "home" throws
            // ArgumentException. A T that is not an enum also throws.
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
