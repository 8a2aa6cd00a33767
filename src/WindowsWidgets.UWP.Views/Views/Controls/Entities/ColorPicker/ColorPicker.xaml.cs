using Windows.UI;
using Windows.UI.Xaml.Controls;

namespace WindowsWidgets.UWP.Views.Views.Controls.Entities.ColorPicker
{
    /// <summary>
    /// The color picker of the ColorPaletteChooser's flyout, hosting the platform's ColorPicker.
    /// </summary>
    public sealed partial class ColorPicker : UserControl
    {
        /// <summary>
        /// The color chosen in the picker.
        /// </summary>
        public Color ActualColor
        {
            // Reads and writes the inner platform picker's Color; no copy is kept here.
            get => PlatformColorPicker.Color;
            set => PlatformColorPicker.Color = value;
        }

        public ColorPicker()
        {
            // Creates PlatformColorPicker, which ActualColor needs.
            this.InitializeComponent();
        }
    }
}
