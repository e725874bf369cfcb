/*
 * Runs the CMS bootstrapper application against a BurnEngine over a bundle data file written into
 * a fresh temp folder per test. Run hooks the static DialogUtils.DialogShowing event. When the
 * wizard dialog is about to show, Run starts Drive on that thread. Drive records each page into
 * _pages, calls the test's callback once per page, then presses Next or Exit. Message boxes raised
 * on the wizard thread are answered from a queue, and their headers are recorded. The engine runs
 * on a worker thread joined with a one-minute limit; the tests then check the exit code, the page
 * sequence, package and feature states and engine variables.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Burn;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views;
using Garvanex.Views.Wizards;
using Install.Bootstrapper;
using Install.Bootstrapper.SetupWizard;
using Install.CMSPackage;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The CMS setup wizard run by the Burn engine stand-in over a bundle made here: the wizard is
    /// shown and driven page by page (Next until its end), message boxes are answered.
    /// </summary>
    /// <summary>The installer's wizards run alone: their message boxes are answered through DialogUtils' static event.</summary>
    [CollectionDefinition("Installer", DisableParallelization = true)]
    public class InstallerCollection
    {
    }

    [Collection("Installer")]
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// Assembly-qualified type name that CreateEngine writes as the Client feature's
        /// TestListType in every bundle it builds.
        /// </summary>
        private const string ClientTests = "Install.Tests.ClientCompatibilityTests, InstallTests";
        /// <summary>
        /// Passed as the package-level TestListType by the prerequisite-failure test, which then
        /// expects the install to end on the AnotherVersionDetected page with a failure exit code.
        /// </summary>
        private const string FailingTests = "Install.Tests.DummyNegativeTests, InstallTests";

        /// <summary>
        /// Per-test temp root: it holds the bundle data file and a data subfolder, and CreateEngine
        /// points DATAFOLDER at that subfolder; Dispose deletes it.
        /// </summary>
        private readonly string _folder;
        /// <summary>
        /// Headers of message boxes answered on the wizard thread, in the order they appeared; the
        /// files-in-use test compares the whole list.
        /// </summary>
        private readonly List<string> _messageHeaders = new List<string>();
        /// <summary>
        /// Page kinds in the order the wizard reached them; Drive appends one entry each time the
        /// current step object changes.
        /// </summary>
        private readonly List<SetupWizardStepViewKind> _pages = new List<SetupWizardStepViewKind>();

        /// <summary>
        /// Runs once per test type, before the first instance is built.
        /// </summary>
        static InstallerTests()
        {
            // Shadow-copied, System.Data.SQLite runs from another folder than the native engine beside the tests.
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLite.Interop.dll");
            string target = Path.Combine(Path.GetDirectoryName(typeof(SQLiteConnection).Assembly.Location), "SQLite.Interop.dll");
            // Copies only when the source exists and the target is missing; File.Copy without
            // overwrite would throw if the file were already there.
            if (File.Exists(source) && !File.Exists(target))
                File.Copy(source, target);
        }

        public InstallerTests()
        {
            // xUnit builds a new instance for each test, so every test gets its own folder; format
            // "N" gives 32 hex digits with no hyphens.
            _folder = Path.Combine(Path.GetTempPath(), "InstallerTests-" + Guid.NewGuid().ToString("N"));
            // The data folder must exist before CreateEngine sets DATAFOLDER and before the
            // existing-data test writes files into it.
            Directory.CreateDirectory(Path.Combine(_folder, "data"));
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a file still held open does not fail the test; the
            // folder then stays in temp, and other exceptions still propagate.
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        [Fact]
        public void InstallFlowInstallsTheChosenComponentsWithProgress()
        {
            BurnEngine engine = CreateEngine(false, "");
            int progress = 0;
            string folder = Path.Combine(_folder, "Program Files", "CMS");

            // The callback accepts the license, sets the folder and locale, deselects Console and
            // reads the progress once the Completed page is reached.
            int exitCode = Run(engine, LaunchAction.Install, (wizard, page) =>
                {
                    if (page == SetupWizardStepViewKind.LicenseAgreement)
                        wizard.IsLicenseAgreementAccepted = true;
                    if (page == SetupWizardStepViewKind.DestinationFolder)
                    {
                        wizard.InstallFolder = folder;
                        wizard.Locale = 1031;
                    }
                    if (page == SetupWizardStepViewKind.ComponentSelection)
                        wizard.UpdateFeature("Console", false);
                    if (page == SetupWizardStepViewKind.Completed)
                        progress = wizard.ProgressPercentage;
                });

            Assert.Equal(0, exitCode);
            // The full sequence is compared, so any extra page, such as an upgrade or
            // existing-data page, fails the test.
            Assert.Equal("InstallWelcome LicenseAgreement DestinationFolder ComponentSelection Installing Completed", string.Join(" ", _pages));
            Assert.Equal(100, progress);
            // Packages[1] is the product, because CreateEngine passes the runtime first and the
            // product second.
            Assert.Equal(PackageState.Present, engine.Packages[1].State);
            // The client's prerequisite checks (DirectX 10 and its graphics adapter) fail here, so the client is left out.
            Assert.Equal("Server=Local Console=Absent Client=Absent", Features(engine));
            // Variable reads the engine variable back as a string, so the locale set as 1031 comes
            // back as "1031".
            Assert.Equal(folder, Variable(engine, "INSTALLFOLDER"));
            Assert.Equal("1031", Variable(engine, "LOCALE"));
        }

        [Fact]
        public void ModifyAddsAComponent()
        {
            BurnEngine engine = CreateEngine(true, "");
            // Features[2] is Client, by the order CreateEngine adds the features; the product
            // starts installed with Client absent.
            engine.Packages[1].Features[2].State = FeatureState.Absent;

            int exitCode = Run(engine, LaunchAction.Modify, (wizard, page) =>
                {
                    if (page == SetupWizardStepViewKind.ComponentSelection)
                        wizard.UpdateFeature("Console", false);
                });

            Assert.Equal(0, exitCode);
            Assert.Equal(SetupWizardStepViewKind.ModifyWelcome, _pages[0]);
            Assert.Equal(SetupWizardStepViewKind.ModifyCompleted, _pages.Last());
            Assert.Equal("Server=Local Console=Absent Client=Absent", Features(engine));
        }

        [Fact]
        public void UninstallRemovesTheProductAndKeepsTheLicenseWhenAsked()
        {
            BurnEngine engine = CreateEngine(true, "");

            int exitCode = Run(engine, LaunchAction.Uninstall, (wizard, page) =>
                {
                    if (page == SetupWizardStepViewKind.UninstallOptions)
                        wizard.KeepLicense = true;
                });

            Assert.Equal(0, exitCode);
            Assert.Equal(SetupWizardStepViewKind.UninstallCompleted, _pages.Last());
            Assert.Equal(PackageState.Absent, engine.Packages[1].State);
            Assert.False(engine.BundleInstalled);
            Assert.Equal("1", Variable(engine, "KEEPLICENSE"));
        }

        [Fact]
        public void UpgradeReplacesAnOlderVersion()
        {
            BurnEngine engine = CreateEngine(false, "");
            // Registers a related MSI at 5.1 against the bundle's 5.2 product, so the wizard opens
            // on UpgradeWelcome instead of InstallWelcome.
            engine.Packages[1].RelatedMsiPackages.Add(new RelatedMsiPackage("{A4B3C2D1-0000-4000-8000-000000000510}", new Version(5, 1, 0, 0)));

            int exitCode = Run(engine, LaunchAction.Install, (wizard, page) =>
                {
                    if (page == SetupWizardStepViewKind.LicenseAgreement)
                        wizard.IsLicenseAgreementAccepted = true;
                });

            Assert.Equal(0, exitCode);
            Assert.Equal(SetupWizardStepViewKind.UpgradeWelcome, _pages[0]);
            Assert.Equal(SetupWizardStepViewKind.UpgradeCompleted, _pages.Last());
            Assert.Equal(PackageState.Present, engine.Packages[1].State);
        }

        /// <summary>
        /// Rows: config 60 with events 5 gives "0"; a lower config version (51) or a different
        /// events version (9) each give "1".
        /// </summary>
        [Theory]
        [InlineData(60, 5, "0")]
        [InlineData(51, 5, "1")]
        [InlineData(60, 9, "1")]
        public void ExistingLicenseIsKeptAndConfigurationIsJudgedByItsVersions(int configVersion, int eventsVersion, string ignoreConfiguration)
        {
            string data = Path.Combine(_folder, "data");
            // The license Type, Central, matches the bundle data's PackageType, and its expiration
            // is written one year from today as yyyy-MM-dd.
            File.WriteAllLines(Path.Combine(data, "license.dat"), new[] {"Type=Central", "Channels=16", "ExpirationDate=" + DateTime.Today.AddYears(1).ToString("yyyy-MM-dd")});
            Directory.CreateDirectory(Path.Combine(data, "Config"));
            // Each database gets one table with a single row holding the value, inserted through
            // CreateDatabase's parameter.
            CreateDatabase(Path.Combine(data, "Config", "VMSLocalConfig.db"), "CREATE TABLE ServerConfiguration (ResourceId INTEGER)", "INSERT INTO ServerConfiguration VALUES (@value)", 7);
            CreateDatabase(Path.Combine(data, "Config", "VMSConfig.db"), "CREATE TABLE DBDetails (DbVersion INTEGER)", "INSERT INTO DBDetails VALUES (@value)", configVersion);
            CreateDatabase(Path.Combine(data, "Config", "VMSEvents.db"), "CREATE TABLE DBDetails (DbVersion INTEGER)", "INSERT INTO DBDetails VALUES (@value)", eventsVersion);
            BurnEngine engine = CreateEngine(false, "");

            int exitCode = Run(engine, LaunchAction.Install, (wizard, page) =>
                {
                    if (page == SetupWizardStepViewKind.LicenseAgreement)
                        wizard.IsLicenseAgreementAccepted = true;
                });

            Assert.Equal(0, exitCode);
            Assert.Contains(SetupWizardStepViewKind.ExistingLicenseDetected, _pages);
            Assert.Contains(SetupWizardStepViewKind.ExistingConfigurationaDetected, _pages);
            Assert.Equal(SetupWizardStepViewKind.ExistingDataCompleted, _pages.Last());
            // The license is kept in every row (IGNORELICENSE "0"); only the configuration verdict
            // varies with the versions.
            Assert.Equal("0", Variable(engine, "IGNORELICENSE"));
            Assert.Equal(ignoreConfiguration, Variable(engine, "IGNORECONFIGURATION"));
        }

        [Fact]
        public void FailingPrerequisitesLeadToTheUnableToInstallPage()
        {
            // As in a fresh process: the installer's start fills the tagged strings itself.
            Controls.UiGlobals.Strings = null;
            // FailingTests becomes the package's TestListType, so the package-level checks run
            // that list before install.
            BurnEngine engine = CreateEngine(false, FailingTests);
            string message = null;

            int exitCode = Run(engine, LaunchAction.Install, (wizard, page) =>
                {
                    if (page == SetupWizardStepViewKind.AnotherVersionDetected)
                        message = wizard.ErrorMessage;
                });

            Assert.Equal((int)MsiExitCode.ERROR_INSTALL_FAILURE, exitCode);
            Assert.Equal(SetupWizardStepViewKind.AnotherVersionDetected, _pages.Last());
            Assert.Contains("minimal requirement test failed", message);
            // The guidance text embeds Oem.ProductName, so the check follows whatever that
            // constant holds.
            Assert.Contains("Change for the " + Oem.ProductName + " or run", message);
            Assert.Equal(PackageState.Absent, engine.Packages[1].State);
        }

        [Fact]
        public void FilesInUseAndRestartArePrompted()
        {
            BurnEngine engine = CreateEngine(false, "");
            // Two entries are put in the product's files-in-use list, so installing raises a
            // "Files in use" message box.
            engine.Packages[1].FilesInUse.Add("4242");
            engine.Packages[1].FilesInUse.Add("GarvanexConsole.exe");
            // Answers are dequeued in order: Ignore for the "Files in use" box, then Yes for
            // "Restart required".
            var answers = new Queue<DialogResult>(new[] {DialogResult.Ignore, DialogResult.Yes});

            int exitCode = Run(engine, LaunchAction.Install, (wizard, page) =>
                {
                    if (page == SetupWizardStepViewKind.LicenseAgreement)
                        wizard.IsLicenseAgreementAccepted = true;
                }, answers);

            Assert.Equal(new[] {"Files in use", "Restart required"}, _messageHeaders);
            // Answering Yes to the restart prompt makes the engine record a restart and return
            // ERROR_SUCCESS_REBOOT_INITIATED.
            Assert.True(engine.RestartInitiated);
            Assert.Equal((int)MsiExitCode.ERROR_SUCCESS_REBOOT_INITIATED, exitCode);
        }

        #region Helpers

        /// <summary>
        /// The CMS bundle: a prerequisite and the product with three features, the client's
        /// feature checked by ClientCompatibilityTests.
        /// </summary>
        private BurnEngine CreateEngine(bool installed, string packageTests)
        {
            // Run points the application at this same path through ApplicationDataFile.
            string dataFile = Path.Combine(_folder, DvrBootstrapperApplication.DataFileName);
            // {0} receives the package-level test list, which is empty unless a test passes one,
            // and {1} the client test list; the XML has no other braces, so string.Format leaves
            // it intact.
            File.WriteAllText(dataFile, string.Format(
                @"<BootstrapperApplicationData xmlns=""http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData"">
  <WixPackageProperties Package=""VcRuntime"" DisplayName=""Runtime"" InstalledSize=""1024"" Version=""14.0.0.0"" />
  <WixPackageProperties Package=""CmsPackage"" DisplayName=""CMS"" InstalledSize=""4096"" Version=""5.2.0.0"" />
  <WixPackageFeatureInfo Package=""CmsPackage"" Feature=""Server"" Title=""Server"" Size=""8192"" Display=""2"" Level=""1"" Attributes=""16"" />
  <WixPackageFeatureInfo Package=""CmsPackage"" Feature=""Console"" Title=""Console"" Size=""2048"" Display=""4"" Level=""1"" Attributes=""0"" />
  <WixPackageFeatureInfo Package=""CmsPackage"" Feature=""Client"" Title=""Client"" Size=""2048"" Display=""6"" Level=""1"" Attributes=""0"" />
  <DvrPackage Package=""CmsPackage"" Installable=""yes"" TestListType=""{0}"" Edition=""CMS"" PackageType=""Central"" Platform=""x64"" HasLicense=""yes"" />
  <DvrFeature Package=""CmsPackage"" Feature=""Client"" TestListType=""{1}"" />
</BootstrapperApplicationData>", packageTests, ClientTests));

            // All three features are Local for an installed bundle and Absent otherwise; tests
            // that need a mix change them afterwards.
            FeatureState state = installed ? FeatureState.Local : FeatureState.Absent;
            var product = new BundlePackage("CmsPackage") {Version = new Version(5, 2, 0, 0), State = installed ? PackageState.Present : PackageState.Absent};
            product.Features.Add(new BundleFeature("Server", state));
            product.Features.Add(new BundleFeature("Console", state));
            product.Features.Add(new BundleFeature("Client", state));
            // The runtime package mirrors the product's Present or Absent state.
            var runtime = new BundlePackage("VcRuntime") {Version = new Version(14, 0, 0, 0), State = product.State};

            // Package order puts the runtime first and the product second, which is why the tests
            // use Packages[1]; ProgressStepDelay paces the simulated progress.
            var engine = new BurnEngine(new Version(5, 2, 0, 0), new[] {runtime, product}, installed) {ProgressStepDelay = 20};
            engine.SetVariable("WixBundleName", "CMS");
            engine.SetVariable("WixBundleManufacturer", "Garvanex");
            // Existing-data detection looks in this folder, where the existing-license test places
            // license.dat and the Config databases.
            engine.SetVariable("DATAFOLDER", Path.Combine(_folder, "data"));
            return engine;
        }

        /// <summary>
        /// Runs the CMS application on the engine with a shown wizard. On each page the wizard
        /// reaches, onPage runs once, then Next (or Finish) is pressed when it can be. Message boxes
        /// take the next of the given answers.
        /// </summary>
        private int Run(BurnEngine engine, LaunchAction action, Action<SetupWizardViewModel, SetupWizardStepViewKind> onPage, Queue<DialogResult> answers = null)
        {
            var application = new CmsBootstrapperApplication {ApplicationDataFile = Path.Combine(_folder, DvrBootstrapperApplication.DataFileName)};
            // Engine's non-public constructor that takes an IBootstrapperEngine wraps the test
            // engine; the Engine property has a non-public setter, hence SetInternal.
            SetInternal(application, "Engine", typeof(Engine).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] {typeof(IBootstrapperEngine)}, null).Invoke(new object[] {engine}));
            // Display.Full makes the wizard show, and Restart.Prompt lets the restart question
            // appear as a message box.
            SetInternal(application, "Command", BurnEngine.CreateCommand(action, Display.Full, Restart.Prompt, null));

            // Set when the wizard dialog shows; only message boxes raised on that same thread are
            // answered by the handler.
            Thread wizardThread = null;
            EventHandler<DialogUtils.DialogShowingEventArgs> showing = (s, e) =>
                {
                    var dialog = e.Form as ViewDialog;
                    var view = dialog == null ? null : dialog.Control as IView;
                    var message = view == null ? null : view.ViewModel as GarvanexMessageBoxViewModel;
                    // Setting Cancel stops the box from being shown modally, and the answer is
                    // placed on its view model's DialogResult instead.
                    if (message != null && Thread.CurrentThread == wizardThread)
                    {
                        _messageHeaders.Add(message.Header);
                        // With no queue, or once the queue is empty, each box gets OK.
                        message.DialogResult = answers != null && answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                        e.Cancel = true;
                    }
                    else if (dialog != null && dialog.Control is WizardDialogView)
                    {
                        // The wizard dialog itself is not cancelled; Drive only attaches a timer
                        // to the thread that is about to show it.
                        wizardThread = Thread.CurrentThread;
                        Drive(dialog, application, onPage);
                    }
                };

            // Attached before the engine starts and removed in finally, even when the join
            // assertion throws.
            DialogUtils.DialogShowing += showing;
            try
            {
                int exitCode = -1;
                // exitCode is written by the worker thread and read only after a successful Join.
                var thread = new Thread(() => exitCode = engine.Run(application));
                thread.Start();
                // On timeout, the failure message carries the engine's log lines.
                Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "The wizard did not finish: " + string.Join(Environment.NewLine, engine.LogLines));
                return exitCode;
            }
            finally
            {
                DialogUtils.DialogShowing -= showing;
            }
        }

        /// <summary>Presses the wizard's buttons from a timer on the wizard's own thread.</summary>
        private void Drive(Form dialog, DvrBootstrapperApplication application, Action<SetupWizardViewModel, SetupWizardStepViewKind> onPage)
        {
            // A WinForms timer ticks on the thread that created it; Drive runs inside the
            // DialogShowing handler on the wizard's thread, so the ticks run in that dialog's
            // message loop, every 20 ms.
            var timer = new System.Windows.Forms.Timer {Interval = 20};
            // Last step object seen, compared by reference to notice a page change.
            WizardStep page = null;
            timer.Tick += (s, e) =>
                {
                    SetupWizardViewModel wizard = application.Wizard;
                    var step = wizard.CurrentStep as SetupWizardStep;
                    // The pages are driven once Detect has completed.
                    if (wizard.Phase == Phase.None || step == null)
                        return;
                    // The first tick on a new page only records it and runs the callback, then
                    // returns, so the callback's changes are in place before Next is pressed on a
                    // later tick.
                    if (step != page)
                    {
                        page = step;
                        _pages.Add(step.Kind);
                        onPage(wizard, step.Kind);
                        return;
                    }
                    // While busy, for example on the Installing page, ticks wait.
                    if (wizard.IsBusy)
                        return;
                    // Next when it can run; otherwise Exit when the page offers it, which ends the
                    // final page.
                    if (wizard.CanExecuteNextCommand())
                        wizard.ExecuteNextCommand();
                    else if (wizard.ExitCommand != null)
                        wizard.ExecuteExitCommand();
                };
            // The timer is disposed with the form so it stops ticking after the wizard closes.
            dialog.FormClosed += (s, e) => timer.Dispose();
            timer.Start();
        }

        private static void SetInternal(object target, string property, object value)
        {
            // Finds the public property on BootstrapperApplication and invokes its non-public
            // setter; GetSetMethod(true) returns non-public accessors too.
            typeof(BootstrapperApplication).GetProperty(property).GetSetMethod(true).Invoke(target, new[] {value});
        }

        private static void CreateDatabase(string fileName, string create, string insert, int value)
        {
            // SQLite creates the file on open if it does not exist; the parent Config folder must
            // already exist.
            using (var connection = new SQLiteConnection("Data Source=" + fileName))
            {
                connection.Open();
                using (var command = new SQLiteCommand(create, connection))
                    command.ExecuteNonQuery();
                using (var command = new SQLiteCommand(insert, connection))
                {
                    // The value goes in as the @value parameter instead of being concatenated into
                    // the SQL.
                    command.Parameters.AddWithValue("@value", value);
                    command.ExecuteNonQuery();
                }
            }
        }

        private static string Features(BurnEngine engine)
        {
            // Gives "Id=State" for each product feature, joined by spaces in the order they were
            // added: Server, Console, Client.
            return string.Join(" ", engine.Packages[1].Features.Select(x => x.Id + "=" + x.State));
        }

        private static string Variable(BurnEngine engine, string name)
        {
            var text = new System.Text.StringBuilder(256);
            int length = text.Capacity;
            // "[NAME]" is formatted into the builder, with its 256 capacity passed as the buffer
            // length; a non-zero result gives null. For INSTALLFOLDER the text is the folder path.
            return engine.FormatString("[" + name + "]", text, ref length) == 0 ? text.ToString() : null;
        }

        #endregion
    }
}
