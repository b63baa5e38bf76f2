/*
 * Sets up the application object. It registers a handler for unhandled exceptions, creates the
 * root PhoneApplicationFrame once, and shows that frame only after its first navigation completes.
 * While a debugger is attached, it shows the frame-rate counter, stops the phone from idling, and
 * breaks into the debugger on navigation failures and unhandled exceptions. The launching,
 * activation, deactivation and closing handlers are empty.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;

namespace PhoneApp1
{
    public partial class App : Application
    {
        public App()
        {
            // Subscribed before InitializeComponent so that exceptions thrown while the XAML loads
            // also reach the handler.
            this.UnhandledException += new EventHandler<ApplicationUnhandledExceptionEventArgs>(Application_UnhandledException);

            InitializeComponent();

            InitializePhoneApplication();

            if (System.Diagnostics.Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                // Turning off idle detection keeps the screen from locking during a debug session.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger a failed navigation is neither handled nor marked handled here.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        public PhoneApplicationFrame RootFrame { get; private set; }
        /// <summary>
        /// Guards InitializePhoneApplication so that a second call cannot create a second frame.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;
            RootFrame = new PhoneApplicationFrame();
            // The frame is created here but becomes RootVisual only in
            // CompleteInitializePhoneApplication, after the first page has loaded.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
            // Unsubscribing makes this a one-time step, so later navigations leave RootVisual
            // alone.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

    }
}
