namespace WindowsWidgets.Standard.Common.Models.Core.Interfaces
{
    /// <summary>
    /// A view model that takes a navigation parameter.
    /// </summary>
    public interface IParameter
    {
        /// <summary>
        /// NavigationBrowser sets this after navigating and before INavigation.OnNavigatedTo is
        /// called.
        /// </summary>
        object Parameter { get; set; }
    }
}
