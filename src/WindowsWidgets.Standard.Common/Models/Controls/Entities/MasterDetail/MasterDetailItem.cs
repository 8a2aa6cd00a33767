namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.MasterDetail
{
    /// <summary>
    /// An item of the MasterDetail list, with the detail page that opens when it is clicked.
    /// </summary>
    public class MasterDetailItem
    {
        /// <summary>
        /// The type name of the detail page.
        /// </summary>
        public string PageName { get; set; }

        /// <summary>
        /// The view model given to the detail page as its DataContext.
        /// </summary>
        public object ViewModel { get; set; }

        /// <summary>
        /// The text the master list shows for this item.
        /// </summary>
        /// <returns>Returns the page name.</returns>
        public override string ToString()
        {
            // The master list shows each item through this text when no item template is set, so
            // every entry reads as its page name.
            return PageName;
        }
    }
}
