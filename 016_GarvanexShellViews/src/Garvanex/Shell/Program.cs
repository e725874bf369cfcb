using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Tools;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell
{
    /// <summary>
    /// The console's start: the saved settings, the UI culture and UiGlobals, then the console
    /// application itself (login, then the main window).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// UI-thread exceptions go to Application.ThreadException; this must be set before the
        /// first window is made, which a static constructor guarantees.
        /// </summary>
        static Program()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        }

        /// <summary>
        /// Returns 0 when the console closed normally, else the failing exception's HResult.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            try
            {
                InitializeSettings();
                ConfigureUi();
                ConfigureUiGlobals();

                Application.ThreadException += Application_ThreadException;

                var application = new ConsoleApplication
                {
                    DialogSettings = new DialogSettings(),
                    UpdateNotificationSettings = new UpdateNotificationSettings(),
                    // Nothing has been logged in to yet: the login offers localhost and admin.
                    IsFirstRun = Settings.Default.LoginServerMruList == null || Settings.Default.LoginServerMruList.Count == 0
                };
                Globals.ConsoleApplication = application;
                application.Start();

                Settings.Default.Save();
                return 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return ex.HResult;
            }
        }

        /// <summary>
        /// Settings saved by an earlier build are brought forward; if that fails they are reset to
        /// their defaults rather than stopping the start.
        /// </summary>
        private static void InitializeSettings()
        {
            try
            {
                Settings.Default.Upgrade();
            }
            catch (Exception)
            {
                Settings.Default.Reset();
            }
        }

        /// <summary>
        /// Must run before the first window is made: visual styles and the text rendering default
        /// have no effect afterwards.
        /// </summary>
        private static void ConfigureUi()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Thread.CurrentThread.CurrentUICulture = CultureInfoConfiguration.GetPreferredCultureInfo();
        }

        /// <summary>
        /// The tagged string table: the localization strings, then the OEM strings over them;
        /// expansion runs once both are in.
        /// </summary>
        private static void ConfigureUiGlobals()
        {
            var strings = Quanelin.Localization.Helpers.GetTable().ToDictionary(
                x => UiGlobals.Tag(x.Key),
                x => x.Value,
                StringComparer.OrdinalIgnoreCase);

            var oemStrings = Oem.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true)
                .ToDictionary(null)
                .Where(x => x.Value is string);
            foreach (var oemString in oemStrings)
            {
                strings[UiGlobals.Tag(oemString.Key)] = Oem.ResourceManager.GetString(oemString.Key);
            }

            UiGlobals.ExpandStrings(strings);
            UiGlobals.Strings = strings;
            UiGlobals.DefaultDialogIcon = System.Drawing.SystemIcons.Application;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Trace.WriteLine(e.ExceptionObject);
        }

        /// <summary>
        /// Abort in the error dialog ends the console; any other answer keeps it running.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Trace.WriteLine(e.Exception);

            DialogResult result;
            try
            {
                result = DialogUtils.ShowExceptionDialog(e.Exception, "Error");
            }
            catch (Exception)
            {
                result = DialogResult.Abort;
            }

            if (result == DialogResult.Abort)
            {
                Application.Exit();
            }
        }
    }
}
