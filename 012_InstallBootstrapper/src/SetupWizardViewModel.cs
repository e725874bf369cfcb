/*
 * Runs a WiX Burn setup wizard: the constructor reads engine variables and detected existing data
 * to choose a WizardFlow, and each flow is a list of wizard steps built by InitializeWizardFlow.
 * Engine callbacks reach the view model through the nested SynchronizedWixHandler, which hands
 * every event to Helpers.Send with the SynchronizationContext captured when it was built.
 * OnPhaseComplete reacts to Detect, Plan and Apply results by switching flows, chaining Apply
 * after a requested Plan, or advancing to the completion page. Entering an Installing or
 * Uninstalling step calls PlanAndApply, which writes the user's choices to engine variables
 * through FlushValues before planning. On failure the Error* properties are filled and the flow is
 * replaced by the single UnableToInstall page; _applyAfterPlan, _progress, _retryCount and IsBusy
 * are the state shared between these handlers.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;


using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Bindings.Commands.Generic;
using Garvanex.Infrastructure.Validation;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views;
using Garvanex.Views.Wizards;
using System.Windows.Forms;

using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using Install.Bootstrapper.Properties;
using Install.Tests;

using WizardFlow = Install.Bootstrapper.SetupWizard.WizardFlow;
using SetupWizardStepViewKind = Install.Bootstrapper.SetupWizard.SetupWizardStepViewKind;

#endregion

namespace Install.Bootstrapper
    {
    #region Wizard ViewModel

    /// <summary>
    /// The constructor is protected, so instances come from derived types, which can override the
    /// virtual hooks such as ExecuteCheckHttpPortCommand, OnCheckLicense, GetExistingData,
    /// FlushValues, InitializeWizardFlow and GetAnotherOemIsInstalledMessage.
    /// </summary>
    public class SetupWizardViewModel :
        WizardViewModelBase
        {
        #region Private Fields

        /// <summary>
        /// Bootstrapper application that owns the engine; every engine variable, package, feature
        /// and existing-data check in this class is read through it.
        /// </summary>
        private readonly DvrBootstrapperApplication _ba;
        /// <summary>
        /// Tree items for the component selection page; RunTests clears and refills it after Detect
        /// with one item per visible feature of the installable package.
        /// </summary>
        private readonly BindingList<ITreeListItem> _features;
        /// <summary>
        /// Stays null unless Help.pdf exists beside the executing assembly, which keeps the help
        /// command disabled through CanExecuteHelpCommand.
        /// </summary>
        private readonly string _helpFileName;
        /// <summary>
        /// Snapshot of the Burn WixBundleInstalled variable taken at construction; Detect
        /// completion uses it to switch to Modify and to accept an uninstall even when no installed
        /// package info is found.
        /// </summary>
        private readonly bool _isWixBundleInstalled;

        /// <summary>
        /// Readonly and initialised to true; the "Port taken" validation rule on HttpPort passes
        /// only while this is false.
        /// </summary>
        private readonly bool isPortTaken = true;

        /// <summary>
        /// Set by PlanAndApply so that a successful Plan completion starts Apply; cleared when
        /// Apply completes or when the requested Plan fails, so a Plan not started by PlanAndApply
        /// just returns the wizard to idle.
        /// </summary>
        private bool _applyAfterPlan;
        /// <summary>
        /// Id of the package the engine is executing, set on ExecutePackageBegin and reset to null
        /// on ExecuteComplete.
        /// </summary>
        private string _currentPackageId;
        /// <summary>
        /// Backing field for HttpPort, which carries both validation rules added in the
        /// constructor.
        /// </summary>
        private int _httpPort;
        private bool _ignoreExistingConfiguration;
        private bool _ignoreExistingLicense;
        private string _installFolder;
        /// <summary>
        /// Starts as the LCID of the neutral "en" culture and is replaced in the constructor by the
        /// locale the bootstrapper reports.
        /// </summary>
        private int _installLocale = CultureInfo.GetCultureInfo("en").LCID;
        private bool _isLicenseAgreementAccepted;

        private bool _keepConfiguration;
        private bool _keepLicense;
        /// <summary>
        /// Action passed to the most recent PlanAndApply; UpdateProgress picks the uninstalling
        /// text when it is Uninstall and the installing text otherwise.
        /// </summary>
        private LaunchAction _launchAction;
        private int _locale = CultureInfo.GetCultureInfo("en").LCID;
        /// <summary>
        /// Progress percentage kept within 0 to 100; reset to 0 at every phase begin and clamped in
        /// OnInstallProgress.
        /// </summary>
        private int _progress;

        /// <summary>
        /// Non-zero after the user answered Retry in the files-in-use dialog; the next files-in-use
        /// event then retries without a dialog and resets it to 0, so prompts alternate between
        /// dialog and silent retry. Also reset at every phase begin.
        /// </summary>
        private int _retryCount;

        /// <summary>
        /// Only changed through the WizardFlow setter, which rebuilds the step list whenever the
        /// value differs.
        /// </summary>
        private WizardFlow _wizardFlow;

        #endregion

        #region ~~~ Construction ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

        /// <summary>
        /// Order matters here: commands and validation rules are registered, engine handlers
        /// attached and locales loaded before the platform check, which may return early and skip
        /// the license defaults and the flow selection at the end.
        /// </summary>
        protected SetupWizardViewModel(DvrBootstrapperApplication ba)
            {
            _ba = ba;
            Caption = Resources.SetupWizardViewModel_Caption.ToUi();
            // The help command is set through CommandViewModel.SetCommand, while the other
            // commands are created here and passed to RegisterCommand.
            CommandViewModel.SetCommand(this, x => x.HelpCommand, new HardCommand(ExecuteHelpCommand, CanExecuteHelpCommand));
            ICommand command;
            // The bool argument decides the test in CanExecuteUseExistingLicenseCommand: false
            // needs only a detected license, true also needs it to be usable.
            UseExistingLicenseCommand = new HardCommand<bool>(ExecuteUseExistingLicenseCommand, CanExecuteUseExistingLicenseCommand);
            RegisterCommand(command = UseExistingLicenseCommand);

            ICommand command1;
            UseExistingConfigurationCommand = new HardCommand<bool>(ExecuteUseExistingConfigurationCommand, CanExecuteUseExistingConfigurationCommand);
            RegisterCommand(command1 = UseExistingConfigurationCommand);
            #region Check port cmd
            
            ICommand command2;
            // The base can-execute returns true and the base execute does nothing; both are
            // virtual so a derived class can supply the port check.
            CheckHttpPortCommand = new HardCommand(ExecuteCheckHttpPortCommand, CanExecuteCheckHttpPortCommand);
            RegisterCommand(command2 = CheckHttpPortCommand);

            #endregion Check port cmd

            // Created empty here and filled later in the constructor by RefreshLocales, before
            // InstallLocale is assigned.
            Locales = new BindingList<ILookupEntry>();
            // Path is built from the directory of the executing assembly; unlike the help file,
            // its existence is not checked here.
            LicenseAgreementFilename = Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()), "LicenseAgreement.rtf");
            // These three values are read from the bootstrapper once; TargetFolder and
            // Manufacturer have private setters and are not refreshed later.
            TargetFolder = _ba.GetTargetFolder();
            Manufacturer = _ba.GetManufacturer();
            InstallFolder = _ba.GetInstallFolder();

            _features = new BindingList<ITreeListItem>();
            // The help file is recorded only when present, so a missing file leaves the help
            // command disabled instead of failing on click.
            string helpFileName = Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()), "Help.pdf");
            if (File.Exists(helpFileName))
                {
                _helpFileName = helpFileName;
                }

            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
            // Assigning the flow runs the setter, which stops the wizard, builds the Install steps
            // and starts it, so a step list exists before any engine event arrives; the flow is
            // chosen again at the end of the constructor.
            WizardFlow = WizardFlow.Install;

            // First rule on HttpPort: valid only when ValidationHelpers.IsValidPort accepts the
            // value, otherwise reporting "Invalid port".
            AddValidationRule(() => HttpPort,
                              () => this, 
                              (SetupWizardViewModel x) => (ValidationHelpers.IsValidPort(x.HttpPort)),
                              (SetupWizardViewModel x) => "Invalid port");



            // Second rule on the same property, reporting "Port taken" whenever isPortTaken is
            // true.
            AddValidationRule(() => HttpPort,
                              () => this,
                              (SetupWizardViewModel x) => (!isPortTaken),
                              (SetupWizardViewModel x) => "Port taken");

            // Exceptions raised by wizard steps are routed to SetupWizardViewModel_StepError,
            // which switches to the error page.
            StepError += SetupWizardViewModel_StepError;
            
            // Burn sets WixBundleInstalled to a non-zero value when this bundle is already
            // registered on the machine.
            _isWixBundleInstalled = _ba.Engine.NumericVariables["WixBundleInstalled"] != 0;

            // The handler captures SynchronizationContext.Current while this constructor runs and
            // passes it with every forwarded engine event to Helpers.Send.
            var wixHandler = new SynchronizedWixHandler(_ba);
            // In a run with Display.None no handler is attached for files-in-use or
            // restart-required, so no dialog appears and the event arguments keep the values the
            // engine supplied.
            if (_ba.Command.Display != Display.None) wixHandler.ExecuteFilesInUse += OnExecuteFilesInUse;
            if (_ba.Command.Display != Display.None) wixHandler.RestartRequired += OnRestartRequired;
            wixHandler.PhaseBegin += OnPhaseBegin;
            wixHandler.PhaseComplete += OnPhaseComplete;
            wixHandler.InstallProgress += OnInstallProgress;
            wixHandler.ExecutePackageBegin += synchronizedWixHandler_ExecutePackageBegin;
            wixHandler.ExecuteComplete += synchronizedWixHandler_ExecuteComplete;
            // Locales must be filled before InstallLocale is set, since the setter changes the UI
            // culture and refreshes strings.
            RefreshLocales(Locales);
            // The InstallLocale setter acts only when the value changes, switching the thread's UI
            // culture and re-reading captions.
            InstallLocale = _ba.GetInstallLocale();
            Locale = _ba.GetProductLocale();



            // check platform
            Garvanex.Infrastructure.Setup.Platform appPlatform = _ba.GetPlatform();
            // Any package platform other than x86 on a 32-bit operating system ends here: the
            // error text is set, the flow becomes the single error page with
            // ERROR_INSTALL_PLATFORM_UNSUPPORTED, and the rest of the constructor is skipped.
            if (appPlatform != Garvanex.Infrastructure.Setup.Platform.x86 && !Environment.Is64BitOperatingSystem)
                {
                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                ErrorMessage = Resources.SetupWizardViewModel_Message_IncompatiblePlatform.ToUi();
                ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                WizardFlow = WizardFlow.UnableToInstall;
                Status = MsiExitCode.ERROR_INSTALL_PLATFORM_UNSUPPORTED;
                return;
                }


            // restore settings


            IsLicenseAgreementAccepted = _ba.Command.Display == Display.None || _ba.Command.Display == Display.Passive;

            // The license agreement counts as accepted in Display.None or Passive runs.
            // KEEPLICENSE and KEEPCONFIGURATION are optional numeric variables; a missing variable
            // counts as 0, and any non-zero value, such as the 1 written by an earlier
            // FlushValues, turns the matching Keep flag on.
            var variableValue = _ba.Engine.NumericVariables.Contains("KEEPLICENSE") ? _ba.Engine.NumericVariables["KEEPLICENSE"] : 0;
            KeepLicense = variableValue == 0 ? false : true;

            long configVariableValue = _ba.Engine.NumericVariables.Contains("KEEPCONFIGURATION") ? _ba.Engine.NumericVariables["KEEPCONFIGURATION"] : 0;
            KeepConfiguration = configVariableValue == 0 ? false : true;


            // The first match wins: an Uninstall or Modify action, then a detected existing
            // license, then a detected existing configuration, else a plain Install. For example,
            // an Install action with a detected configuration but no license gives
            // ExistingDataInstall; Detect completion may still change it to Modify or Upgrade.
            if (_ba.Command.Action == LaunchAction.Uninstall) WizardFlow = WizardFlow.Uninstall;
            else if (_ba.Command.Action == LaunchAction.Modify) WizardFlow = WizardFlow.Modify;
            else if (_ba.ExistingData != null && _ba.ExistingData.License != null && _ba.ExistingData.License.IsDetected) WizardFlow = WizardFlow.ExistingDataInstall;
            else if (_ba.ExistingData != null && _ba.ExistingData.Configuration != null && _ba.ExistingData.Configuration.IsDetected) WizardFlow = WizardFlow.ExistingDataInstall;
            else WizardFlow = WizardFlow.Install;
            }

        #endregion ~~~ Construction ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

        #region Public Properties

        /// <summary>
        /// Restart state reported by the last Apply completion.
        /// </summary>
        public ApplyRestart ApplyRestart { get; protected set; }

        /// <summary>
        /// Reports 0 when no bootstrapper application is present, otherwise the value the
        /// bootstrapper computes.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public long BytesRequired { get { return _ba == null ? 0 : _ba.BytesRequired; } }

        #region Overrides of GarvanexViewModelBase

        /// <summary>
        /// Closing is allowed only while no engine phase is running; the setter discards
        /// assignments, so the value always follows IsBusy.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public override bool CanClose
            {
            get { return !IsBusy; }
            set { }
            }

        #endregion



        public ICommand CheckHttpPortCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public string ErrorCaption { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ErrorHeader { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ErrorMessage { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ExistingConfigurationInformation { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ExistingLicenseInformation { get; protected set; }

        /// <summary>
        /// Raised by UnplanFailedFeatures once for each feature it switches to Absent.
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeaturesChanged;

        public BindingList<ITreeListItem> Features
            {
            get { return _features; }
            }

        /// <summary>
        /// Read from the package info; the ExistingDataInstall and Upgrade flows add the
        /// existing-license page only when this is true.
        /// </summary>
        public bool HasLicense
            {
            get { return _ba.PackageInfo.HasLicense; }
            }

        public int HttpPort
            {
            get { return _httpPort; }
            // Both validation rules added in the constructor are attached to this property.
            set { SetProperty2(ref _httpPort, value, "HttpPort"); }
            }

        public bool IgnoreExistingConfiguration
            {
            get { return _ignoreExistingConfiguration; }
            set { SetProperty2(ref _ignoreExistingConfiguration, value, "IgnoreExistingConfiguration"); }
            }

        public bool IgnoreExistingLicense
            {
            get { return _ignoreExistingLicense; }
            set { SetProperty2(ref _ignoreExistingLicense, value, "IgnoreExistingLicense"); }
            }

        public string InstallFolder
            {
            get { return _installFolder; }
            set { SetProperty2(ref _installFolder, value, "InstallFolder"); }
            }

        public int InstallLocale
            {
            get { return _installLocale; }
            set
                {
                // SetProperty2 returns false when the value is unchanged, so the culture switch
                // below runs only on a real change.
                if (!SetProperty2(ref _installLocale, value, "InstallLocale")) return;

                // Setting CurrentUICulture makes later Resources lookups use the new language, for
                // example LCID 1031 gives German strings; the bootstrapper strings and Caption are
                // then re-read and DisplayStep is notified so the visible page is redrawn.
                CultureInfo cultureInfo = CultureInfo.GetCultureInfo(value);
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
                _ba.RefreshStrings();
                Caption = Resources.SetupWizardViewModel_Caption.ToUi();
                OnPropertyChanged(() => DisplayStep);
                }
            }

        /// <summary>
        /// True from a phase begin until the matching completion handler clears it; the step
        /// delegates, CanClose and CanAutoForward all read it to block navigation while the engine
        /// works.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsBusy { get; protected set; }

        /// <summary>
        /// When true, the Installing and Uninstalling steps of every flow refuse Cancel.
        /// </summary>
        public bool IsForwardOnly { get; set; }

        public bool IsLicenseAgreementAccepted
            {
            get { return _isLicenseAgreementAccepted; }
            set { SetProperty2(ref _isLicenseAgreementAccepted, value, "IsLicenseAgreementAccepted"); }
            }

        [NotifyPropertyChanged(false)]
        public bool IsUpgrade
            {
            get { return _ba.IsUpgrade; }
            }

        public bool KeepConfiguration
            {
            get { return _keepConfiguration; }
            set { SetProperty2(ref _keepConfiguration, value, "KeepConfiguration"); }
            }

        public bool KeepLicense
            {
            get { return _keepLicense; }
            set { SetProperty2(ref _keepLicense, value, "KeepLicense"); }
            }

        [NotifyPropertyChanged(false)]
        public string LicenseAgreementFilename { get; protected set; }

        /// <summary>
        /// Product locale written to the LOCALE engine variable, separate from InstallLocale, which
        /// drives the wizard's own language.
        /// </summary>
        public int Locale
            {
            get { return _locale; }
            set { SetProperty2(ref _locale, value, "Locale"); }
            }

        /// <summary>
        /// Lookup entries pairing each LCID offered by the bootstrapper with its culture display
        /// name.
        /// </summary>
        public BindingList<ILookupEntry> Locales { get; private set; }

        [NotifyPropertyChanged(false)]
        public string Manufacturer { get; private set; }

        [NotifyPropertyChanged(false)]
        public long MinimumBytesRequired { get { return _ba == null ? 0 : _ba.MinimumBytesRequired; } }

        /// <summary>
        /// Last phase reported by OnPhaseComplete.
        /// </summary>
        public Phase Phase { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string ProgressMessage { get; private set; }

        [NotifyPropertyChanged(false)]
        public int ProgressPercentage { get; private set; }

        /// <summary>
        /// Single throws unless exactly one package is installable, so this property, like every
        /// method here that looks up the package, needs exactly one installable package.
        /// </summary>
        public IEnumerable<string> SelectedIds
            {
            get
                {
                Package package = _ba.Packages.Single(x => x.IsInstallable);
                if (package == null) return Enumerable.Empty<string>();

                // Only visible features planned as Local count; the ComponentSelection steps
                // enable Next only when this sequence is not empty.
                return from x in package.Features
                       where x.IsVisible
                       where x.PlannedState == FeatureState.Local
                       select x.Id;
                }
            }

        /// <summary>
        /// Exit code of the run: taken from each phase status, set to a specific code by detection
        /// failures, and set to ERROR_INSTALL_USEREXIT when the wizard closes without acceptance.
        /// </summary>
        public MsiExitCode Status { get; set; }

        [NotifyPropertyChanged(false)]
        public string StepCaption { get; protected set; }

        [NotifyPropertyChanged(false)]
        public string TargetFolder { get; private set; }

        public ICommand UseExistingConfigurationCommand { get; private set; }

        public ICommand UseExistingLicenseCommand { get; private set; }

        /// <summary>
        /// Every change stops the wizard, rebuilds _steps for the new flow and starts it again, so
        /// a flow switch inside a phase handler replaces the whole page sequence, for example with
        /// the single error page for UnableToInstall.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public WizardFlow WizardFlow
            {
            get { return _wizardFlow; }
            set
                {
                if (!PropertyChangedNotifier.SetField(ref _wizardFlow, value)) return;
                Stop();
                InitializeWizardFlow(value);
                Start();
                }
            }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies the wizard's choices into Burn engine variables; PlanAndApply calls it just
        /// before Plan so the values are in place for the plan. Virtual so derived classes can
        /// write more variables.
        /// </summary>
        public virtual void FlushValues()
            {
            #region Wix Vars

            _ba.Engine.StringVariables["INSTALLFOLDER"] = InstallFolder;
            _ba.Engine.NumericVariables["INSTALLLOCALE"] = InstallLocale;
            _ba.Engine.NumericVariables["LOCALE"] = Locale;
            _ba.Engine.NumericVariables["KEEPLICENSE"] = KeepLicense ? 1 : 0;
            _ba.Engine.NumericVariables["KEEPCONFIGURATION"] = KeepConfiguration ? 1 : 0;
            // IGNORELICENSE is 0 only when an existing license is detected and usable and the user
            // did not choose to ignore it; a detected but unusable license gives 1.
            _ba.Engine.NumericVariables["IGNORELICENSE"] = CanExecuteUseExistingLicenseCommand(true) && !IgnoreExistingLicense ? 0 : 1;
            // IGNORECONFIGURATION follows the same rule with the configuration's IsValid in place
            // of IsUsable.
            _ba.Engine.NumericVariables["IGNORECONFIGURATION"] = CanExecuteUseExistingConfigurationCommand(true) && !IgnoreExistingConfiguration ? 0 : 1;
            object startServices;
            // An entry in _ba.Variables wins and is unboxed as long, which throws if the stored
            // object is not a long; without one, services start only when a valid existing
            // configuration is detected and not ignored.
            _ba.Engine.NumericVariables["STARTSERVICES"] = !_ba.Variables.TryGetValue("STARTSERVICES", out startServices) ? (CanExecuteUseExistingConfigurationCommand(true) && !IgnoreExistingConfiguration ? 1 : 0) : (long)startServices;

            #endregion
            }

        /// <summary>
        /// Single throws when no feature has this id or several do, so callers must pass an id that
        /// exists exactly once.
        /// </summary>
        public Feature GetFeature(string id)
            {
            Package package = _ba.Packages.Single(x => x.IsInstallable);
            if (package == null) return null;

            Feature feature = package.Features.Single(x => x.Id == id);
            return feature;
            }

        /// <summary>
        /// Sets the feature to Local or Absent, then UpdateState re-evaluates the step commands, so
        /// the ComponentSelection Next button reflects the new choice at once.
        /// </summary>
        public void UpdateFeature(string id, bool isSelected)
            {
            Package package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null)
                package.Features.Single(x => x.Id == id).PlannedState = isSelected ? FeatureState.Local : FeatureState.Absent;
            UpdateState();
            }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Auto-forwarding is held back while an engine phase is running, on top of the base class
        /// rules.
        /// </summary>
        protected override bool CanAutoForward()
            {
            return !IsBusy && base.CanAutoForward();
            }

        protected virtual bool CanExecuteCheckHttpPortCommand()
            {
            return true;
            }

        protected override bool CanExecuteHelpCommand()
            {
            return _helpFileName != null;
            }

        /// <summary>
        /// False when no existing data, no configuration or no detected configuration exists; with
        /// arg false detection is enough, with true the configuration must also be valid, as
        /// FlushValues requires.
        /// </summary>
        protected bool CanExecuteUseExistingConfigurationCommand(bool arg)
            {
            if (_ba.ExistingData == null) return false;
            if (_ba.ExistingData.Configuration == null) return false;
            if (!_ba.ExistingData.Configuration.IsDetected) return false;
            if (!arg) return true;
            return _ba.ExistingData.Configuration.IsValid;
            }

        /// <summary>
        /// Same pattern as for the configuration, except that checkUsability requires the license
        /// to be usable.
        /// </summary>
        protected bool CanExecuteUseExistingLicenseCommand(bool checkUsability)
            {
            if (_ba.ExistingData == null) return false;
            if (_ba.ExistingData.License == null) return false;
            if (!_ba.ExistingData.License.IsDetected) return false;
            if (!checkUsability) return true;
            return _ba.ExistingData.License.IsUsable;
            }

        protected virtual void ExecuteCheckHttpPortCommand()
            {
            }

        /// <summary>
        /// Process.Start on a document path opens it with the program associated with its type; any
        /// exception is swallowed so a failed launch leaves the wizard running.
        /// </summary>
        protected override void ExecuteHelpCommand()
            {
            try
                {
                Process.Start(_helpFileName);
                }
            catch
                {
                }
            }

        /// <summary>
        /// Formats the message with the edition of the installed package; Detect completion shows
        /// it when the editions differ and cross-OEM upgrade is not allowed.
        /// </summary>
        protected virtual string GetAnotherOemIsInstalledMessage()
            {
            return string.Format(Resources.SetupWizardViewModel_Message_AnotherOemInstalled_Format, _ba.InstalledPackageInfo.Edition).ToUi();
            }

        /// <summary>
        /// The base implementation reports no existing data.
        /// </summary>
        protected virtual ExistingData GetExistingData()
            {
            return null;
            }

        /// <summary>
        /// Marshal.GetExceptionForHR maps the HRESULT to its framework exception, whose message
        /// becomes the error text; both callers pass a status other than ERROR_SUCCESS.
        /// </summary>
        protected string GetMessage(int hResult)
            {
            var exception = Marshal.GetExceptionForHR(hResult);
            return exception.Message;
            }

        /// <summary>
        /// Each flow clears and refills _steps. The common pattern: Next and Back are disabled
        /// while busy, Cancel is allowed except on Installing and Uninstalling pages while
        /// IsForwardOnly is set, and those pages are required and start PlanAndApply when entered.
        /// IndexGroup values differ by flow: Install uses 1, 3 and 4, while Upgrade uses 1
        /// throughout.
        /// </summary>
        protected virtual void InitializeWizardFlow(WizardFlow flow)
            {
            _steps.Clear();
            switch (flow)
                {
                // Modify: welcome, component selection, installing with LaunchAction.Modify, then
                // the modify-completed page.
                case WizardFlow.Modify:
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ModifyWelcome)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true
                        });

                    // Entering drops editable features that failed their tests and warns about the
                    // rest; Next needs at least one selected feature and no selected feature with
                    // a failed test.
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ComponentSelection)
                        {
                            EnterDelegate = (x) => CheckFailedMandatoryFeatures(),
                            CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 1,
                        });

                    // Entering this page starts the Plan, and the Apply that follows a successful
                    // plan, for the Modify action.
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.Installing)
                        {
                            EnterDelegate = (x) => PlanAndApply(LaunchAction.Modify),
                            CanExecuteCancelDelegate = () => !IsForwardOnly,
                            CancelDelegate = () =>
                                {
                                // Cancel only asks the engine to stop while a phase is running and
                                // that phase is Apply; cancelling during Detect or Plan, or after
                                // completion, requests nothing here.
                                if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                                    _ba.RequestCancel();
                                },
                            IsRequired = true,
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ModifyCompleted)
                        {
                            EnterDelegate = (x) => InstallCompleted(),
                            CanExecuteCancelDelegate = () => true
                        });
                    break;

                // Uninstall has no component selection: welcome, uninstall options, uninstalling
                // with LaunchAction.Uninstall, and a completed page without an enter action.
                case WizardFlow.Uninstall:
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ModifyWelcome)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.UninstallOptions)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.Uninstalling)
                        {
                            CanExecuteCancelDelegate = () => !IsForwardOnly,
                            CancelDelegate = () =>
                                {
                                if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                                    _ba.RequestCancel();
                                },
                            EnterDelegate = (x) => PlanAndApply(LaunchAction.Uninstall),
                            IsRequired = true,
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.UninstallCompleted)
                        {
                            CanExecuteCancelDelegate = () => true,
                        });
                    break;

                // Install: welcome, license agreement, destination folder, component selection,
                // installing, completed.
                case WizardFlow.Install:
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.InstallWelcome)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true
                        });
                    // Next requires the agreement to be accepted, which the constructor presets to
                    // true for Display.None and Passive runs.
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.LicenseAgreement)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy && IsLicenseAgreementAccepted,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 1,
                        });


                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.DestinationFolder)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 3,
                        });


                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ComponentSelection)
                        {
                            EnterDelegate = (x) => CheckFailedMandatoryFeatures(),
                            CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 4,
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.Installing)
                        {
                            EnterDelegate = (x) => PlanAndApply(LaunchAction.Install),
                            CanExecuteCancelDelegate = () => !IsForwardOnly,
                            CancelDelegate = () =>
                                {
                                if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                                    _ba.RequestCancel();
                                },
                            IsRequired = true
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.Completed)
                        {
                            EnterDelegate = (x) => InstallCompleted(),
                            CanExecuteCancelDelegate = () => true,
                        });
                    break;

                // ExistingDataInstall is the Install sequence plus optional pages for a detected
                // license and a detected configuration, placed before the destination folder.
                case WizardFlow.ExistingDataInstall:
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.InstallWelcome)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true
                        });
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.LicenseAgreement)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy && IsLicenseAgreementAccepted,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 1,
                        });

                    // The license page is added only when a license was detected and the package
                    // itself carries a license.
                    if (_ba.ExistingData != null && _ba.ExistingData.License != null && _ba.ExistingData.License.IsDetected && _ba.PackageInfo.HasLicense)
                        {
                        _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ExistingLicenseDetected)
                            {
                                CanExecuteNextStepDelegate = () => !IsBusy,
                                CanExecutePreviousStepDelegate = () => !IsBusy,
                                CanExecuteCancelDelegate = () => true,
                                EnterDelegate = (x) =>
                                    {
                                    StepCaption = _ba.ExistingData.License.Caption;
                                    ExistingLicenseInformation = _ba.ExistingData.License.Info;
                                    if (!_ba.ExistingData.License.IsUsable)
                                        IgnoreExistingLicense = true;
                                    UpdateState();
                                    },
                                OnForward = CheckExistingLicense,
                                IsIndexed = true,
                                IndexGroup = 2,
                            });
                        }

                    // The configuration page appears whenever a configuration was detected, with
                    // no check of the package.
                    if (_ba.ExistingData != null && _ba.ExistingData.Configuration != null && _ba.ExistingData.Configuration.IsDetected)
                        {
                        _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ExistingConfigurationaDetected)
                            {
                                CanExecuteNextStepDelegate = () => !IsBusy,
                                CanExecutePreviousStepDelegate = () => !IsBusy,
                                CanExecuteCancelDelegate = () => true,
                                EnterDelegate = (x) =>
                                    {
                                    StepCaption = _ba.ExistingData.Configuration.Caption;
                                    ExistingConfigurationInformation = _ba.ExistingData.Configuration.Info;

                                    // An invalid configuration forces IgnoreExistingConfiguration,
                                    // so FlushValues writes IGNORECONFIGURATION as 1 and
                                    // STARTSERVICES as 0 unless set elsewhere.
                                    if (!_ba.ExistingData.Configuration.IsValid)
                                        IgnoreExistingConfiguration = true;

                                    UpdateState();
                                    },
                                IsIndexed = true,
                                IndexGroup = 2,
                            });
                        }

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.DestinationFolder)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 3
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ComponentSelection)
                        {
                            EnterDelegate = (x) => CheckFailedMandatoryFeatures(),
                            CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 4
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.Installing)
                        {
                            EnterDelegate = (x) => PlanAndApply(LaunchAction.Install),
                            CanExecuteCancelDelegate = () => !IsForwardOnly,
                            CancelDelegate = () =>
                                {
                                if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                                    _ba.RequestCancel();
                                },
                            IsRequired = true
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ExistingDataCompleted)
                        {
                            EnterDelegate = (x) => InstallCompleted(),
                            CanExecuteCancelDelegate = () => true,
                        });
                    break;

                // Upgrade has no destination folder page and uses IndexGroup 1 for every indexed
                // step.
                case WizardFlow.Upgrade:
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.UpgradeWelcome)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true
                        });
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.LicenseAgreement)
                        {
                            CanExecuteNextStepDelegate = () => !IsBusy && IsLicenseAgreementAccepted,
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 1,
                        });

                    // Here the license page appears only for a license that is usable but not
                    // valid, so the license check has something to confirm.
                    if (_ba.ExistingData != null && _ba.ExistingData.License != null && _ba.ExistingData.License.IsDetected && _ba.ExistingData.License.IsUsable && !_ba.ExistingData.License.IsValid && _ba.PackageInfo.HasLicense)
                        {
                        _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ExistingLicenseDetected)
                            {
                                CanExecuteNextStepDelegate = () => !IsBusy,
                                CanExecutePreviousStepDelegate = () => !IsBusy,
                                CanExecuteCancelDelegate = () => true,
                                EnterDelegate = (x) =>
                                    {
                                    StepCaption = _ba.ExistingData.License.Caption;
                                    ExistingLicenseInformation = _ba.ExistingData.License.Info;
                                    if (!_ba.ExistingData.License.IsUsable)
                                        IgnoreExistingLicense = true;
                                    UpdateState();
                                    },
                                OnForward = CheckExistingLicense,
                                IsIndexed = true,
                                IndexGroup = 1,
                            });
                        }

                    // The configuration page is offered on upgrade only when cross-OEM upgrade is
                    // allowed.
                    if (_ba.ExistingData != null && _ba.ExistingData.Configuration != null && _ba.ExistingData.Configuration.IsDetected && _ba.CrossOemUpgradeAllowed)
                        {
                        _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ExistingConfigurationaDetected)
                            {
                                CanExecuteNextStepDelegate = () => !IsBusy,
                                CanExecutePreviousStepDelegate = () => !IsBusy,
                                CanExecuteCancelDelegate = () => true,
                                EnterDelegate = (x) =>
                                    {
                                    StepCaption = _ba.ExistingData.Configuration.Caption;
                                    ExistingConfigurationInformation = _ba.ExistingData.Configuration.Info;
                                    if (!_ba.ExistingData.Configuration.IsValid)
                                        IgnoreExistingConfiguration = true;
                                    UpdateState();
                                    },
                                IsIndexed = true,
                                IndexGroup = 1,
                            });
                        }

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.ComponentSelection)
                        {
                            EnterDelegate = (x) => CheckFailedMandatoryFeatures(),
                            CanExecuteNextStepDelegate = () => !IsBusy && SelectedIds.Any() && ValidateFeatures(),
                            CanExecutePreviousStepDelegate = () => !IsBusy,
                            CanExecuteCancelDelegate = () => true,
                            IsIndexed = true,
                            IndexGroup = 1
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.Installing)
                        {
                            EnterDelegate = (x) => PlanAndApply(LaunchAction.Install),
                            CanExecuteCancelDelegate = () => !IsForwardOnly,
                            CancelDelegate = () =>
                                {
                                if (IsBusy && _ba.CurrentPhase == Phase.Apply)
                                    _ba.RequestCancel();
                                },
                            IsRequired = true
                        });

                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.UpgradeCompleted)
                        {
                            EnterDelegate = (x) => InstallCompleted(),
                            CanExecuteCancelDelegate = () => true,
                        });
                    break;
                case WizardFlow.UnableToInstall:
                    // The error flow is a single required page with no delegates; its text comes
                    // from the Error* properties, which callers set before switching to this flow.
                    _steps.Add(new SetupWizardStep(SetupWizardStepViewKind.AnotherVersionDetected) {IsRequired = true});
                    break;
                }
            }

        protected void InstallCompleted()
            {
            }

        /// <summary>
        /// Called by CheckExistingLicense only for a detected, usable license that is not valid and
        /// not ignored; the base accepts it.
        /// </summary>
        protected virtual bool OnCheckLicense()
            {
            return true;
            }

        protected override void OnClosed(ClosedEventArgs e)
            {
            // Closing without acceptance overrides any earlier status with ERROR_INSTALL_USEREXIT.
            if (!e.IsAccepted) Status = MsiExitCode.ERROR_INSTALL_USEREXIT;
            base.OnClosed(e);
            }

        protected void OnFeaturesChanged(FeatureEventArgs e)
            {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list, even if a handler unsubscribes in between.
            EventHandler<FeatureEventArgs> handler = FeaturesChanged;
            if (handler != null) handler(this, e);
            }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Returns true, allowing the step to proceed, when the license is ignored, not detected or
        /// not usable, or already valid; only the remaining case reaches OnCheckLicense, and any
        /// exception from it also counts as true.
        /// </summary>
        private bool CheckExistingLicense()
            {
            if (IgnoreExistingLicense) return true;
            if (!CanExecuteUseExistingLicenseCommand(true)) return true;
            if (_ba.ExistingData.License.IsValid) return true;
            try
                {
                return OnCheckLicense();
                }
            catch
                {
                return true;
                }
            }

        /// <summary>
        /// Editable visible features with failed tests are unplanned first; if a selected feature
        /// still fails, such as a non-editable one, a warning is shown unless the run is silent.
        /// UpdateState then refreshes the Next button.
        /// </summary>
        private void CheckFailedMandatoryFeatures()
            {
            UnplanFailedFeatures();
            if (!ValidateFeatures())
                {
                if (_ba.Command.Display != Display.None)
                    WarnFailedFeatures();
                }
            UpdateState();
            }

        private void ExecuteUseExistingConfigurationCommand(bool obj)
            {
            }

        private void ExecuteUseExistingLicenseCommand(bool obj)
            {
            }

        /// <summary>
        /// A Retry answer to the previous prompt makes this event retry without a dialog and resets
        /// the counter.
        /// </summary>
        private void OnExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
            {
            if (_retryCount != 0)
                {
                _retryCount = 0;
                e.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Retry;
                return;
                }

            var names = new List<string>();
            // The file list is read in pairs: the even entry is shown as the process id and the
            // odd entry as the name. For ["1234", "app.exe"] the label is "app.exe (Process Id:
            // 1234)"; a name already containing the id is shown alone, and pairs with a blank id
            // are skipped.
            for (int i = 0; i < e.Files.Count; i += 2)
                {
                if (!string.IsNullOrWhiteSpace(e.Files[i]))
                    {
                    string label = !e.Files[i + 1].Contains(e.Files[i])
                                       ? (string.Format("{0} (Process Id: {1})", e.Files[i + 1], e.Files[i]))
                                       : e.Files[i + 1];
                    names.Add(label);
                    }
                }

            var processNames = string.Join(Environment.NewLine, names);
            var det = DialogUtils.ShowMessageBox(Caption, Resources.SetupWizardViewModel_OnExecuteFilesInUse_MessageHeader, string.Format(Resources.SetupWizardViewModel_OnExecuteFilesInUse_MessageTextFormat, processNames), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            // Abort stops the engine, Retry retries and arms the silent retry, and any other
            // answer, including Ignore, continues with Ignore.
            switch (det)
                {
                case DialogResult.Abort:
                    e.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Abort;
                    break;

                case DialogResult.Retry:
                    e.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Retry;
                    _retryCount++;
                    break;

                default:
                    e.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Ignore;
                    break;
                }
            }

        private void OnInstallProgress(object sender, InstallProgressEventArgs e)
            {
            // The value is clamped to 0 to 100: -5 gives 0, 150 gives 100, 42 stays 42; it is then
            // published through ProgressPercentage.
            _progress = e.ProgressPercentage >= 0 && e.ProgressPercentage <= 100 ? e.ProgressPercentage : 0;
            if (e.ProgressPercentage < 0)
                _progress = 0;
            else if (e.ProgressPercentage > 100)
                _progress = 100;
            else _progress = e.ProgressPercentage;
            UpdateProgress();
            UpdateState();
            }

        private void OnPhaseBegin(object sender, PhaseBeginEventArgs e)
            {
            // Each phase starts with zero progress and a fresh retry counter and marks the wizard
            // busy until the completion handler clears it.
            _progress = 0;
            _retryCount = 0;
            IsBusy = true;
            UpdateProgress();
            UpdateState();
            }

        /// <summary>
        /// Records the phase and casts its status to MsiExitCode before handling; any exception
        /// while handling becomes the error page, and UpdateState runs at the end in every case.
        /// </summary>
        private void OnPhaseComplete(object sender, PhaseCompletedEventArgs e)
            {
            try
                {
                Phase = e.Phase;
                Status = (MsiExitCode)e.Status;
                switch (e.Phase)
                    {
                    case Phase.Detect:
                        // Tests are skipped only for a silent uninstall; in that case the
                        // Uninstall branch below is taken, so ValidatePackage never reads package
                        // tests that were not run.
                        if (_ba.Command.Display != Display.None || _ba.Command.Action != LaunchAction.Uninstall)
                            RunTests();

                        string reason;
                        // For an uninstall the only check is whether the product exists: with
                        // neither installed package info nor a registered bundle the flow ends
                        // with ERROR_PRODUCT_UNINSTALLED.
                        if (_ba.Command.Action == LaunchAction.Uninstall)
                            {
                            // if unable to detect product, stop
                            if (_ba.InstalledPackageInfo == null && !_isWixBundleInstalled)
                                {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_ProductNotInstalled;
                                ErrorMessage = Resources.SetupWizardViewModel_MessageCaption_ProductNotInstalled.ToUi();
                                ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                                Status = MsiExitCode.ERROR_PRODUCT_UNINSTALLED;
                                WizardFlow = WizardFlow.UnableToInstall;
                                }
                            }
                        else if (!ValidatePackage(out reason) && WizardFlow != WizardFlow.Uninstall && WizardFlow != WizardFlow.UnableToInstall)
                            {
                            // validate package
                            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                            // reason holds the joined messages of the failed package tests, shown
                            // as the error text with ERROR_INSTALL_FAILURE.
                            ErrorMessage = reason.ToUi();
                            ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                            Status = MsiExitCode.ERROR_INSTALL_FAILURE;
                            WizardFlow = WizardFlow.UnableToInstall;
                            }
                        else if (_isWixBundleInstalled)
                            {
                            // A registered bundle turns the flow into Modify, unless it is already
                            // Uninstall or the error flow.
                            if (WizardFlow != WizardFlow.Uninstall && WizardFlow != WizardFlow.UnableToInstall)
                                WizardFlow = WizardFlow.Modify;
                            }
                        else if (_ba.InstalledPackageInfo != null) // check installed product for compatibility
                            {
                            // The installed product is compared in this order: edition (unless
                            // cross-OEM upgrade is allowed), package type, platform, then version.
                            // Each mismatch and a newer or equal installed version end with
                            // ERROR_PRODUCT_VERSION; for example installed 2.0 against package 2.1
                            // reaches the last branch and upgrades.
                            if (_ba.InstalledPackageInfo.Edition != _ba.PackageInfo.Edition && !_ba.CrossOemUpgradeAllowed)
                                {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = GetAnotherOemIsInstalledMessage();
                                ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = WizardFlow.UnableToInstall;
                                }
                            else if (_ba.InstalledPackageInfo.PackageType != _ba.PackageInfo.PackageType)
                                {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = Resources.SetupWizardViewModel_Message_AnotherEditionInstalled.ToUi();
                                ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = WizardFlow.UnableToInstall;
                                }
                            else if (_ba.InstalledPackageInfo.Platform != _ba.PackageInfo.Platform)
                                {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = Resources.SetupWizardViewModel_Message_IncomaptiblePlatformInstalled.ToUi();
                                ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = WizardFlow.UnableToInstall;
                                }
                            else if (_ba.InstalledPackageInfo.MsiVersion > _ba.PackageInfo.MsiVersion)
                                {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = Resources.SetupWizardViewModel_Message_NewerVersionInstalled.ToUi();
                                ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = WizardFlow.UnableToInstall;
                                }
                            else if (_ba.InstalledPackageInfo.MsiVersion == _ba.PackageInfo.MsiVersion)
                                {
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_AnotherVersionDetected;
                                ErrorMessage = Resources.SetupWizardViewModel_Message_AnotherVersionInstalled.ToUi();
                                ErrorHeader = Resources.SetupWizardViewModel_Message_WelcomeToWizard.ToUi();
                                Status = MsiExitCode.ERROR_PRODUCT_VERSION;
                                WizardFlow = WizardFlow.UnableToInstall;
                                }
                            else if (_ba.InstalledPackageInfo.MsiVersion <= _ba.PackageInfo.MsiVersion && _ba.InstalledPackageInfo.MsiVersion != null)
                                {
                                // Only the two install flows become Upgrade; Modify, Uninstall and
                                // the error flow are kept.
                                if (WizardFlow == WizardFlow.Install || WizardFlow == WizardFlow.ExistingDataInstall)
                                    WizardFlow = WizardFlow.Upgrade;
                                }
                            }
                        // Detect handling sets IsBusy false after any flow switch so the new first
                        // page can be used.
                        IsBusy = false;
                        break;

                    case Phase.Plan:
                        // Apply starts only after a successful plan that PlanAndApply requested.
                        // Otherwise the wizard becomes idle again, and a failed requested plan
                        // replaces the flow with the error page.
                        if (e.Status == (int)MsiExitCode.ERROR_SUCCESS && _applyAfterPlan)
                            _ba.Engine.Apply(IntPtr.Zero);
                        else
                            {
                            IsBusy = false;
                            if (_applyAfterPlan)
                                {
                                _applyAfterPlan = false;
                                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                                // Only a failed plan that PlanAndApply asked for reaches here, so
                                // e.Status is not ERROR_SUCCESS when converted to text.
                                ErrorMessage = GetMessage(e.Status);
                                ErrorHeader = Resources.SetupWizardViewModel_Message_InstallationFailed.ToUi();
                                WizardFlow = WizardFlow.UnableToInstall;
                                }
                            }
                        break;

                    case Phase.Apply:
                        // The restart result is stored before the warning, and _applyAfterPlan is
                        // cleared so a later Plan does not start Apply again.
                        ApplyRestart = e.Restart;
                        _applyAfterPlan = false;
                        if (e.Restart == ApplyRestart.RestartRequired)
                            if (_ba.Command.Display != Display.None)
                                DialogUtils.ShowWarning(Resources.SetupWizardViewModel_OnRestartRequired_MessageHeader, Resources.SetupWizardViewModel_RebootRequiredToProceed_MessageText, Caption);

                        // IsBusy is cleared before moving on because CanAutoForward and CanClose
                        // refuse while it is true.
                        IsBusy = false;

                        // A successful Apply advances from the installing page to the completion
                        // page; any other status replaces the flow with the error page showing the
                        // HRESULT message.
                        if (e.Status == (int)MsiExitCode.ERROR_SUCCESS)
                            ExecuteNextCommand();
                        else
                            {
                            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                            ErrorMessage = GetMessage(e.Status);
                            ErrorHeader = Resources.SetupWizardViewModel_Message_InstallationFailed.ToUi();
                            WizardFlow = WizardFlow.UnableToInstall;
                            }
                        break;
                    }
                }
            catch (Exception ex)
                {
                // Exceptions only change the flow and error text; Status keeps the value taken
                // from the phase status above.
                ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
                ErrorMessage = ex.Message;
                ErrorHeader = Resources.SetupWizardViewModel_Message_InstallationFailed.ToUi();
                WizardFlow = WizardFlow.UnableToInstall;
                }
            // Runs after every phase outcome so commands re-evaluate against the new IsBusy and
            // flow.
            UpdateState();
            }

        private void OnRestartRequired(object sender, RestartRequiredEventArgs e)
            {
            string caption = Caption;
            string header = Resources.SetupWizardViewModel_OnRestartRequired_MessageHeader;
            string message = Resources.SetupWizardViewModel_OnRestartRequired_MessageText;
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            MessageBoxIcon icon = MessageBoxIcon.Warning;
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;
            var understandMode = Garvanex.Views.GarvanexMessageBoxViewModel.MessageBoxMode.None;
            // The Yes and No buttons get custom labels for rebooting now and rebooting later.
            var customizedNames = new Dictionary<DialogResult, string> {
                {DialogResult.Yes, Resources.SetupWizardViewModel_OnRestartRequired_RebootNow},
                {DialogResult.No, Resources.SetupWizardViewModel_OnRestartRequired_Manually_reboot_later}};

            var det = DialogUtils.ShowMessageBox(caption, header, message, buttons,
                icon, defaultButton, null, understandMode, customizedNames);
            // The engine is told to restart only when the user answers Yes; closing the dialog or
            // No leaves it false.
            e.Restart = det == DialogResult.Yes;
            }

        private void PlanAndApply(LaunchAction launchAction)
            {
            // Values are flushed before Plan so the plan sees the current choices, and
            // _applyAfterPlan is set before Plan starts so the Plan completion handler knows to
            // chain Apply.
            FlushValues();
            _launchAction = launchAction;
            _applyAfterPlan = true;
            _ba.Engine.Plan(launchAction);
            }

        private void RefreshLocales(BindingList<ILookupEntry> locales)
            {
            // Change notifications are suspended while the list is rebuilt; an LCID that
            // GetCultureInfo cannot resolve throws, is skipped, and the remaining locales are
            // still added.
            using (locales.SuspendListChangedEvents())
                {
                locales.Clear();
                foreach (int lcid in _ba.Lcids)
                    {
                    try
                        {
                        var cultureInfo = CultureInfo.GetCultureInfo(lcid);
                        // The entry value is the LCID and its text is the culture's DisplayName in
                        // the current UI culture.
                        var entry = new LookupEntry<int>(lcid, cultureInfo.DisplayName);
                        locales.Add(entry);
                        }
                    catch
                        {
                        }
                    }
                }
            }

        private void RunTests()
            {
            // Package tests run only once, while Tests is still null, so repeated Detect
            // completions reuse the results.
            Package package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null && package.Tests == null)
                package.Tests = _ba.RunTests(package.TestListType);

            // The feature list is rebuilt inside the suspended scope, and the early return for a
            // missing package still leaves that scope so notifications resume.
            using (_features.SuspendListChangedEvents())
                {
                _features.Clear();
                if (package == null) return;
                foreach (Feature feature in package.Features)
                    {
                    if (feature.IsVisible)
                        {
                        // Items get the feature id, the formatted feature name, and are enabled
                        // only for features the user may edit.
                        var item = new TreeListItem(feature.Id) {Text = string.Format(Resources.SetupWizardViewModel_TreeListItem_Text_Format, feature.Name.ToUi()), IsEnabled = feature.IsEditable};
                        _features.Add(item);
                        }

                    // Tests run for every feature, including hidden ones, because ValidateFeatures
                    // and WarnFailedFeatures read Tests on all planned features.
                    if (feature.Tests == null)
                        feature.Tests = _ba.RunTests(feature.TestListType);
                    }
                }
            }

        private void SetupWizardViewModel_StepError(object sender, StepErrorEventArgs e)
            {
            // Errors at the AfterExceptionTraping stage are marked handled and otherwise ignored;
            // any other stage replaces the flow with the error page carrying the exception
            // message.
            if (e.Stage.HasFlag(Stage.AfterExceptionTraping))
                {
                e.Handled = true;
                return;
                }

            ErrorCaption = Resources.SetupWizardViewModel_MessageCaption_InstallationCannotContinue;
            ErrorMessage = e.Exception.Message;
            ErrorHeader = Resources.SetupWizardViewModel_Message_InstallationFailed.ToUi();
            WizardFlow = WizardFlow.UnableToInstall;
            e.Handled = true;
            }

        private void synchronizedWixHandler_ExecuteComplete(object sender, ExecuteCompleteEventArgs e)
            {
            // Clearing the package id and refreshing progress keeps the progress text in step with
            // the engine's execution events.
            _currentPackageId = null;
            UpdateProgress();
            UpdateState();
            }

        private void synchronizedWixHandler_ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
            {
            _currentPackageId = e.PackageId;
            UpdateProgress();
            UpdateState();
            }

        /// <summary>
        /// Needs RunTests to have filled each feature's Tests, since Any is called on them;
        /// editable visible features with a failed test become Absent and raise FeaturesChanged one
        /// by one.
        /// </summary>
        private void UnplanFailedFeatures()
            {
            Package package = _ba.Packages.Single(x => x.IsInstallable);
            if (package == null) return;

            foreach (Feature feature in
                from x in package.Features
                where x.Tests.Any(t => !t.Passed)
                where x.IsEditable && x.IsVisible
                select x)
                {
                feature.PlannedState = FeatureState.Absent;
                OnFeaturesChanged(new FeatureEventArgs(feature));
                }
            }

        private void UpdateProgress()
            {
            // The message comes from the shared library resources, chosen by _launchAction, and is
            // formatted with an empty product name.
            string productName = string.Empty;
            if (_launchAction == LaunchAction.Uninstall)
                ProgressMessage = string.Format(Garvanex.Properties.Resources.UpdateProgress_Uninstalling_Format, productName);
            else
                ProgressMessage = string.Format(Garvanex.Properties.Resources.UpdateProgress_Installing_Format, productName);
            ProgressPercentage = _progress;
            }

        /// <summary>
        /// True unless a feature planned as Local has a failed test; for example one selected
        /// feature with one failing test disables Next on the component selection page.
        /// </summary>
        private bool ValidateFeatures()
            {
            Package package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null)
                return !package.Features.Any(x => x.PlannedState == FeatureState.Local && x.Tests.Any(t => !t.Passed));

            return true;
            }

        /// <summary>
        /// On failure the messages of every failed package test are joined with a blank line
        /// between them; on success message is null.
        /// </summary>
        private bool ValidatePackage(out string message)
            {
            Package package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null)
                {
                if (package.Tests.Any(t => !t.Passed))
                    {
                    message = string.Join(Environment.NewLine + Environment.NewLine, package.Tests.Where(x => !x.Passed).Select(t => string.Join(Environment.NewLine + Environment.NewLine, t.Message)));
                    return false;
                    }
                }
            message = null;
            return true;
            }

        /// <summary>
        /// Collects failed test messages only from features still planned as Local, blank-line
        /// separated both within and between features, and shows them in one error dialog.
        /// </summary>
        private void WarnFailedFeatures()
            {
            Package package = _ba.Packages.Single(x => x.IsInstallable);
            if (package != null)
                {
                var message = string.Join(Environment.NewLine + Environment.NewLine, from f in package.Features
                                                                                      where f.PlannedState == FeatureState.Local
                                                                                      where f.Tests.Any(t => !t.Passed)
                                                                                      select string.Join(Environment.NewLine + Environment.NewLine, from x in f.Tests
                                                                                                                                                     where !x.Passed
                                                                                                                                                     select x.Message));
                DialogUtils.ShowError(string.Format(message.ToUi()), Resources.SetupWizardViewModel_Error_Header, Resources.SetupWizardViewModel_Error_Caption);
                }
            }

        #endregion Private Methods

        #region Nested Types

        /// <summary>
        /// Subscribes to the bootstrapper's engine events in its constructor and re-raises them:
        /// Detect, Plan and Apply begin and complete become PhaseBegin and PhaseComplete tagged
        /// with the phase, while the execute, progress and restart events are forwarded unchanged.
        /// </summary>
        private class SynchronizedWixHandler
            {
            #region Private Fields

            /// <summary>
            /// Captured once when the handler is created, so it is the context of the thread
            /// running the view model constructor.
            /// </summary>
            private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

            #endregion

            public SynchronizedWixHandler(DvrBootstrapperApplication ba)
                {
                ba.DetectBegin += BaDetectBegin;
                ba.DetectComplete += BaDetectComplete;
                ba.PlanBegin += BaPlanBegin;
                ba.PlanComplete += BaPlanComplete;
                ba.ApplyBegin += BaApplyBegin;
                ba.ApplyComplete += BaApplyComplete;
                ba.ExecuteFilesInUse += BaExecuteFilesInUse;
                ba.RestartRequired += BaRestartRequired;
                ba.ExecutePackageBegin += BaExecutePackageBegin;
                ba.ExecuteComplete += BaExecuteComplete;
                ba.ExecuteMsiMessage += BaExecuteMsiMessage;
                ba.InstallProgress += Ba_InstallProgress;
                }

            #region Public Events


            public event EventHandler<ExecuteCompleteEventArgs> ExecuteComplete;

            public event EventHandler<ExecuteFilesInUseEventArgs> ExecuteFilesInUse;

            public event EventHandler<ExecuteMsiMessageEventArgs> ExecuteMsiMessage;

            public event EventHandler<ExecutePackageBeginEventArgs> ExecutePackageBegin;

            public event EventHandler<InstallProgressEventArgs> InstallProgress;

            public event EventHandler<PhaseBeginEventArgs> PhaseBegin;

            public event EventHandler<PhaseCompletedEventArgs> PhaseComplete;

            public event EventHandler<RestartRequiredEventArgs> RestartRequired;

            #endregion Public Events

            #region Private Methods

            private void Ba_InstallProgress(object sender, InstallProgressEventArgs e)
                {
                Send(InstallProgress, e);
                }

            private void BaApplyBegin(object sender, ApplyBeginEventArgs e)
                {
                Send(PhaseBegin, new PhaseBeginEventArgs(Phase.Apply));
                }

            private void BaApplyComplete(object sender, ApplyCompleteEventArgs e)
                {
                // Only Apply completion passes the engine's real result and restart values; Detect
                // and Plan completions fill them with Result.None and ApplyRestart.None.
                Send(PhaseComplete, new PhaseCompletedEventArgs(Phase.Apply, e.Status, e.Result, e.Restart));
                }

            private void BaDetectBegin(object sender, DetectBeginEventArgs e)
                {
                Send(PhaseBegin, new PhaseBeginEventArgs(Phase.Detect));
                }

            private void BaDetectComplete(object sender, DetectCompleteEventArgs e)
                {
                Send(PhaseComplete, new PhaseCompletedEventArgs(Phase.Detect, e.Status, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.None, ApplyRestart.None));
                }

            private void BaExecuteComplete(object sender, ExecuteCompleteEventArgs e)
                {
                Send(ExecuteComplete, e);
                }

            private void BaExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
                {
                Send(ExecuteFilesInUse, e);
                }

            private void BaExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
                {
                Send(ExecuteMsiMessage, e);
                }

            private void BaExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
                {
                Send(ExecutePackageBegin, e);
                }

            private void BaPlanBegin(object sender, PlanBeginEventArgs e)
                {
                Send(PhaseBegin, new PhaseBeginEventArgs(Phase.Plan));
                }

            private void BaPlanComplete(object sender, PlanCompleteEventArgs e)
                {
                Send(PhaseComplete, new PhaseCompletedEventArgs(Phase.Plan, e.Status, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.None, ApplyRestart.None));
                }

            private void BaRestartRequired(object sender, RestartRequiredEventArgs e)
                {
                Send(RestartRequired, e);
                }

            private void Send<TEventArgs>(EventHandler<TEventArgs> handler, TEventArgs e)
                {
                // Events without subscribers are dropped; otherwise the handler call is passed to
                // Helpers.Send together with the captured context, with this handler object as
                // sender.
                if (handler != null)
                    Helpers.Send(_synchronizationContext, () => handler(this, e));
                }

            #endregion Private Methods
            }

        #endregion Nested Types
        }

    #endregion Wizard ViewModel
    }
