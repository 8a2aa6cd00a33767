namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.MasterDetail
{
    /// <summary>
    /// An entity shown by EntityMasterDetail, with the detail page that opens when it is clicked.
    /// </summary>
    public interface IEntityDetail
    {
        /// <summary>
        /// The type name of the detail page.
        /// </summary>
        string DetailPageName { get; }

        /// <summary>
        /// The view model given to the detail page as its DataContext.
        /// </summary>
        object DetailViewModel { get; }
    }
}
