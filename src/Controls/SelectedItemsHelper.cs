/*
 * Copies a Selector's selection into a view-model IList through an attached property. Setting the
 * property hooks the control's SelectionChanged event. Each change then removes the deselected
 * items from the bound list and appends the newly selected ones.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZarzadzanieHotelem.Controls
{
    /// <summary>
    /// Łączy zaznaczone wiersze listy (DataGrid, ListBox) z kolekcją modelu widoku,
    /// np. controls:SelectedItemsHelper.SelectedItems="{Binding SelectedCollection}".
    /// </summary>
    public static class SelectedItemsHelper
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems", typeof(IList), typeof(SelectedItemsHelper),
                new PropertyMetadata(null, onSelectedItemsChanged));

        public static IList GetSelectedItems(DependencyObject element)
        {
            return (IList)element.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject element, IList value)
        {
            element.SetValue(SelectedItemsProperty, value);
        }

        private static void onSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Selector selector = d as Selector;
            // The handler is added only when the value goes from null to a list. It reads the list
            // again on every event, so binding a different list later needs no new subscription.
            if (selector != null && e.OldValue == null)
                selector.SelectionChanged += selectionChanged;
        }

        private static void selectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IList selectedItems = GetSelectedItems((DependencyObject)sender);
            // SelectionChanged bubbles, so a change inside a nested selector, such as a combo box
            // in a grid cell, reaches this handler too and is ignored here.
            if (selectedItems == null || e.OriginalSource != sender)
                return;
            // Removing before adding keeps a replaced selection right: clicking B after A gives
            // RemovedItems [A] and AddedItems [B], which leaves the list as [B].
            foreach (object item in e.RemovedItems)
                selectedItems.Remove(item);
            foreach (object item in e.AddedItems)
                selectedItems.Add(item);
        }
    }
}
