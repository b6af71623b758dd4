/*
 * Static helpers for converters: one collapses a Thickness into its total horizontal and vertical
 * extents, and the others turn a Boolean into a Visibility.
 */
using System.Drawing;
using System.Windows;

namespace Dratavo.Wpf.Controls.Converters
{
    public static class Conversions
    {
        public static SizeF ThicknessToSizeF(Thickness thickness)
        {
            // Example: Thickness(2,3,4,5) gives SizeF(6,8); the sums are narrowed to float.
            return new SizeF((float)(thickness.Left + thickness.Right), (float)(thickness.Top + thickness.Bottom));
        }

        public static Visibility BooleanToVisibility(bool isVisible)
        {
            // A false value becomes Collapsed, not Hidden.
            return BooleanToVisibility(isVisible, false);
        }

        public static Visibility BooleanToVisibility(bool isVisible, bool isReversed, bool useHidden)
        {
            // The reversal is applied before the Visible, Hidden or Collapsed choice is made.
            if (isReversed)
            {
                isVisible = !isVisible;
            }

            return BooleanToVisibility(isVisible, useHidden);
        }

        private static Visibility BooleanToVisibility(bool isVisible, bool useHidden)
        {
            if (isVisible)
            {
                return Visibility.Visible;
            }
            else if (useHidden)
            {
                return Visibility.Hidden;
            }

            return Visibility.Collapsed;
        }
    }
}
