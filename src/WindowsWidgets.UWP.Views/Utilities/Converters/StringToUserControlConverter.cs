/*
 * Turns a type name into a new UserControl for bindings: the bound string is matched against the
 * types defined in this converter's own assembly, and the first match is created through its
 * parameterless constructor. A null value gives null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace WindowsWidgets.UWP.Views.Utilities.Converters
{
    public class StringToUserControlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value != null)
            {
                var currentAssembly = typeof(StringToUserControlConverter).GetTypeInfo().Assembly;
                // The named group captures the assembly's simple name, which is the part of
                // FullName before ", Version". It is then appended to the type pattern below.
                var assemblyName = Regex.Match(
                    currentAssembly.FullName,
                    @"(?<ASSEMBLY>.*), Version"
                ).Groups["ASSEMBLY"];
                // The pattern matches an assembly-qualified name containing ".{value}, {assembly
                // name}", so a value of "ClockWidget" picks a type such as
                // Any.Namespace.ClockWidget in this assembly, whatever its namespace. The value is
                // inserted into the pattern as written, so any regex characters in it act as
                // pattern syntax.
                return (UserControl)Activator.CreateInstance(
                    currentAssembly
                    .DefinedTypes
                    .FirstOrDefault(
                        p => Regex.IsMatch(
                            p.AssemblyQualifiedName,
                            @"(?<ASSEMBLYPATH>.*)\." + $"{value.ToString()}, {assemblyName.ToString()}"
                )).AsType());
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
