using System.Windows;
using System.Windows.Controls;

namespace Dratavo.Wpf.Controls.Converters
{
    /// <summary>
    /// Determines whether the bound item container is the first element in its owning item presenter.
    /// </summary>
    public class IsFirstItemConverter : BoolValueConverter<DependencyObject>
    {
        public IsFirstItemConverter() : base(IsLastItemInItemsControl)
        {
        }

        /// <summary>
        /// Compares against index 0, so only the first container of the owning ItemsControl gives
        /// true.
        /// </summary>
        public static bool IsLastItemInItemsControl(DependencyObject item)
        {
            // Each false result here becomes true when IsReversed is set.
            if (item == null)
            {
                return false;
            }

            // Returns null when the item is not an item container, for example the bound data item
            // itself.
            var itemsControl = ItemsControl.ItemsControlFromItemContainer(item);

            if (itemsControl == null || itemsControl.ItemContainerGenerator == null)
            {
                return false;
            }

            // IndexFromContainer returns -1 for a container that the generator does not own, which
            // gives false.
            return (itemsControl.ItemContainerGenerator.IndexFromContainer(item) == 0);
        }

    }
}
