/*
 * Provides a custom-chrome window base with titlebar and footer content slots, minimize, maximize
 * and close commands, a trimmed Win32 system menu and a shared modal-overlay mechanism. When the
 * native window source exists, InitializeWindowSource hooks WndProc and stores the handle that
 * ShowSystemMenu and Handle depend on; OnApplyTemplate later binds the commands and installs
 * WindowChrome. Static state links the instances: MainWindow owns modals and shows the overlay,
 * and _modalWindow tracks the last window shown through ShowModal until modal_Closed clears it.
 * Settings-change messages trigger a reflection reset of menu drop alignment.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media;
using System.ComponentModel;

using Dratavo.Logging;
using System.Windows.Shell;

using Dratavo.Common;
using Dratavo.Common.Extensions;
using System.Drawing;
using System.Threading;

namespace Dratavo.Wpf.Controls
{
    [TemplatePart(Name = "PART_ModalPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_TitlebarPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_FooterPresenter", Type = typeof(ContentPresenter))]
    public class WindowEx : Window, INotifyPropertyChanged
    {

        #region Dependencies
        /// <summary>
        /// Content for the titlebar area, exposed through the Titlebar wrapper property; it has no
        /// default value, so it starts null.
        /// </summary>
        public static readonly DependencyProperty TitlebarProperty = DependencyProperty.Register("Titlebar", typeof(object), typeof(WindowEx), new PropertyMetadata());
        public static readonly DependencyProperty FooterProperty = DependencyProperty.Register("Footer", typeof(object), typeof(WindowEx), new PropertyMetadata());
        #endregion

        #region Delegates

        /// <summary>
        /// Win32 rectangle passed by reference to TrackPopupMenu; its field order matches the
        /// native layout because C# structs default to sequential layout.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Flags for EnableMenuItem. MF_BYCOMMAND and MF_ENABLED are both zero, so MF_BYCOMMAND |
        /// MF_DISABLED equals 2 and MF_BYCOMMAND | MF_ENABLED equals 0.
        /// </summary>
        private enum SystemMenuStatus
        {
            MF_BYCOMMAND = 0x0000,
            MF_BYPOSITION = 0x0400,
            MF_DISABLED = 0x0002,
            MF_GRAYED = 0x0001,
            MF_ENABLED = 0x0000,
        }

        /// <summary>
        /// System command IDs, compared with the value TrackPopupMenu returns and posted back as
        /// WM_SYSCOMMAND.
        /// </summary>
        private enum SystemCommands
        {
            SC_CLOSE = 0xF060,
            SC_CONTEXTHELP = 0xF180,
            SC_DEFAULT = 0xF160,
            SC_HOTKEY = 0xF150,
            SC_HSCROLL = 0xF080,
            SC_KEYMENU = 0xF100,
            SC_MAXIMIZE = 0xF030,
            SC_MINIMIZE = 0xF020,
            SC_MOVE = 0xF010,
            SC_RESTORE = 0xF120,
            SC_SIZE = 0xF000,
            SC_VSCROLL = 0xF070,
        }

        const int WM_SYSCOMMAND = 0x112;
        const int WM_GETMINMAXINFO = 0x0024;
        /// <summary>
        /// Set in InitializeWindowSource; WndProc is hooked to this source.
        /// </summary>
        HwndSource hwndSource;

        const int MF_BYCOMMAND = 0x00000000;

        [DllImport("user32.dll")]
        private static extern Boolean DeleteMenu(Int32 hMenu, Int32 uPosition, Int32 uFlags);
        [DllImport("user32.dll", SetLastError = false)]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, Int32 revert);
        /// <summary>
        /// Zero until SourceInitialized fires, so ShowSystemMenu and Handle only work after that
        /// point.
        /// </summary>
        private IntPtr _windowHandle;

        [DllImport("user32.dll")]
        public static extern int TrackPopupMenu(int hMenu, int wFlags, int x, int y, int nReserved, int hwnd, ref RECT lprc);
        const int TPM_RIGHTBUTTON = 0x0002;
        /// <summary>
        /// TPM_RETURNCMD makes TrackPopupMenu return the chosen command ID instead of sending it to
        /// the window; a return of 0 means the menu was dismissed.
        /// </summary>
        const int TPM_RETURNCMD = 0x00000100;
        [DllImport("User32.dll")]
        public static extern int PostMessage(int hWnd, int Msg, int wParam, int lParam);

        // Import for enabling and disabling menu items
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool EnableMenuItem(Int32 hMenu, Int32 UIDEnabledItem, Int32 uEnable);

        // Messages that trigger a menu alignment reset
        const int WM_WININICHANGE = 0x1A;
        const int WM_DEVICECHANGE = 0x219;

        const int WM_DISPLAYCHANGE = 0x7E;
        const int WM_THEMECHANGED = 0x031A;
        const int WM_SYSCOLORCHANGE = 0x015;


        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Starts true, so the first update that finds the window unfocused raises FocusedChanged
        /// with false.
        /// </summary>
        private volatile bool _isVisibleAndFocused = true;
        #endregion

        #region References
        /// <summary>
        /// A single static slot shared by every WindowEx. ShowModal and modal_Closed use it for
        /// owner and overlay handling, and OnApplyTemplate uses it to decide the Escape binding.
        /// </summary>
        static WindowEx mainWindow;
        #endregion

        #region Properties


        /// <summary>
        /// ShowModal sets this to true on MainWindow; modal_Closed clears it only when ModalContent
        /// is null.
        /// </summary>
        public static readonly DependencyProperty IsModalVisibleProperty = DependencyProperty.Register(
            "IsModalVisible", typeof(bool), typeof(WindowEx), new PropertyMetadata(false));

        public static readonly DependencyProperty ModalContentProperty = DependencyProperty.Register(
            "ModalContent", typeof(object), typeof(WindowEx), new PropertyMetadata(null));

        /// <summary>
        /// Holds only the most recent window passed to ShowModal, so a second call replaces the
        /// first. It is cleared when that window closes.
        /// </summary>
        static Window _modalWindow;

        #endregion

        #region Constructors
        /// <summary>
        /// The three focus-related events all recompute the visible-and-focused state;
        /// SourceInitialized does the native setup once the handle exists.
        /// </summary>
        public WindowEx()
        {
            StateChanged += UpdateVisibleAndFocused;
            Activated += UpdateVisibleAndFocused;
            Deactivated += UpdateVisibleAndFocused;
            SourceInitialized += new EventHandler(InitializeWindowSource);
        }

        static WindowEx()
        {
            // Points default style lookup at the theme style keyed by WindowEx rather than the
            // plain Window style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WindowEx), new FrameworkPropertyMetadata(typeof(WindowEx)));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Restores a minimized window first, shows it if hidden (any exception from Show is
        /// ignored) and always activates it.
        /// </summary>
        public virtual void ShowWindow()
        {
            if (WindowState == System.Windows.WindowState.Minimized)
            {
                WindowState = System.Windows.WindowState.Normal;
            }

            if (!this.IsVisible)
            {
                try
                {
                    Show();
                }
                catch { }
            }

            this.Activate();
        }

        public void HideWindow()
        {
            this.Hide();
        }
        #endregion

        #region Public Members


        public object Titlebar
        {
            get { return GetValue(TitlebarProperty); }
            set { SetValue(TitlebarProperty, value); }
        }

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }
        #endregion

        #region INotifyPropertyChanged Members
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when there are subscribers.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Always assigns, always raises the notification and always returns true, even when the
        /// value did not change.
        /// </summary>
        [Obsolete("Please use SetField instead.  It will not return true if ref field == value")]
        protected bool SetFieldOld<T>(ref T field, T value, string propertyName)
        {
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Returns false and raises nothing when the values are equal under the default comparer;
        /// for example, setting a field holding 5 to 5 changes nothing.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;

            OnPropertyChanged(propertyName);

            return true;

        }

        /// <summary>
        /// Raises one notification per name, in the order given. With no names, it assigns and
        /// returns true without notifying. A call with a single string binds to the non-params
        /// overload.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, params string[] propertyNames)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;

            foreach (var name in propertyNames)
            {
                OnPropertyChanged(name);
            }

            return true;
        }

        #endregion



        /// <summary>
        /// Binds the three window commands to OnCommand, adds Escape-to-close for secondary
        /// windows, installs WindowChrome and wires the template's WINDOW_MODAL grid. Any failure
        /// is logged so template application continues.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                this.CommandBindings.Add(new CommandBinding(WindowExCommands.MinimizeWindow, OnCommand));
                this.CommandBindings.Add(new CommandBinding(WindowExCommands.MaximizeWindow, OnCommand));
                this.CommandBindings.Add(new CommandBinding(WindowExCommands.CloseWindow, OnCommand));

                // Escape closes every window except MainWindow; while MainWindow is null, every
                // window gets the binding.
                if (Equals(WindowEx.MainWindow, null) || !this.Equals(WindowEx.MainWindow))
                {
                    this.InputBindings.Add(new KeyBinding(WindowExCommands.CloseWindow, Key.Escape, ModifierKeys.None));
                }


                WindowChrome chrome = new WindowChrome();
                chrome.GlassFrameThickness = new Thickness(0);
                chrome.CornerRadius = new CornerRadius(0);
                // The top 54 device-independent pixels act as the caption, so dragging there moves
                // the window.
                chrome.CaptionHeight = 54;
                WindowChrome.SetWindowChrome(this, chrome);


                Grid WINDOW_MODAL = GetTemplateChild("WINDOW_MODAL") as Grid;

                // A template without a Grid named WINDOW_MODAL simply gets no background-click
                // handler.
                if (WINDOW_MODAL != null)
                {
                    WINDOW_MODAL.MouseLeftButtonUp += windowModal_MouseLeftButtonUp;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Maximize toggles between Maximized and Normal; Minimize and Close act directly.
        /// </summary>
        void OnCommand(object sender, ExecutedRoutedEventArgs args)
        {
            if (args.Command == WindowExCommands.MinimizeWindow)
            {
                WindowState = System.Windows.WindowState.Minimized;
            }
            else if (args.Command == WindowExCommands.MaximizeWindow)
            {
                if (WindowState == System.Windows.WindowState.Maximized)
                {
                    WindowState = System.Windows.WindowState.Normal;
                }
                else
                {
                    WindowState = System.Windows.WindowState.Maximized;
                }
            }
            else if (args.Command == WindowExCommands.CloseWindow)
            {
                Close();
            }
        }

        /// <summary>
        /// Raised only when the result of IsReallyFocused changes, carrying the new value.
        /// </summary>
        public event EventHandler<CEventArgs<bool>> FocusedChanged;

        /// <summary>
        /// Compares the fresh WindowExtension.IsReallyFocused result with the cached value, so
        /// repeated events with the same state raise nothing.
        /// </summary>
        private void UpdateVisibleAndFocused(object sender, EventArgs e)
        {
            var newValue = WindowExtension.IsReallyFocused(this);
            if (newValue != _isVisibleAndFocused)
            {
                _isVisibleAndFocused = newValue;
                if (FocusedChanged != null)
                    FocusedChanged(this, new CEventArgs<bool>(newValue));
            }
        }

        /// <summary>
        /// IntPtr.Zero until SourceInitialized has run.
        /// </summary>
        public IntPtr Handle { get { return _windowHandle; } }

        /// <summary>
        /// Shows the native system menu at the cursor after removing Move and Size and toggling
        /// Restore and Maximize to match the window state. Requires _windowHandle, so it must run
        /// after SourceInitialized.
        /// </summary>
        public void ShowSystemMenu()
        {

            // The Windows Forms cursor position is in screen pixels, the coordinate space
            // TrackPopupMenu expects.
            System.Windows.Point position = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

            // With revert 0, GetSystemMenu returns the window's own menu copy, so deletions
            // persist; a later DeleteMenu on an item already removed just returns false.
            IntPtr hMenu = GetSystemMenu(_windowHandle, 0);

            DeleteMenu(hMenu.ToInt32(), (Int32)SystemCommands.SC_MOVE, MF_BYCOMMAND);

            // When maximized, only Restore is enabled; otherwise only Maximize is enabled.
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                EnableMenuItem(hMenu.ToInt32(), (Int32)SystemCommands.SC_RESTORE, (Int32)(SystemMenuStatus.MF_BYCOMMAND | SystemMenuStatus.MF_ENABLED));
                EnableMenuItem(hMenu.ToInt32(), (Int32)SystemCommands.SC_MAXIMIZE, (Int32)(SystemMenuStatus.MF_BYCOMMAND | SystemMenuStatus.MF_DISABLED));
            }
            else
            {
                EnableMenuItem(hMenu.ToInt32(), (Int32)SystemCommands.SC_RESTORE, (Int32)(SystemMenuStatus.MF_BYCOMMAND | SystemMenuStatus.MF_DISABLED));
                EnableMenuItem(hMenu.ToInt32(), (Int32)SystemCommands.SC_MAXIMIZE, (Int32)(SystemMenuStatus.MF_BYCOMMAND | SystemMenuStatus.MF_ENABLED));
            }

            DeleteMenu(hMenu.ToInt32(), (Int32)SystemCommands.SC_SIZE, MF_BYCOMMAND);


            RECT lprc = new RECT();

            int iRetCmd = TrackPopupMenu(hMenu.ToInt32(), TPM_RIGHTBUTTON | TPM_RETURNCMD, (int)position.X, (int)position.Y, 0, this._windowHandle.ToInt32(), ref lprc);

            if (iRetCmd != 0)
            {
                // Restore is applied through WindowState directly; every other choice is posted as
                // WM_SYSCOMMAND for default handling.
                if (iRetCmd == (Int32)SystemCommands.SC_RESTORE)
                {
                    this.WindowState = System.Windows.WindowState.Normal;
                }
                else
                {
                    PostMessage(this._windowHandle.ToInt32(), WM_SYSCOMMAND, iRetCmd, 0);
                }
            }
        }


        public event EventHandler HandleInitialized;
        /// <summary>
        /// Hooks WndProc, stores the native handle and resets menu alignment, then notifies
        /// HandleInitialized. Handler exceptions are logged instead of propagating into window
        /// creation.
        /// </summary>
        void InitializeWindowSource(object sender, EventArgs e)
        {
            hwndSource = PresentationSource.FromVisual(sender as Visual) as HwndSource;
            if (hwndSource != null) hwndSource.AddHook(new HwndSourceHook(WndProc));

            var helper = new WindowInteropHelper(this);
            this._windowHandle = helper.Handle;

            SetAlignment();

            try
            {
                // The sender passed is null, so subscribers must not rely on it.
                if (HandleInitialized != null) HandleInitialized(null, new EventArgs());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }



        /// <summary>
        /// On any of the five settings-change messages, schedules SetAlignment through
        /// TaskEx.TryRun after a 2 ms sleep. It never sets handled, so every message still reaches
        /// default processing.
        /// </summary>
        IntPtr WndProc(IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            switch (msg)
            {
                case WM_WININICHANGE:
                case WM_DEVICECHANGE:
                case WM_DISPLAYCHANGE:
                case WM_THEMECHANGED:
                case WM_SYSCOLORCHANGE:
                    try
                    {
                        TaskEx.TryRun(() =>
                        {
                            Thread.Sleep(2);
                            SetAlignment();
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }

                    break;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// When MenuDropAlignment is true, writes false into SystemParameters' private static
        /// _menuDropAlignment field so WPF popups and menus open left-aligned. If the field is
        /// missing, SetValue on null throws, and the catch logs the failure.
        /// </summary>
        public static void SetAlignment()
        {
            if (SystemParameters.MenuDropAlignment == true)
            {
                // If the user has requested that pop-ups be right aligned, reset the alignment to left.

                try
                {
                    var field = typeof(SystemParameters).GetField("_menuDropAlignment",

                                         System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);



                    field.SetValue(null, false);



                    Boolean bTest = SystemParameters.MenuDropAlignment;

                }
                catch
                {
                    Logger.Error("Failed to fix menu alignment.");
                }
            }
        }

        /// <summary>
        /// Must be assigned by the application; while it is null, ShowModal centers modals on
        /// screen and sets no owner or overlay.
        /// </summary>
        public static WindowEx MainWindow
        {
            get
            {
                return WindowEx.mainWindow;
            }
            set
            {
                WindowEx.mainWindow = value;
            }
        }

        public bool IsModalVisible
        {
            get { return (bool)GetValue(IsModalVisibleProperty); }
            set { SetValue(IsModalVisibleProperty, value); }
        }

        public object ModalContent
        {
            get { return GetValue(ModalContentProperty); }
            set { SetValue(ModalContentProperty, value); }
        }

        /// <summary>
        /// A background click closes the tracked window only when IsModal reports false; windows
        /// shown with ShowDialog stay open.
        /// </summary>
        void windowModal_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Logger.Info("User is attempting to close modal by clicking background.");
            if (_modalWindow != null && !_modalWindow.IsModal())
            {
                _modalWindow.Close();
            }
        }

        /// <summary>
        /// Queues ShowModal through AppHelper.BeginInvoke, centered on the owner, and returns at
        /// once without waiting for the window.
        /// </summary>
        public static void ShowModalAsync(Window modal, bool isModal = true)
        {
           AppHelper.BeginInvoke(() =>
           {
               ShowModal(modal, isModal, WindowStartupLocation.CenterOwner);
           });
        }

        /// <summary>
        /// Runs through AppHelper.Invoke. When MainWindow exists, it raises the overlay, calls
        /// ShowFocus on MainWindow with false, makes MainWindow the owner if none is set, collapses
        /// any element in ModalContent and applies the given location. It then records the window
        /// and subscribes to Closed before showing it, so cleanup runs however the window closes.
        /// </summary>
        public static void ShowModal(Window modal, bool isModal = true, WindowStartupLocation centerLocation = System.Windows.WindowStartupLocation.CenterOwner)
        {
            AppHelper.Invoke(() =>
            {
                try
                {

                    if (MainWindow != null)
                    {
                        MainWindow.IsModalVisible = true;
                        WindowExtension.ShowFocus(MainWindow, false);
                        if (modal.Owner == null)
                            modal.Owner = MainWindow;

                        if (MainWindow.ModalContent is System.Windows.FrameworkElement)
                            (MainWindow.ModalContent as System.Windows.FrameworkElement).Visibility = Visibility.Collapsed;
                        modal.WindowStartupLocation = centerLocation;
                    }
                    else
                    {
                        modal.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    }

                    _modalWindow = modal;

                    modal.Closed += modal_Closed;

                    // ShowDialog blocks until the window closes. An already visible window cannot
                    // be shown as a dialog, so it falls back to Show.
                    if (isModal && !modal.IsVisible)
                        modal.ShowDialog();
                    else
                        modal.Show();


                }
                catch (Exception e)
                {
                    Logger.Error(e, "ShowModal failed. Window: " + modal);
                    // Runs the close cleanup directly, so a failed show still restores the overlay
                    // state and clears _modalWindow.
                    modal_Closed(modal, EventArgs.Empty);
                }

            });
        }

        /// <summary>
        /// Unsubscribes, clears the tracked window and restores MainWindow. If ModalContent is
        /// null, the overlay is hidden; otherwise the element ShowModal collapsed is shown again
        /// and the overlay stays visible.
        /// </summary>
        static void modal_Closed(object sender, EventArgs e)
        {
            ((Window)sender).Closed -= modal_Closed;

            _modalWindow = null;

            if (MainWindow != null)
            {
                try
                {
                    if (MainWindow.ModalContent == null)
                        MainWindow.IsModalVisible = false;
                    else if (MainWindow.ModalContent is System.Windows.FrameworkElement)
                        (MainWindow.ModalContent as System.Windows.FrameworkElement).Visibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }
    }

    /// <summary>
    /// Routed commands that OnApplyTemplate binds to OnCommand on each WindowEx; any element inside
    /// the window can raise them.
    /// </summary>
    public class WindowExCommands
    {
        public WindowExCommands() { }

        public static readonly ICommand MinimizeWindow = new RoutedUICommand(
            "Minimize Window",
            "MinimizeWindowCommand",
            typeof(WindowExCommands));

        public static readonly ICommand MaximizeWindow = new RoutedUICommand(
            "Maximize Window",
            "MaximizeWindowCommand",
            typeof(WindowExCommands));

        public static readonly ICommand CloseWindow = new RoutedUICommand(
            "Close Window",
            "CloseWindow",
            typeof(WindowExCommands));
    }
}
