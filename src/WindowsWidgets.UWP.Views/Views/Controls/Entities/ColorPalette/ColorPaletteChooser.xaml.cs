/*
 * Backs a color swatch with a flyout picker and keeps HexColor, the swatch brush and the picker in
 * step. Setting HexColor, whether from a binding or from Done, runs OnHexColorChanged, which
 * paints the brush. Opening the flyout loads the brush color into the picker. Done writes the
 * picker color back as hex and closes the flyout, while Cancel only closes it and leaves HexColor
 * unchanged.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using WindowsWidgets.UWP.Views.Utilities.Extensions.Controls;

namespace WindowsWidgets.UWP.Views.Views.Controls.Entities.ColorPalette
{
    public sealed partial class ColorPaletteChooser : UserControl
    {
        /// <summary>
        /// Registered under the name HexColor with a null default, and the change callback fires
        /// only when the stored value actually changes.
        /// </summary>
        public static readonly DependencyProperty HexColorItemsProperty = DependencyProperty.Register(
                nameof(HexColor), typeof(string), typeof(ColorPaletteChooser), new PropertyMetadata(null, OnHexColorChanged));

        public string HexColor
        {
            get => GetValue(HexColorItemsProperty) as string;
            set => SetValue(HexColorItemsProperty, value);
        }

        public ColorPaletteChooser()
        {
            this.InitializeComponent();
        }

        private static void OnHexColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ColorPaletteChooser;
            // A null HexColor paints opaque black, because ConvertToColor returns that color for
            // null.
            control.RectangleBrush.Color = control.HexColor.ConvertToColor();
        }

        private void ClickedDone(object sender, RoutedEventArgs e)
        {
            // ConvertToHex pads every channel to two digits, giving "#AARRGGBB", so ConvertToColor
            // reads the alpha back when the callback runs.
            HexColor = PopupColorPicker.ActualColor.ConvertToHex();
            RectangleBrush.Color = PopupColorPicker.ActualColor;
            ColorPaletteButton.Flyout.Hide();
        }

        private void ClickedCancel(object sender, RoutedEventArgs e)
        {
            ColorPaletteButton.Flyout.Hide();
        }

        private void OpenFlyout(object sender, RoutedEventArgs e)
        {
            PopupColorPicker.ActualColor = RectangleBrush.Color;
        }
    }
}
