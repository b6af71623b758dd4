using System.Windows;
using System.Windows.Controls;

namespace Dratavo.Wpf.Controls.Converters
{
    /// <summary>
    /// Determines whether the bound item container is the last element in its owning item presenter.
    /// </summary>
    public class IsLastItemConverter : BoolValueConverter<DependencyObject>
    {
        public IsLastItemConverter() : base(IsLastItemInItemsControl)
        {
        }

        /// <summary>
        /// A null item or one outside an ItemsControl gives false, and IsReversed turns that into
        /// true.
        /// </summary>
        public static bool IsLastItemInItemsControl(DependencyObject item)
        {
            if (item == null)
            {
                return false;
            }

            var itemsControl = ItemsControl.ItemsControlFromItemContainer(item);

            if (itemsControl == null || itemsControl.ItemContainerGenerator == null)
            {
                return false;
            }

            // Items.Count counts data items, not generated containers; for 5 items only index 4
            // matches.
            return (itemsControl.ItemContainerGenerator.IndexFromContainer(item) == itemsControl.Items.Count - 1);
        }
    }
}
