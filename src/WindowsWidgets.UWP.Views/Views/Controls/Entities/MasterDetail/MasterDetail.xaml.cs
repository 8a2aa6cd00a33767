/*
 * Shows MasterDetailItem entries in a list. Clicking one creates the page it names from this
 * assembly and displays that page in the detail presenter. Items arrive through a dependency
 * property whose callback copies them into the list one by one. The list therefore holds a
 * snapshot, and later changes to the source sequence appear only after the property is set again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using WindowsWidgets.Standard.Common.Models.Controls.Entities.MasterDetail;

namespace WindowsWidgets.UWP.Views.Views.Controls.Entities.MasterDetail
{
    public sealed partial class MasterDetail : UserControl
    {
        public static DependencyProperty MasterDetailItemProperty = DependencyProperty.Register
        (
            "MasterDetailItems",
            typeof(IEnumerable<MasterDetailItem>),
            typeof(MasterDetail),
            new PropertyMetadata(
                null,
                new PropertyChangedCallback(OnMasterDetailItemChanged)
            )
        );
        public IEnumerable<MasterDetailItem> MasterDetailItems
        {
            get { return GetValue(MasterDetailItemProperty) as IEnumerable<MasterDetailItem>; }
            set { SetValue(MasterDetailItemProperty, value); }
        }

        public MasterDetail()
        {
            InitializeComponent();
        }

        private static void OnMasterDetailItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Get current Control from the dependency object instance
            var control = d as MasterDetail;

            // Clearing first makes each assignment replace the list contents instead of appending
            // to them.
            control.MasterListView.Items.Clear();
            // Set new item in the master list wrapper.
            foreach (var item in control.MasterDetailItems)
            {
                control.MasterListView.Items.Add(item);
            }
        }

        private void MasterListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            var clicked = e.ClickedItem as MasterDetailItem;
            if (clicked != null)
            {
                var assembly = typeof(MasterDetail).GetTypeInfo().Assembly;
                // Uses the same lookup as the entity grid: the simple assembly name, taken before
                // ", Version", must follow "." and PageName in a type's assembly-qualified name,
                // and the first match wins.
                string assemblyName = Regex.Match(assembly.FullName, @"(?<ASSEMBLY>.*), Version").Groups["ASSEMBLY"].ToString();
                var detailType = assembly.DefinedTypes.FirstOrDefault(p => Regex
                                    .IsMatch(p.AssemblyQualifiedName,
                                    $@"(?<ASSEMBLYPATH>.*)\.{clicked.PageName}, {assemblyName}")
                                );
                DetailContentPresenter.Content = Activator.CreateInstance(detailType.AsType());
                // The DataContext is set on the presenter, not the page, so the page inherits the
                // view model unless it sets its own.
                DetailContentPresenter.DataContext = clicked.ViewModel;
            }
        }
    }
}
