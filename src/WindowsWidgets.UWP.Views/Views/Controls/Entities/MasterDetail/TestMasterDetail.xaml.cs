/*
 * Shows a grid of entity detail items and, when one is clicked, opens a matching detail page in a
 * content presenter beside it. When the collection property changes, its callback points the grid
 * at the new collection and moves a cached CollectionChanged handler from the old collection to
 * the new one. Each later change to the collection points the grid at it again. A click looks up a
 * type in this control's assembly by the item's DetailPageName, creates it as a Page and shows it.
 * The pivot selection and the suggestion box text are copied into the SelectedTabText and
 * SearchResultText properties.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using WindowsWidgets.Standard.Common.Models.Controls.Entities.MasterDetail;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Animation;

namespace WindowsWidgets.UWP.Views.Views.Controls.Entities.MasterDetail
{
    public sealed partial class TestMasterDetail: UserControl
    {
        /// <summary>
        /// Backing property for EntityMasterDetailItems; its change callback wires both the grid
        /// and the collection events.
        /// </summary>
        public static readonly DependencyProperty EntityDetailItemProperty = DependencyProperty.Register(
            nameof(EntityMasterDetailItems), typeof(ObservableCollection<IEntityDetail>), typeof(TestMasterDetail), new PropertyMetadata(default, OnEntityDetailItemChanged)
        );

        public static readonly DependencyProperty SearchResultItemsProperty = DependencyProperty.Register(
            nameof(SearchResultText), typeof(string), typeof(TestMasterDetail), new PropertyMetadata(default, OnSearchResultTextChanged)
        );

        /// <summary>
        /// Has no change callback, so it only stores the header text that Pivot_SelectionChanged
        /// writes.
        /// </summary>
        public static readonly DependencyProperty SelectedTabItemsProperty = DependencyProperty.Register(
            nameof(SelectedTabText), typeof(string), typeof(TestMasterDetail), new PropertyMetadata(default, null)
        );

        public ObservableCollection<IEntityDetail> EntityMasterDetailItems
        {
            get => GetValue(EntityDetailItemProperty) as ObservableCollection<IEntityDetail>;
            set => SetValue(EntityDetailItemProperty, value);
        }

        public string SearchResultText
        {
            get => GetValue(SearchResultItemsProperty) as string;
            set => SetValue(SearchResultItemsProperty, value);
        }

        public string SelectedTabText
        {
            get => GetValue(SelectedTabItemsProperty) as string;
            set => SetValue(SelectedTabItemsProperty, value);
        }

        /// <summary>
        /// Created once per control and reused, because removing a handler from the old collection
        /// needs the same delegate instance that was added.
        /// </summary>
        public NotifyCollectionChangedEventHandler EntityDetailCollectionHandler { get; set; }

        public TestMasterDetail()
        {
            InitializeComponent();
        }

        private static void OnEntityDetailItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var masterDetail = d as TestMasterDetail;

            // At this point the getter already returns e.NewValue, so a null new value clears the
            // grid.
            masterDetail.EntityGridView.ItemsSource = masterDetail.EntityMasterDetailItems;

            // Detaches from a replaced collection so that its later changes no longer rebind this
            // control.
            if (e.OldValue is ObservableCollection<IEntityDetail> oldItems)
                oldItems.CollectionChanged -= masterDetail.EntityDetailCollectionHandler;

            if (e.NewValue != null)
            {
                // The lambda captures d, which lets the static handler know which control to
                // update.
                if (masterDetail.EntityDetailCollectionHandler == null)
                    masterDetail.EntityDetailCollectionHandler = (sender, evnt) => OnEntityDetailCollectionChanged(sender, evnt, d);

                masterDetail.EntityMasterDetailItems.CollectionChanged += masterDetail.EntityDetailCollectionHandler;
            }
        }

        /// <summary>
        /// Neither sender nor the event args are read; every kind of change leads to the same
        /// action.
        /// </summary>
        private static void OnEntityDetailCollectionChanged(object sender, NotifyCollectionChangedEventArgs e, DependencyObject d)
        {
            var masterDetail = d as TestMasterDetail;

            // when add|remove|reset just update new items inside
            masterDetail.EntityGridView.ItemsSource = masterDetail.EntityMasterDetailItems;
        }

        private void EntityGridView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if(e.ClickedItem is IEntityDetail clicked)
            {
                // get assembly name
                var assembly = typeof(TestMasterDetail).GetTypeInfo().Assembly;
                var assemblyName = Regex.Match(assembly.FullName, @"(?<ASSEMBLY>.*), Version").Groups["ASSEMBLY"].ToString();

                // Takes the first defined type whose assembly-qualified name matches
                // ".<DetailPageName>, <assemblyName>". For example, "OrderPage" matches
                // "Example.Views.Pages.OrderPage, Example.Views, Version=...". That type is
                // created through its parameterless constructor and cast to Page.
                var page = (Page)Activator.CreateInstance
                (
                    assembly.DefinedTypes
                    .FirstOrDefault(p => Regex.IsMatch(p.AssemblyQualifiedName, @"(?<ASSEMBLYPATH>.*)\." + clicked.DetailPageName + ", " + assemblyName)).AsType()
                );

                // Each click creates a new page instance that replaces the previous detail
                // content.
                DetailContentPresenter.Content = page;
            }
        }

        private void OnGridViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void Entity_MouseEnter(object sender, PointerRoutedEventArgs e)
        {
        }

        private void Entity_MouseLeave(object sender, PointerRoutedEventArgs e)
        {
        }

        private void SubmittedQueryEvent(AutoSuggestBox sender, AutoSuggestBoxQuerySubmittedEventArgs args)
        {

        }

        private static void OnSearchResultTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        private async void OpenDialog(object sender, RoutedEventArgs e)
        {
        }

        private void Pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedPivot = (sender as Pivot).SelectedItem as PivotItem;
            // The header of the selected PivotItem becomes the selected tab text.
            SelectedTabText = selectedPivot.Header.ToString();
        }

        private void AutoSuggestionTextChange(AutoSuggestBox sender, AutoSuggestBoxTextChangedEventArgs args)
        {
            // Runs on every text change; OnSearchResultTextChanged is raised only when the new
            // value differs from the stored one.
            SearchResultText = sender.Text;
        }
    }
}
