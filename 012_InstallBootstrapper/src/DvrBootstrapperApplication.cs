using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

using Garvanex;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Setup;
using Garvanex.Views.Wizards;

using Install.Bootstrapper.Properties;
using Install.Tests;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using WizardFlow = Install.Bootstrapper.SetupWizard.WizardFlow;

namespace Install.Bootstrapper
{
    /// <summary>
    /// The bootstrapper application of the product's bundles. It reads the bundle's packages and
    /// features from the BootstrapperApplicationData.xml that the engine lays beside it, detects
    /// existing data, runs the setup wizard on its own thread and quits the engine with the
    /// wizard's exit code.
    /// </summary>
    /// <remarks>
    /// Besides WiX's own tables, the data file holds two tables of the bundle:
    /// DvrPackage (Package, Installable, TestListType, Edition, PackageType, Platform, HasLicense)
    /// and DvrFeature (Package, Feature, TestListType). Bundle variables the application reads:
    /// TARGETFOLDER, MANUFACTURER, INSTALLFOLDER, INSTALLLOCALE, LOCALE, LCIDS (";"-separated),
    /// DATAFOLDER (where license.dat and Config live) and, set by the bundle's searches for an
    /// installed product, INSTALLEDEDITION, INSTALLEDPACKAGETYPE and INSTALLEDPLATFORM.
    /// </remarks>
    public abstract class DvrBootstrapperApplication : BootstrapperApplication
    {
        public const string DataFileName = "BootstrapperApplicationData.xml";

        private const int msidbFeatureAttributesUIDisallowAbsent = 16;

        private readonly List<Package> _packages = new List<Package>();
        private volatile bool _cancelRequested;
        private LaunchAction _plannedAction;

        protected DvrBootstrapperApplication()
        {
            ApplicationDataFile = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), DataFileName);
            Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        public event EventHandler<InstallProgressEventArgs> InstallProgress;

        /// <summary>The bundle's data file; beside the application unless set before the run.</summary>
        public string ApplicationDataFile { get; set; }

        public IList<Package> Packages
        {
            get { return _packages; }
        }

        /// <summary>The product this bundle installs.</summary>
        public PackageInfo PackageInfo { get; private set; }

        /// <summary>The product of the same family found installed by Detect; null when none is.</summary>
        public PackageInfo InstalledPackageInfo { get; private set; }

        public ExistingData ExistingData { get; private set; }

        /// <summary>Properties given on the command line as NAME=value; a number is held as a long.</summary>
        public IDictionary<string, object> Variables { get; private set; }

        public Phase CurrentPhase { get; private set; }

        /// <summary>The wizard of the current run.</summary>
        public SetupWizardViewModel Wizard { get; private set; }

        public IEnumerable<int> Lcids
        {
            get
            {
                string text = GetString("LCIDS", null);
                if (string.IsNullOrEmpty(text))
                    return new[] {Thread.CurrentThread.CurrentUICulture.LCID};

                var lcids = new List<int>();
                foreach (string part in text.Split(new[] {';', ','}, StringSplitOptions.RemoveEmptyEntries))
                {
                    int lcid;
                    if (int.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lcid))
                        lcids.Add(lcid);
                }
                return lcids;
            }
        }

        /// <summary>Disk space of the installable package with the features planned to be local.</summary>
        public long BytesRequired
        {
            get
            {
                Package package = InstallablePackage;
                if (package == null) return 0;
                return package.Size + package.Features.Where(x => x.PlannedState == FeatureState.Local).Sum(x => x.Size);
            }
        }

        /// <summary>Disk space of the installable package with the features that cannot be left out.</summary>
        public long MinimumBytesRequired
        {
            get
            {
                Package package = InstallablePackage;
                if (package == null) return 0;
                return package.Size + package.Features.Where(x => !x.IsEditable).Sum(x => x.Size);
            }
        }

        public bool IsUpgrade
        {
            get
            {
                return InstalledPackageInfo != null && InstalledPackageInfo.MsiVersion != null && PackageInfo != null && PackageInfo.MsiVersion != null
                       && InstalledPackageInfo.MsiVersion < PackageInfo.MsiVersion;
            }
        }

        public bool CrossOemUpgradeAllowed
        {
            get
            {
                if (InstalledPackageInfo == null || PackageInfo == null) return false;
                return InstallationDefines.CrossOEMUpgradeAllowed(InstalledPackageInfo.Edition, PackageInfo.Edition);
            }
        }

        private Package InstallablePackage
        {
            get { return _packages.FirstOrDefault(x => x.IsInstallable); }
        }

        #region Values for the wizard

        public string GetTargetFolder()
        {
            return GetString("TARGETFOLDER", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
        }

        public string GetManufacturer()
        {
            return GetString("MANUFACTURER", GetString("WixBundleManufacturer", string.Empty));
        }

        public string GetInstallFolder()
        {
            return GetString("INSTALLFOLDER", Path.Combine(GetTargetFolder(), GetManufacturer(), GetString("WixBundleName", string.Empty)));
        }

        /// <summary>The language of setup: INSTALLLOCALE, else the user's language when the bundle offers it, else the bundle's first.</summary>
        public int GetInstallLocale()
        {
            int lcid = Thread.CurrentThread.CurrentUICulture.LCID;
            List<int> lcids = Lcids.ToList();
            return (int)GetNumber("INSTALLLOCALE", lcids.Contains(lcid) || lcids.Count == 0 ? lcid : lcids[0]);
        }

        public int GetProductLocale()
        {
            return (int)GetNumber("LOCALE", GetInstallLocale());
        }

        public Platform GetPlatform()
        {
            return PackageInfo != null ? PackageInfo.Platform : Platform.x86;
        }

        /// <summary>Reloads the wizard's texts in the thread's UI language.</summary>
        public void RefreshStrings()
        {
            Resources.Culture = Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>Asks the engine to stop the running Apply at its next callback and roll back.</summary>
        public void RequestCancel()
        {
            _cancelRequested = true;
        }

        /// <summary>
        /// Creates the named ITestList (a type name, with or without its assembly) and runs its
        /// tests in order. A test that throws counts as failed, with the exception's message. No
        /// type name gives no tests.
        /// </summary>
        public IList<ITest> RunTests(string testListType)
        {
            var results = new List<ITest>();
            if (string.IsNullOrEmpty(testListType))
                return results;

            // A name without its assembly, or of an assembly not found, is looked up among the checks.
            Type type = Type.GetType(testListType, false) ?? typeof(ExistingData).Assembly.GetType(testListType.Split(',')[0].Trim(), false);
            if (type == null)
            {
                results.Add(new Test {Title = testListType, Passed = false, Message = string.Format(Resources.DvrBootstrapperApplication_TestListNotFound_Format, testListType)});
                return results;
            }

            var testList = (ITestList)Activator.CreateInstance(type);
            foreach (ITest test in testList.Tests)
            {
                try
                {
                    test.Run();
                    results.Add(test);
                }
                catch (Exception ex)
                {
                    Engine.Log(LogLevel.Error, string.Format("Test {0} failed: {1}", test.Title, ex));
                    results.Add(new Test {Title = test.Title, Passed = false, Message = ex.Message});
                }
            }
            return results;
        }

        #endregion

        #region Run

        /// <summary>The wizard of this bundle, built on the application's thread.</summary>
        protected abstract SetupWizardViewModel CreateWizard();

        /// <summary>The existing data this bundle looks for; none by default.</summary>
        protected virtual ExistingData CreateExistingData()
        {
            return null;
        }

        /// <summary>The window that shows the wizard.</summary>
        protected virtual Control CreateWizardView(SetupWizardViewModel wizard)
        {
            return new WizardDialogView {ViewModel = wizard};
        }

        protected override void Run()
        {
            int exitCode;
            var context = new WizardSynchronizationContext();
            try
            {
                SynchronizationContext.SetSynchronizationContext(context);
                ConfigureUiGlobals();
                ReadCommandLine();
                ReadApplicationData();

                ExistingData = CreateExistingData();
                if (ExistingData != null)
                    ExistingData.Detect(GetDataFolder(), PackageInfo);

                Wizard = CreateWizard();
                if (Command.Display == Display.Full)
                {
                    Engine.Detect();
                    DialogUtils.ShowDialogView(CreateWizardView(Wizard));
                }
                else
                    RunUnattended(Wizard);

                exitCode = GetExitCode(Wizard);
            }
            catch (Exception ex)
            {
                Engine.Log(LogLevel.Error, ex.ToString());
                exitCode = (int)MsiExitCode.ERROR_INSTALL_FAILURE;
            }
            context.Dispose();
            Engine.Quit(exitCode);
        }

        /// <summary>The tagged strings of ToUi: the localization table, then the OEM strings over it.</summary>
        private static void ConfigureUiGlobals()
        {
            var strings = Quanelin.Localization.Helpers.GetTable().ToDictionary(x => UiGlobals.Tag(x.Key), x => x.Value, StringComparer.OrdinalIgnoreCase);
            foreach (var oemString in Oem.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true).ToDictionary(null).Where(x => x.Value is string))
                strings[UiGlobals.Tag(oemString.Key)] = Oem.ResourceManager.GetString(oemString.Key);
            UiGlobals.ExpandStrings(strings);
            UiGlobals.Strings = strings;
        }

        /// <summary>
        /// Carries calls to the application's thread through a control made on it, so that each
        /// run of the application (the bundle may be started again in one process) has its own.
        /// </summary>
        private sealed class WizardSynchronizationContext : SynchronizationContext, IDisposable
        {
            private readonly Control _control = new Control();

            public WizardSynchronizationContext()
            {
                IntPtr handle = _control.Handle;
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_control.InvokeRequired)
                    _control.Invoke(d, state);
                else
                    d(state);
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _control.BeginInvoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            public void Dispose()
            {
                _control.Dispose();
            }
        }

        /// <summary>
        /// Without a window the wizard moves on by itself after each phase, and closes when it
        /// stops on a page that needs the engine (a failure) or reaches its end.
        /// </summary>
        private void RunUnattended(SetupWizardViewModel wizard)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            bool closed = false;
            Action next = () =>
                {
                    if (closed) return;
                    if (!wizard.IsBusy && wizard.CurrentStep != null && wizard.CurrentStep.IsRequired)
                        wizard.Close(true);
                    else
                        wizard.AutoForward();
                };
            EventHandler<DetectCompleteEventArgs> detectComplete = (s, e) => context.Post(x => next(), null);
            EventHandler<PlanCompleteEventArgs> planComplete = (s, e) => context.Post(x => next(), null);
            EventHandler<ApplyCompleteEventArgs> applyComplete = (s, e) => context.Post(x => next(), null);

            wizard.IsAutoForward = true;
            wizard.Closed += (s, e) =>
                {
                    closed = true;
                    Application.ExitThread();
                };
            DetectComplete += detectComplete;
            PlanComplete += planComplete;
            ApplyComplete += applyComplete;
            try
            {
                Engine.Detect();
                Application.Run();
            }
            finally
            {
                DetectComplete -= detectComplete;
                PlanComplete -= planComplete;
                ApplyComplete -= applyComplete;
            }
        }

        /// <summary>
        /// The wizard's status; a successful run that needs a restart ends with 3010, or 1641 when
        /// the restart was started.
        /// </summary>
        private static int GetExitCode(SetupWizardViewModel wizard)
        {
            if (wizard.Status == MsiExitCode.ERROR_SUCCESS)
            {
                if (wizard.ApplyRestart == ApplyRestart.RestartRequired)
                    return (int)MsiExitCode.ERROR_SUCCESS_REBOOT_REQUIRED;
                if (wizard.ApplyRestart == ApplyRestart.RestartInitiated)
                    return (int)MsiExitCode.ERROR_SUCCESS_REBOOT_INITIATED;
            }
            return (int)wizard.Status;
        }

        /// <summary>The folder of the product's data (license and configuration).</summary>
        protected string GetDataFolder()
        {
            return GetString("DATAFOLDER", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), GetManufacturer()));
        }

        private void ReadCommandLine()
        {
            Variables.Clear();
            foreach (string arg in SplitCommandLine(Command.CommandLine))
            {
                int separator = arg.IndexOf('=');
                if (separator <= 0) continue;

                string name = arg.Substring(0, separator).Trim();
                string text = arg.Substring(separator + 1).Trim();
                long number;
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                    Variables[name] = number;
                else
                    Variables[name] = text;
            }
        }

        /// <summary>Splits a command line at spaces outside double quotes.</summary>
        private static IEnumerable<string> SplitCommandLine(string commandLine)
        {
            var arg = new System.Text.StringBuilder();
            bool quoted = false;
            foreach (char c in (commandLine ?? string.Empty) + " ")
            {
                if (c == '"')
                    quoted = !quoted;
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (arg.Length > 0)
                        yield return arg.ToString();
                    arg.Clear();
                }
                else
                    arg.Append(c);
            }
        }

        private void ReadApplicationData()
        {
            _packages.Clear();
            XElement root = XDocument.Load(ApplicationDataFile).Root;
            XNamespace ns = root.Name.Namespace;

            foreach (XElement element in root.Elements(ns + "WixPackageProperties"))
            {
                var package = new Package((string)element.Attribute("Package"))
                    {
                        Name = (string)element.Attribute("DisplayName") ?? (string)element.Attribute("Package"),
                        Size = ToLong((string)element.Attribute("InstalledSize"))
                    };
                _packages.Add(package);

                XElement data = root.Elements(ns + "DvrPackage").FirstOrDefault(x => (string)x.Attribute("Package") == package.Id);
                if (data == null) continue;

                package.IsInstallable = IsYes((string)data.Attribute("Installable"));
                package.TestListType = (string)data.Attribute("TestListType");
                if (package.IsInstallable)
                {
                    Version version;
                    PackageInfo = new PackageInfo
                        {
                            Edition = (string)data.Attribute("Edition"),
                            PackageType = (string)data.Attribute("PackageType"),
                            Platform = ToPlatform((string)data.Attribute("Platform"), Platform.x64),
                            HasLicense = IsYes((string)data.Attribute("HasLicense")),
                            MsiVersion = Version.TryParse((string)element.Attribute("Version") ?? string.Empty, out version) ? version : null
                        };
                }
            }

            foreach (XElement element in root.Elements(ns + "WixPackageFeatureInfo"))
            {
                Package package = _packages.FirstOrDefault(x => x.Id == (string)element.Attribute("Package"));
                if (package == null) continue;

                int attributes = (int)ToLong((string)element.Attribute("Attributes"));
                var feature = new Feature((string)element.Attribute("Feature"))
                    {
                        Name = (string)element.Attribute("Title") ?? (string)element.Attribute("Feature"),
                        Size = ToLong((string)element.Attribute("Size")),
                        IsVisible = (string)element.Attribute("Display") != "0",
                        IsEditable = (attributes & msidbFeatureAttributesUIDisallowAbsent) == 0,
                        PlannedState = (string)element.Attribute("Level") == "0" ? FeatureState.Absent : FeatureState.Local
                    };
                XElement data = root.Elements(ns + "DvrFeature").FirstOrDefault(x => (string)x.Attribute("Package") == package.Id && (string)x.Attribute("Feature") == feature.Id);
                if (data != null)
                    feature.TestListType = (string)data.Attribute("TestListType");
                package.Features.Add(feature);
            }

            if (PackageInfo == null)
                throw new InvalidOperationException(string.Format(Resources.DvrBootstrapperApplication_NoInstallablePackage_Format, ApplicationDataFile));
        }

        private static bool IsYes(string value)
        {
            return value == "yes" || value == "1";
        }

        private static long ToLong(string value)
        {
            long number;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
        }

        private static Platform ToPlatform(string value, Platform defaultValue)
        {
            Platform platform;
            return Enum.TryParse(value, true, out platform) ? platform : defaultValue;
        }

        private string GetString(string name, string defaultValue)
        {
            if (!Engine.StringVariables.Contains(name)) return defaultValue;
            string value = Engine.StringVariables[name];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private long GetNumber(string name, long defaultValue)
        {
            return Engine.NumericVariables.Contains(name) ? Engine.NumericVariables[name] : defaultValue;
        }

        private Package FindPackage(string id)
        {
            return _packages.FirstOrDefault(x => x.Id == id);
        }

        #endregion

        #region Engine callbacks

        protected override void OnDetectBegin(DetectBeginEventArgs args)
        {
            CurrentPhase = Phase.Detect;
            InstalledPackageInfo = null;
            base.OnDetectBegin(args);
        }

        /// <summary>
        /// A product that shares the installable package's upgrade code is the installed product.
        /// Its edition, type and platform come from the bundle's searches; a value they did not
        /// find is taken to be this package's.
        /// </summary>
        protected override void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args)
        {
            Package package = FindPackage(args.PackageId);
            if (package != null && package.IsInstallable)
            {
                InstalledPackageInfo = new PackageInfo
                    {
                        Edition = GetString("INSTALLEDEDITION", PackageInfo.Edition),
                        PackageType = GetString("INSTALLEDPACKAGETYPE", PackageInfo.PackageType),
                        Platform = ToPlatform(GetString("INSTALLEDPLATFORM", null), PackageInfo.Platform),
                        HasLicense = PackageInfo.HasLicense,
                        MsiVersion = args.Version
                    };
            }
            base.OnDetectRelatedMsiPackage(args);
        }

        protected override void OnDetectMsiFeature(DetectMsiFeatureEventArgs args)
        {
            Package package = FindPackage(args.PackageId);
            Feature feature = package == null ? null : package.Features.FirstOrDefault(x => x.Id == args.FeatureId);
            if (feature != null)
                feature.DetectedState = args.State;
            base.OnDetectMsiFeature(args);
        }

        /// <summary>An installed package keeps its installed features unless the user changes them.</summary>
        protected override void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
            Package package = FindPackage(args.PackageId);
            if (package != null)
            {
                package.State = args.State;
                if (args.State == PackageState.Present)
                {
                    foreach (Feature feature in package.Features)
                        feature.PlannedState = feature.DetectedState == FeatureState.Absent || feature.DetectedState == FeatureState.Unknown ? FeatureState.Absent : FeatureState.Local;
                }
            }
            base.OnDetectPackageComplete(args);
        }

        protected override void OnDetectComplete(DetectCompleteEventArgs args)
        {
            CurrentPhase = Phase.None;
            base.OnDetectComplete(args);
        }

        protected override void OnPlanBegin(PlanBeginEventArgs args)
        {
            CurrentPhase = Phase.Plan;
            _plannedAction = (LaunchAction)GetNumber("WixBundleAction", (long)Command.Action);
            base.OnPlanBegin(args);
        }

        /// <summary>Installing or changing the product installs the features the user chose.</summary>
        protected override void OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            if (_plannedAction == LaunchAction.Install || _plannedAction == LaunchAction.Modify)
            {
                Package package = FindPackage(args.PackageId);
                Feature feature = package == null ? null : package.Features.FirstOrDefault(x => x.Id == args.FeatureId);
                if (feature != null)
                    args.State = feature.PlannedState;
            }
            base.OnPlanMsiFeature(args);
        }

        protected override void OnPlanComplete(PlanCompleteEventArgs args)
        {
            CurrentPhase = Phase.None;
            base.OnPlanComplete(args);
        }

        protected override void OnApplyBegin(ApplyBeginEventArgs args)
        {
            CurrentPhase = Phase.Apply;
            _cancelRequested = false;
            base.OnApplyBegin(args);
        }

        protected override void OnCachePackageBegin(CachePackageBeginEventArgs args)
        {
            base.OnCachePackageBegin(args);
            if (_cancelRequested) args.Result = Result.Cancel;
        }

        protected override void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
        {
            base.OnExecutePackageBegin(args);
            if (_cancelRequested) args.Result = Result.Cancel;
        }

        protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            base.OnExecuteProgress(args);
            if (_cancelRequested) args.Result = Result.Cancel;
        }

        protected override void OnProgress(ProgressEventArgs args)
        {
            base.OnProgress(args);
            EventHandler<InstallProgressEventArgs> handler = InstallProgress;
            if (handler != null)
                handler(this, new InstallProgressEventArgs(args.OverallPercentage));
            if (_cancelRequested) args.Result = Result.Cancel;
        }

        /// <summary>
        /// The engine does not ask about a restart itself: when the packages need one, the
        /// application asks (RestartRequired) and, if a restart is wanted, reports the restart as
        /// started and answers Restart.
        /// </summary>
        protected override void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            CurrentPhase = Phase.None;
            if (args.Status == 0 && args.Restart == ApplyRestart.RestartRequired)
            {
                var restartArgs = new RestartRequiredEventArgs();
                restartArgs.Restart = Command.Restart == Restart.Always || Command.Restart == Restart.Automatic;
                OnRestartRequired(restartArgs);
                if (restartArgs.Restart)
                {
                    base.OnApplyComplete(new ApplyCompleteEventArgs(args.Status, ApplyRestart.RestartInitiated));
                    args.Result = Result.Restart;
                    return;
                }
            }
            base.OnApplyComplete(args);
        }

        #endregion
    }
}
