using System;
using System.Windows;

namespace Dratavo.Common
{
    /// <summary>
    /// Runs actions on the UI thread of the running <see cref="Application"/>.
    /// </summary>
    public static class AppHelper
    {
        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public static void Invoke(Action action)
        {
            Application.Current.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Queues the action on the UI thread and returns at once.
        /// </summary>
        public static void BeginInvoke(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(action);
        }
    }
}
