using System.Reflection;
using System.Windows;

namespace Dratavo.Common.Extensions
{
    public static class WindowExtensions
    {
        /// <summary>
        /// True while the window is shown through <see cref="Window.ShowDialog"/>.
        /// </summary>
        public static bool IsModal(this Window window)
        {
            var field = typeof(Window).GetField("_showingAsDialog", BindingFlags.NonPublic | BindingFlags.Instance);

            return (bool)field.GetValue(window);
        }
    }
}
