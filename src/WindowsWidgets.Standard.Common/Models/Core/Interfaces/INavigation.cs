namespace WindowsWidgets.Standard.Common.Models.Core.Interfaces
{
    /// <summary>
    /// A view model that is told when its page has been navigated to.
    /// </summary>
    public interface INavigation
    {
        /// <summary>
        /// NavigationBrowser calls this after navigating and after setting IParameter.Parameter.
        /// </summary>
        void OnNavigatedTo();
    }
}
