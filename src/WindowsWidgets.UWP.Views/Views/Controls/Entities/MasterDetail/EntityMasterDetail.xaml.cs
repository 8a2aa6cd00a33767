/*
 * Hosts a grid of IEntityDetail items. Clicking an item builds the page that item names and shows
 * it beside the grid, with the item's view model as its data context. The items arrive through a
 * dependency property. Its change callback points the grid at the new collection and moves one
 * shared collection-changed handler from the old collection to the new, so edits to the collection
 * also refresh the grid. Pivot tab changes and search box typing are copied into the
 * SelectedTabText and SearchResultText dependency properties, and a button handler shows a delete
 * confirmation dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.MasterDetail;

namespace WindowsWidgets.UWP.Views.Views.Controls.Entities.MasterDetail
{
    public sealed partial class EntityMasterDetail : UserControl
    {
        /// <summary>
        /// Registered under the name "EntityMasterDetailItems", which the CLR property below wraps;
        /// its callback wires up the grid and collection change tracking.
        /// </summary>
        public static readonly DependencyProperty EntityDetailItemProperty = DependencyProperty.Register
        (
            "EntityMasterDetailItems",
            typeof(ObservableCollection<IEntityDetail>),
            typeof(EntityMasterDetail),
            new PropertyMetadata(
                null,
                new PropertyChangedCallback(OnEntityDetailItemChanged)
            )
        );

        public static readonly DependencyProperty SearchResultItemsProperty = DependencyProperty.Register
        (
            "SearchResultText",
            typeof(string),
            typeof(EntityMasterDetail),
            new PropertyMetadata(
                null,
                new PropertyChangedCallback(OnSearchResultTextChanged)
            )
        );

        /// <summary>
        /// Has no change callback, so setting it only stores the value for bindings to read.
        /// </summary>
        public static readonly DependencyProperty SelectedTabItemsProperty = DependencyProperty.Register
        (
            "SelectedTabText",
            typeof(string),
            typeof(EntityMasterDetail),
            new PropertyMetadata(
                null
            )
        );
        public string SearchResultText
        {
            get { return GetValue(SearchResultItemsProperty) as string; }
            set { SetValue(SearchResultItemsProperty, value); }
        }
        public string SelectedTabText
        {
            get { return GetValue(SelectedTabItemsProperty) as string; }
            set { SetValue(SelectedTabItemsProperty, value); }
        }

        public ObservableCollection<IEntityDetail> EntityMasterDetailItems
        {
            get { return GetValue(EntityDetailItemProperty) as ObservableCollection<IEntityDetail>; }
            set { SetValue(EntityDetailItemProperty, value); }
        }

        /// <summary>
        /// Created once per control, on the first non-null assignment, and then reused, so the same
        /// delegate instance can be removed from an old collection and added to a new one.
        /// </summary>
        public NotifyCollectionChangedEventHandler EntityDetailCollectionHandler { get;  set; }

        public EntityMasterDetail()
        {
            this.InitializeComponent();
        }

        private static void OnEntityDetailItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as EntityMasterDetail;
            // Reads the property rather than e.NewValue; both hold the new collection at this
            // point, and a null value leaves the grid with no source.
            control.EntityGridView.ItemsSource = control.EntityMasterDetailItems;

            if (e.OldValue is ObservableCollection<IEntityDetail> oldItems)
            {
                // Detaching from the old collection stops it from refreshing this control after it
                // has been replaced.
                oldItems.CollectionChanged -= control.EntityDetailCollectionHandler;
            }

            if (e.NewValue != null)
            {
                if (control.EntityDetailCollectionHandler == null)
                {
                    // The lambda captures d so that the static collection callback can find the
                    // control that owns the collection.
                    control.EntityDetailCollectionHandler = (sender, evnt)
                        => OnEntityDetailCollectionChanged(sender, evnt, d);
                }

                control.EntityMasterDetailItems.CollectionChanged += control.EntityDetailCollectionHandler;
            }
        }

        private static void OnEntityDetailCollectionChanged(object sender, NotifyCollectionChangedEventArgs e, DependencyObject d)
        {
            var control = d as EntityMasterDetail;
            // Any add, remove, move or reset on the current collection points the grid at the
            // property's current value again.
            control.EntityGridView.ItemsSource = control.EntityMasterDetailItems;
        }

        private void EntityGridView_ItemClick(object sender, ItemClickEventArgs e)
        {
            var clicked = e.ClickedItem as IEntityDetail;
            if (clicked != null)
            {
                var assembly = typeof(EntityMasterDetail).GetTypeInfo().Assembly;
                // Takes the text before ", Version" in the assembly's full name, which is its
                // simple name; for "Views.Lib, Version=..., Culture=neutral" the group is
                // "Views.Lib".
                string assemblyName = Regex.Match(assembly.FullName, @"(?<ASSEMBLY>.*), Version").Groups["ASSEMBLY"].ToString();
                // Picks the first type in this assembly whose assembly-qualified name contains "."
                // plus DetailPageName, then ", " and the assembly name; with DetailPageName
                // "OrderPage", a type Some.Ns.OrderPage in Views.Lib matches.
                var detailType = assembly.DefinedTypes.FirstOrDefault(p => Regex
                                    .IsMatch(p.AssemblyQualifiedName,
                                    $@"(?<ASSEMBLYPATH>.*)\.{clicked.DetailPageName}, {assemblyName}")
                                );
                // The found type needs a public parameterless constructor and must derive from
                // Page for the cast to succeed.
                var detailView = (Page)Activator.CreateInstance(detailType.AsType());
                detailView.DataContext = clicked.DetailViewModel;
                DetailContentPresenter.Content = detailView;
            }
        }

        private void OnGridViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void SubmittedQueryEvent(AutoSuggestBox sender, AutoSuggestBoxQuerySubmittedEventArgs args)
        {

        }

        private static void OnSearchResultTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private void Pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = ((Pivot)sender).SelectedItem as PivotItem;
            SelectedTabText = item.Header.ToString();
        }

        private void AutoSuggestionTextChange(AutoSuggestBox sender, AutoSuggestBoxTextChangedEventArgs args)
        {
            // Each text change copies the box text into SearchResultText, which raises
            // OnSearchResultTextChanged.
            SearchResultText = sender.Text;
        }

        private async void OpenDialog(object sender, RoutedEventArgs e)
        {
            var dialog = new ContentDialog
            {
                Title = "Delete file permanently?",
                Content = "If you delete this file, you won't be able to recover it. Do you want to delete it?",
                PrimaryButtonText = "Delete",
                CloseButtonText = "Cancel"
            };
            // Awaiting keeps the handler suspended until the dialog is closed through Delete or
            // Cancel.
            await dialog.ShowAsync();
        }
    }
}
