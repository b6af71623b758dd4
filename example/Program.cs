/*
 * Builds a WPF application whose main WindowEx has a text titlebar and a footer bound to the
 * window's IsActive through a converter given "Active|Inactive". Its centered button creates a new
 * WindowEx on each click and passes it to WindowEx.ShowModal, and Main then runs the application
 * with the main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Dratavo.Wpf.Controls.Converters;

namespace Dratavo.Wpf.Controls.Example
{
    /// <summary>
    /// Shows a WindowEx as the main window, with a button that opens a modal WindowEx.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF requires its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var app = new Application();

            var window = new WindowEx { Title = "WindowEx example", Width = 640, Height = 400 };
            WindowEx.MainWindow = window;

            window.Titlebar = new TextBlock { Text = "WindowEx example", Margin = new Thickness(12, 0, 0, 0) };

            var footer = new TextBlock();
            // Source names the window directly rather than relying on a DataContext, so the text
            // follows the window as it gains or loses activation.
            footer.SetBinding(TextBlock.TextProperty, new Binding("IsActive")
            {
                Source = window,
                Converter = new BoolToEitherStringConverter(),
                ConverterParameter = "Active|Inactive"
            });
            window.Footer = footer;

            var button = new Button { Content = "Open a modal window", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            button.Click += (sender, e) =>
            {
                var modal = new WindowEx { Title = "Modal", Width = 360, Height = 200, Content = "Press Escape or the close button to close this window." };
                WindowEx.ShowModal(modal);
            };
            window.Content = button;

            // Run shows the window and blocks in the dispatcher loop until the application shuts
            // down.
            app.Run(window);
        }
    }
}
