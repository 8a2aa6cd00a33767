/*
 * Hosts a NavigationView menu beside a content Frame and switches the frame between page types
 * from this control's own assembly. The bound NavigationBrowserItems, plus an optional settings
 * item, are turned into menu entries and a Pages list; each item's Page name is resolved to a type
 * by matching assembly-qualified names with a regex. Navigating by tag looks up the Pages entry,
 * navigates the frame to its type and sets the frame's DataContext to that entry's view model.
 * Back requests pop the frame and restore the matching view model, and On_Navigated keeps the menu
 * selection and back button in step with the frame.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text.RegularExpressions;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.NavigationBrowser;
using WindowsWidgets.Standard.Common.Models.Core.Interfaces;
using WindowsWidgets.Standard.Common.Utilities.Extensions;

namespace WindowsWidgets.UWP.Views.Views.Controls.Entities.NavigationBrowser
{
    public sealed partial class NavigationBrowser : UserControl
    {
        /// <summary>
        /// Replacing this collection moves the CollectionChanged subscription to the new collection
        /// and rebuilds the menu and Pages.
        /// </summary>
        public static DependencyProperty NavigationBrowserItemsProperty = DependencyProperty.Register(
                "NavigationBrowserItems", typeof(System.Collections.ObjectModel.ObservableCollection<NavigationBrowserItem>), typeof(NavigationBrowser),
                new PropertyMetadata(null, OnNavigationBrowserItemChanged));

        /// <summary>
        /// Changing this only swaps its entry in Pages; the menu is not rebuilt, because the
        /// NavigationView shows its own settings item.
        /// </summary>
        public static DependencyProperty SettingsBrowserItemProperty = DependencyProperty.Register(
                "SettingsBrowserItem", typeof(NavigationBrowserItem), typeof(NavigationBrowser),
                new PropertyMetadata(null, OnSettingsBrowserItemChanged));

        /// <summary>
        /// Its change callback is empty, so setting this value does not move the frame.
        /// </summary>
        public static DependencyProperty SelectedNavigationBrowserItemsProperty = DependencyProperty.Register(
                "SelectedNavigationBrowserItem", typeof(NavigationBrowserItem), typeof(NavigationBrowser),
                new PropertyMetadata(null, OnSelectedNavigationBrowserItemChanged));

        /// <summary>
        /// Stored as a string; its change callback does nothing.
        /// </summary>
        public static DependencyProperty SearchResultItemsProperty = DependencyProperty.Register(
                "SearchResultText", typeof(string), typeof(NavigationBrowser),
                new PropertyMetadata(null, OnSearchResultTextChanged));

        /// <summary>
        /// One entry per menu item plus one for the settings item. Lookups take the first match, so
        /// on a duplicate tag or type the earlier entry wins.
        /// </summary>
        private IList<NavPage> Pages { get; set; } = new List<NavPage>();

        public Windows.UI.Xaml.Controls.NavigationView NavigationView => this.NavView;

        /// <summary>
        /// The page type last shown; NavView_Navigate compares against it to skip navigating to the
        /// page already displayed.
        /// </summary>
        private Type currentPage;

        /// <summary>
        /// The same delegate instance is kept so that it can be detached from the old collection
        /// when the property changes.
        /// </summary>
        private NotifyCollectionChangedEventHandler itemsChangedHandler;

        public NavigationBrowser()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Item1 is the page type name, Item2 the parameter and Item3 the view model. The parameter
        /// and OnNavigatedTo are applied after the frame has navigated. Any exception, such as a
        /// view model that is not IParameter or INavigation, is swallowed, and the steps already
        /// done stay done.
        /// </summary>
        private void NavigateToPage(Tuple<string, object, object> p)
        {
            try
            {
                var assembly = this.GetType().GetTypeInfo().Assembly;
                var assemblyName = Regex.Match(assembly.FullName, @"(?<ASSEMBLY>.*), Version").Groups["ASSEMBLY"].ToString();
                // The name is inserted into the pattern unescaped. "Views.HomePage, MyApp,
                // Version=..." matches because a dot must come right before the name, so
                // "Views.MyHomePage" does not match "HomePage".
                var type = assembly.DefinedTypes
                            .FirstOrDefault(ss => Regex.IsMatch(ss.AssemblyQualifiedName, @"(?<ASSEMBLYPATH>.*)\." + p.Item1 + ", " + assemblyName));

                // Matched by page type, not by tag, so an existing entry only gets its view model
                // replaced.
                var result = this.Pages.FirstOrDefault(q => q.Page.Equals(type));

                if (result == null)
                {
                    // instantiate control, register events if necessary
                    this.Pages
                    .Add(new NavPage(key: p.Item1, type: type, viewModel: p.Item3));
                }
                else
                {
                    result.ViewModel = p.Item3;
                }

                this.ContentFrame.Navigate(type);
                this.ContentFrame.DataContext = p.Item3;
                this.currentPage = type;
                (p.Item3 as IParameter).Parameter = p.Item2;
                (p.Item3 as INavigation).OnNavigatedTo();
            }
            catch (Exception) { }
        }

        #region Settable Properties

        private static void OnNavigationBrowserItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var browser = d as NavigationBrowser;

            if (e.OldValue != null)
            {
                (e.OldValue as INotifyCollectionChanged).CollectionChanged -= browser.itemsChangedHandler;
            }

            if (e.NewValue != null)
            {
                // The static callback has no instance, so the lambda captures the browser to pass
                // on.
                browser.itemsChangedHandler = (object sender, NotifyCollectionChangedEventArgs eArg) => NavBrow_CollectionChanged(sender, eArg, browser);
                (e.NewValue as INotifyCollectionChanged).CollectionChanged += browser.itemsChangedHandler;
            }

            // Runs even when the new value is null, leaving an empty menu and only the settings
            // entry.
            SetBrowserItems(browser);
        }

        private static void NavBrow_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e, NavigationBrowser browser)
        {
            // Any change, whether add, remove or reset, rebuilds everything rather than applying
            // the single change.
            SetBrowserItems(browser);
        }

        /// <summary>
        /// Clears the menu and replaces Pages, then adds a menu item and entry for each bound item
        /// and appends the settings entry last. currentPage is not reset, so if the first item's
        /// page type is already shown, the final navigation is skipped.
        /// </summary>
        private static void SetBrowserItems(NavigationBrowser browser)
        {
            //Initialize controls
            browser.NavigationView.MenuItems.Clear();
            browser.Pages = new List<NavPage>();

            //Build controls
            var assembly = browser.GetType().GetTypeInfo().Assembly;
            var assemblyName = Regex.Match(assembly.FullName, @"(?<ASSEMBLY>.*), Version").Groups["ASSEMBLY"].ToString();

            foreach (var item in browser.NavigationBrowserItems ?? Enumerable.Empty<NavigationBrowserItem>())
            {
                var type = assembly.DefinedTypes
                            .FirstOrDefault(ss => Regex.IsMatch(ss.AssemblyQualifiedName, @"(?<ASSEMBLYPATH>.*)\." + item.Page + ", " + assemblyName));

                //instantiate page control, register events if necessary
                browser.Pages
                .Add(new NavPage(key: item.Tag, type: type, viewModel: item.ViewModel));

                // Content and Tag are both set to the item's Tag; NavView_ItemInvoked finds the
                // tag by matching the invoked Content.
                browser.NavigationView.MenuItems
                    .Add(new NavigationViewItem
                    {
                        Icon = string.IsNullOrWhiteSpace(item.Symbol) ? null : new SymbolIcon(item.Symbol.ToEnum<Symbol>()),
                        Tag = item.Tag,
                        Content = item.Tag,
                    });
            }

            // It is added to Pages only, so it gets no menu item of its own.
            if (browser.SettingsBrowserItem != null)
            {
                var item = browser.SettingsBrowserItem;
                var type = assembly.DefinedTypes
                            .FirstOrDefault(ss => Regex.IsMatch(ss.AssemblyQualifiedName, @"(?<ASSEMBLYPATH>.*)\." + item.Page + ", " + assemblyName));

                //instantiate page control, register events if necessary
                browser.Pages
                .Add(new NavPage(key: item.Tag, type: type, viewModel: item.ViewModel));
            }

            // With a null or empty collection the tag is null and NavView_Navigate returns without
            // navigating.
            browser.NavView_Navigate(browser.NavigationBrowserItems?.FirstOrDefault()?.Tag);
        }

        private static void OnSettingsBrowserItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var browser = d as NavigationBrowser;

            //Build controls
            var assembly = browser.GetType().GetTypeInfo().Assembly;
            var assemblyName = Regex.Match(assembly.FullName, @"(?<ASSEMBLY>.*), Version").Groups["ASSEMBLY"].ToString();

            if (e.OldValue != null)
            {
                // LastOrDefault targets the settings entry, which is appended after the menu
                // entries, so a menu item sharing its tag is kept. When nothing matches,
                // Remove(null) removes nothing.
                browser.Pages.Remove(browser.Pages.LastOrDefault(p => p.Tag == (e.OldValue as NavigationBrowserItem).Tag));
            }

            // This is the new value; a null value leaves Pages without a settings entry.
            var item = browser.SettingsBrowserItem;

            if (item == null)
            {
                return;
            }

            var type = assembly.DefinedTypes
                        .FirstOrDefault(ss => Regex.IsMatch(ss.AssemblyQualifiedName, @"(?<ASSEMBLYPATH>.*)\." + item.Page + ", " + assemblyName));

            //instantiate page control, register events if necessary
            browser.Pages
            .Add(new NavPage(key: item.Tag, type: type, viewModel: item.ViewModel));
        }

        private static void OnSelectedNavigationBrowserItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnSearchResultTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public System.Collections.ObjectModel.ObservableCollection<NavigationBrowserItem> NavigationBrowserItems
        {
            // A value of another type reads back as null through the as cast.
            get { return GetValue(NavigationBrowserItemsProperty) as System.Collections.ObjectModel.ObservableCollection<NavigationBrowserItem>; }
            set { SetValue(NavigationBrowserItemsProperty, value); }
        }

        public NavigationBrowserItem SettingsBrowserItem
        {
            get { return GetValue(SettingsBrowserItemProperty) as NavigationBrowserItem; }
            set { SetValue(SettingsBrowserItemProperty, value); }
        }

        public NavigationBrowserItem SelectedNavigationBrowserItem
        {
            get { return GetValue(SelectedNavigationBrowserItemsProperty) as NavigationBrowserItem; }
            set { SetValue(SelectedNavigationBrowserItemsProperty, value); }
        }

        public String SearchResultText
        {
            get { return GetValue(SearchResultItemsProperty) as String; }
            set { SetValue(SearchResultItemsProperty, value); }
        }

        #endregion

        /// <summary>
        /// Two accelerators, the GoBack key and Alt+Left (Menu is the Alt modifier), both route to
        /// BackInvoked.
        /// </summary>
        private void NavView_Loaded(object sender, RoutedEventArgs e)
        {
            // Add handler for ContentFrame navigation.
            ContentFrame.Navigated += On_Navigated;

            // Add keyboard accelerators for backwards navigation.
            var goBack = new KeyboardAccelerator { Key = VirtualKey.GoBack };
            goBack.Invoked += BackInvoked;
            KeyboardAccelerators.Add(goBack);

            // ALT routes here
            var altLeft = new KeyboardAccelerator
            {
                Key = VirtualKey.Left,
                Modifiers = VirtualKeyModifiers.Menu
            };
            altLeft.Invoked += BackInvoked;
            KeyboardAccelerators.Add(altLeft);
        }

        internal void NavView_ItemInvoked(Windows.UI.Xaml.Controls.NavigationView sender, Windows.UI.Xaml.Controls.NavigationViewItemInvokedEventArgs args)
        {
            // The settings item also needs a non-null InvokedItem to be handled.
            if (args.InvokedItem == null)
            {
                return;
            }

            if (args.IsSettingsInvoked == true)
            {
                NavView_Navigate(this.SettingsBrowserItem?.Tag);
            }
            else
            {
                // First throws if no menu item's Content equals the invoked item.
                string navItemTag = NavView.MenuItems
                    .OfType<Windows.UI.Xaml.Controls.NavigationViewItem>()
                    .First(i => args.InvokedItem.Equals(i.Content)).Tag.ToString();
                NavView_Navigate(navItemTag);
            }
        }

        /// <summary>
        /// The tag must belong to an entry in Pages; otherwise page is null and reading page.Page
        /// throws.
        /// </summary>
        internal void NavView_Navigate(string navItemTag)
        {
            if (navItemTag == null)
            {
                return;
            }

            var page = this.Pages.FirstOrDefault(p => p.Tag.Equals(navItemTag));

            // Clicking the item already shown does nothing. This also happens for two items that
            // share a page type but have different view models.
            if (this.currentPage == page.Page)
            {
                return;
            }

            this.ContentFrame.Navigate(page.Page);
            // DataContext is set after Navigate, so it comes from the entry and not from the page.
            this.ContentFrame.DataContext = page.ViewModel;
            this.currentPage = page.Page;
        }

        private void NavView_BackRequested(Windows.UI.Xaml.Controls.NavigationView sender, Windows.UI.Xaml.Controls.NavigationViewBackRequestedEventArgs args)
        {
            On_BackRequested();
        }

        /// <summary>
        /// Handled is set even when no back step was taken.
        /// </summary>
        internal void BackInvoked(KeyboardAccelerator sender, KeyboardAcceleratorInvokedEventArgs args)
        {
            On_BackRequested();
            args.Handled = true;
        }

        /// <summary>
        /// Returns true only when the frame actually went back.
        /// </summary>
        internal bool On_BackRequested()
        {
            if (!ContentFrame.CanGoBack)
                return false;

            // Don't go back if the nav pane is overlaying.
            if (NavView.IsPaneOpen && (NavView.DisplayMode == Windows.UI.Xaml.Controls.NavigationViewDisplayMode.Compact || NavView.DisplayMode == Windows.UI.Xaml.Controls.NavigationViewDisplayMode.Minimal))
                return false;

            ContentFrame.GoBack();
            // SourcePageType is now the page being returned to. If no entry has that type,
            // DataContext and currentPage keep their previous values.
            var page = this.Pages.FirstOrDefault(p => p.Page == ContentFrame.SourcePageType);

            if (page != null)
            {
                ContentFrame.DataContext = page.ViewModel;
                this.currentPage = page.Page;
            }

            return true;
        }

        internal void On_Navigated(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            // The back button is enabled only while the frame has history.
            NavView.IsBackEnabled = ContentFrame.CanGoBack;

            if (ContentFrame.SourcePageType.Name == "MainPage")
            {
                NavView.SelectedItem = NavView.SettingsItem;
                return;
            }

            var item = Pages.FirstOrDefault(p => p.Page == e.SourcePageType);

            if (item != null)
            {
                // A page with no menu item, such as the settings entry, gives null here and clears
                // the selection.
                NavView.SelectedItem = NavView.MenuItems.OfType<Windows.UI.Xaml.Controls.NavigationViewItem>().FirstOrDefault(n => n.Tag.Equals(item.Tag));
            }
            else
            {
                NavView.SelectedItem = null;
            }
        }

        /// <summary>
        /// Query submission is handled with no action.
        /// </summary>
        private void SubmittedQueryEvent(Windows.UI.Xaml.Controls.AutoSuggestBox sender, Windows.UI.Xaml.Controls.AutoSuggestBoxQuerySubmittedEventArgs args)
        {

        }
    }
}
