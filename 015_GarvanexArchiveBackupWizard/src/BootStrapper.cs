/*
 * Entry point and host setup for the wizard. Main adds domain-wide exception tracing, parses the
 * arguments and calls the private Start. That Start loads settings, sets the UI culture and the
 * shared UI strings, makes sure a Windows Forms synchronization context exists, posts the wizard
 * run onto it and runs a message loop that the posted action ends. The public Start does the same
 * for a host window: its dialogs get that window as owner, and Exit ends only this thread's loop.
 * UI-thread exceptions go to Application_ThreadException, which shows an error dialog and exits on
 * Abort.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

using Quanelin.Localization;

using Garvanex.ArchiveBackupWizard.Infrastructure;
using Garvanex.ArchiveBackupWizard.Properties;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.CommandLine;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Utililities;

using ManagedUtilities;

using DialogOptions = Garvanex.Infrastructure.Bindings.DialogOptions;
using LocalizationHelpers = Garvanex.Infrastructure.Localization.LocalizationHelpers;
using PresentationHelpers = Garvanex.Infrastructure.Bindings.Helpers;
using Resources = Garvanex.ArchiveBackupWizard.Properties.Resources;

#endregion

namespace Garvanex.ArchiveBackupWizard
{
	[System.ComponentModel.Localizable(false)]
	public partial class BootStrapper
	{
		#region - Constructor -

		/// <summary>
		/// CatchException sends UI-thread exceptions to the ThreadException event. It is set in the
		/// static constructor because Windows Forms rejects this call once a window has been
		/// created.
		/// </summary>
		static BootStrapper()
		{
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
		}

		#endregion

		#region - Methods -

		/// <summary>
		/// Visual styles and the text rendering default must be set before any window is created,
		/// so this runs early in startup. The preferred culture becomes the UI culture for the
		/// resource lookups that follow.
		/// </summary>
		public static void ConfigureUi()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			var culture = CultureInfoConfiguration.GetPreferredCultureInfo();
			Ralsavel.Diagnostics.Trace.Write("Setting locale {0} ({1})", new object[] { culture.LCID, culture.Name });
			Thread.CurrentThread.CurrentUICulture = culture;
			NativeLocaleHelper.UpdateLocale();
			Ralsavel.Diagnostics.Trace.Write("Application has configured locale");
		}

		/// <summary>
		/// Unlike the private Start, this skips ConfigureUi and the ApplicationExit hook that saves
		/// settings.
		/// </summary>
		public void Start(IWin32Window parent, string host, string user, string password)
		{
			_parentWin32Window = parent;

			InitializeSettings();
			ConfigureUiGlobals();

			Application.ThreadException += Application_ThreadException;

			try
			{
				// Posting defers the wizard until Application.Run pumps messages. The finally
				// block unhooks the handler and calls Exit even if the wizard throws, so Run
				// returns.
				PresentationHelpers.Post(
					SynchronizationContext.Current,
					() =>
					{
						// Every dialog shown during this run passes through this handler, which
						// attaches the host window as owner.
						DialogUtils.DialogShowing += DialogUtils_DialogShowing;

						try
						{
							var backupApplication = new ArchiveBackupApplication(_parentWin32Window);
							backupApplication.Start(host, user, password);
						}
						finally
						{
							DialogUtils.DialogShowing -= DialogUtils_DialogShowing;
							Exit();
						}
					}
					);

				Application.Run();
			}
			finally
			{
				Application.ThreadException -= Application_ThreadException;
			}
		}

		private static void Application_ApplicationExit(object sender, EventArgs e)
		{
			Settings.Default.Save();
		}

		/// <summary>
		/// Abort, chosen in the dialog or forced when that dialog itself fails, ends the loop; any
		/// other choice keeps the application running. The fallback MessageBox result is ignored.
		/// </summary>
		private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Ralsavel.Diagnostics.Trace.Write(e.Exception);

			DialogResult dlgRes;
			try
			{
				dlgRes = DialogUtils.ShowExceptionDialog(e.Exception, "Error");
			}
			catch (Exception)
			{
				// last resort
				try
				{
					MessageBox.Show("Fatal Windows Forms Error", "Fatal Windows Forms Error",
						MessageBoxButtons.AbortRetryIgnore,
						MessageBoxIcon.Stop);
				}
				finally
				{
					dlgRes = DialogResult.Abort;
				}
			}

			if (dlgRes == DialogResult.Abort)
			{
				Exit();
			}
		}

		private static void ConfigureUiGlobals()
		{
			// Keys are wrapped by UiGlobals.Tag and compared case-insensitively. The OEM key list
			// comes from the invariant resource set, keeping string entries only, while each value
			// is read with GetString and so follows the current UI culture set in ConfigureUi.
			var strings = Quanelin.Localization.Helpers.GetTable().ToDictionary(
				x => UiGlobals.Tag(x.Key),
				x => x.Value,
				StringComparer.OrdinalIgnoreCase
				);

			//-------------------------------------------------------------
			// common archive backup strings
			//-------------------------------------------------------------
			var commonStrings =
				Oem.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true)
				.ToDictionary(null)
				.Where(x => x.Value is string)
				.ToDictionary(x => UiGlobals.Tag(x.Key), x => Oem.ResourceManager.GetString(x.Key), StringComparer.OrdinalIgnoreCase);

			strings.AddFrom(commonStrings);
			UiGlobals.ExpandStrings(strings);

			UiGlobals.Strings = strings;
			UiGlobals.DefaultDialogIcon = Resources.wizards_256x256;

			UiGlobals.FormaterCollection = new Formatters();

			Ralsavel.Diagnostics.Trace.Write("Application has configured UiGlobals");
		}
		
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Ralsavel.Diagnostics.Trace.Write("CurrentDomain_UnhandledException");
			Ralsavel.Diagnostics.Trace.Write(((Exception)e.ExceptionObject));
		}

		/// <summary>
		/// An owner already set is kept. With a host window, minimizing is disabled on each dialog.
		/// </summary>
		private void DialogUtils_DialogShowing(object sender, DialogUtils.DialogShowingEventArgs e)
		{
			if (e.Owner == null)
			{
				e.Owner = _parentWin32Window;
			}

			if (_parentWin32Window != null)
			{
				e.Form.MinimizeBox = false;
			}
		}

		/// <summary>
		/// Without a host window, Application.Exit closes all forms and loops. With one, ExitThread
		/// ends only this thread's loop, and _exited ignores a second call such as an Abort in
		/// ThreadException followed by the posted action's finally.
		/// </summary>
		private void Exit()
		{
			if (_parentWin32Window == null)
			{
				Application.Exit();
			}
			else
			{
				if (_exited)
					return;

				Application.ExitThread();
				_exited = true;
			}
		}
		private static void FirstChanceHandler(object sender, FirstChanceExceptionEventArgs e)
		{
			Ralsavel.Diagnostics.Trace.Write(e.Exception);
		}

		/// <summary>
		/// Initializes archive backup wizard's settings  
		/// </summary>
		private void InitializeSettings()
		{
			// Upgrade copies values kept by a previous application version. If that fails, the
			// settings are reset to defaults rather than stopping startup.
			try
			{
				Settings.Default.Upgrade();
			}
			catch (Exception)
			{
				Settings.Default.Reset();
			}
			Ralsavel.Diagnostics.Trace.Write("Application has initialized settings");
		}

		/// <summary>
		/// Main applicaiton method
		/// </summary>
		/// <param name="args">Application command line arguments</param>
		/// <returns>0 if operation succeed, the exception's HResult otherwise</returns>
		[System.STAThread]
		private static int Main(string[] args)
		{
			AppDomain.CurrentDomain.FirstChanceException += FirstChanceHandler;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

			int exitCode;
			try
			{
				// A parsing failure is rethrown and ends up as the HResult exit code below.
				var parsedArgs = ParseArguments(args);

				var program = new BootStrapper();
				exitCode = program.Start(parsedArgs);
			}
			catch (Exception ex)
			{
				// The exception's HResult becomes the process exit code; a normal run returns 0
				// from Start.
				exitCode = ex.HResult;
			}

			Ralsavel.Diagnostics.Trace.Write(String.Format("Application exited with {0}", exitCode));
			return exitCode;
		}

		private static IList<Argument<ArgumentType>> ParseArguments(string[] args)
		{
			try
			{
				var parsedArgs = new List<Argument<ArgumentType>>();
				for (int i = 0; i < args.Length; i ++)
				{
					// Each raw argument becomes one Argument holding the type the parser reports
					// and the original text.
					var parsedArg = new Argument<ArgumentType>(ArgumentParser.GetArgument(args[i]), args[i]);
					parsedArgs.Add(parsedArg);
				}

				return parsedArgs;
			}
			catch
			{
				Ralsavel.Diagnostics.Trace.Write("Application was unable to parse command line arguments");
				throw;
			}
		}

		private int Start(IList<Argument<ArgumentType>> arguments)
		{
			Application.ThreadException += Application_ThreadException;
			Application.ApplicationExit += Application_ApplicationExit;
			Ralsavel.Diagnostics.Trace.Write("Application is about to start");

			try
			{
				InitializeSettings();

				ConfigureUi();
				ConfigureUiGlobals();

				// Post needs a Windows Forms context, and none exists on this thread until a
				// control is created, so one is installed here.
				if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
				{
					SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				}

				PresentationHelpers.Post(
					SynchronizationContext.Current,
					() =>
					{
						try
						{
							var backupApplication = new ArchiveBackupApplication(null);
							backupApplication.Start(null, null, null);
						}
						finally
						{
							// Ends the loop this action runs in. Under Mono, MessageLoop reads false
							// once a modal dialog's own loop has ended, so it is not asked first.
							Application.ExitThread();
						}
					});

				Application.Run();
			}
			finally
			{
				Application.ApplicationExit -= Application_ApplicationExit;
				Application.ThreadException -= Application_ThreadException;
			}
			return 0;
		}

		#endregion

		#region - Data -

		/// <summary>
		/// One parser shared by all calls to ParseArguments.
		/// </summary>
		private static readonly ArgumentParser<ArgumentType> ArgumentParser = new ArgumentParser<ArgumentType>();
		/// <summary>
		/// Read only on the host-window path of Exit.
		/// </summary>
		private bool _exited = false;
		private IWin32Window _parentWin32Window;

		#endregion
	}
}
