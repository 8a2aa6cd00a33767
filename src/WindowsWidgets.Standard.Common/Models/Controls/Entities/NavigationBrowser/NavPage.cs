using System;

namespace WindowsWidgets.Standard.Common.Models.Controls.Entities.NavigationBrowser
{
    /// <summary>
    /// A page the NavigationBrowser can navigate to, found by its tag.
    /// </summary>
    public class NavPage
    {
        /// <summary>
        /// Tag and Page stay fixed once built; only ViewModel changes, because NavigationBrowser
        /// replaces it when it reuses the entry for the same page type.
        /// </summary>
        public NavPage(string key, Type type, object viewModel)
        {
            Tag = key;
            Page = type;
            ViewModel = viewModel;
        }

        /// <summary>
        /// The key of the page.
        /// </summary>
        public string Tag { get; }

        /// <summary>
        /// The type of the page.
        /// </summary>
        public Type Page { get; }

        /// <summary>
        /// The view model given to the page as its DataContext.
        /// </summary>
        public object ViewModel { get; set; }
    }
}
