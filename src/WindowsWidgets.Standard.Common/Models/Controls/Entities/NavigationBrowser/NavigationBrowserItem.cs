namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.NavigationBrowser
{
    /// <summary>
    /// A menu entry of the NavigationBrowser.
    /// </summary>
    public class NavigationBrowserItem
    {
        /// <summary>
        /// The type name of the page to navigate to.
        /// </summary>
        public string Page { get; set; }

        /// <summary>
        /// The key and the text of the menu entry.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// The name of the menu entry's Symbol icon, such as "Home"; none when empty.
        /// </summary>
        public string Symbol { get; set; }

        /// <summary>
        /// The view model given to the page as its DataContext.
        /// </summary>
        public object ViewModel { get; set; }
    }
}
