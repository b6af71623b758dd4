using System.Windows;

namespace Dratavo.Common
{
    public static class WindowExtension
    {
        /// <summary>
        /// True when the window is visible, not minimized and active.
        /// </summary>
        public static bool IsReallyFocused(Window window)
        {
            return window.IsVisible && window.WindowState != WindowState.Minimized && window.IsActive;
        }

        /// <summary>
        /// Restores and shows the window, and activates it when <paramref name="activate"/> is true.
        /// </summary>
        public static void ShowFocus(Window window, bool activate)
        {
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }

            if (!window.IsVisible)
            {
                window.Show();
            }

            if (activate)
            {
                window.Activate();
            }
        }
    }
}
