/*
 * Keeps one installer-file record for each installation package kind and lets the user pick, clear
 * or review those files for a system upgrade. The constructor adds an entry for every enum value.
 * An entry is empty data when the package is available and null when it is not. Load replaces
 * every entry with the data manager's stored packages, falling back to the same rule, then raises
 * Loaded. The select and clear commands change single entries and call UpdateState, and Save
 * writes the whole dictionary back unless the page is read-only. CreateViewModel picks one of two
 * private subclasses, which differ only in the readOnly flag and the view they are bound to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Bindings.Commands.Generic;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    public class BaseFileLocationsPageViewModel : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Holds a key for every InstallationPackages value. A null value means the package is
        /// unavailable, which disables both file commands. A non-null value with no Path means the
        /// package is available but no file is chosen yet.
        /// </summary>
        private readonly Dictionary<InstallationPackages, InstallationPackageData> _files;
        private readonly bool _readOnly;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so instances come only from CreateViewModel through the two nested subclasses,
        /// which fix the readOnly flag.
        /// </summary>
        private BaseFileLocationsPageViewModel(bool readOnly)
        {
            _files = new Dictionary<InstallationPackages, InstallationPackageData>();
            _readOnly = readOnly;

            foreach (InstallationPackages package in Enum.GetValues(typeof(InstallationPackages)).Cast<InstallationPackages>())
            {
                // Null marks a package that cannot be configured, for example Recording32 when the
                // license type is not Upgrade.
                _files.Add(package, GetIsPackageAvailable(package) ? new InstallationPackageData() : null);
            }

            SelectFileCommand = new HardCommand<InstallationPackages>(ExecuteSelectFileCommand, CanExecuteSelectFileCommand);
            RegisterCommand(SelectFileCommand);
            ClearFileCommand = new HardCommand<InstallationPackages>(ExecuteClearFileCommand, CanExecuteClearFileCommand);
            RegisterCommand(ClearFileCommand);
            EditCommand = new HardCommand(ExecuteEditCommand, CanExecuteEditCommand);
            RegisterCommand(EditCommand);
        }

        #endregion

        #region Properties
        public ICommand ClearFileCommand { get; private set; }

        /// <summary>
        /// Like the other package properties, this returns the dictionary entry, which is null when
        /// the package is unavailable.
        /// </summary>
        [TrackChanges]
        [NotifyPropertyChanged(false)]
        public InstallationPackageData Console32InstallationPackageData
        {
            get { return _files.GetValueOrDefault(InstallationPackages.Console32); }
        }

        [TrackChanges]
        [NotifyPropertyChanged(false)]
        public InstallationPackageData Console64InstallationPackageData
        {
            get { return _files.GetValueOrDefault(InstallationPackages.Console64); }
        }

        public ICommand EditCommand { get; private set; }

        [TrackChanges]
        [NotifyPropertyChanged(false)]
        public InstallationPackageData Monitor32InstallationPackageData
        {
            get { return _files.GetValueOrDefault(InstallationPackages.Monitor32); }
        }

        [TrackChanges]
        [NotifyPropertyChanged(false)]
        public InstallationPackageData Monitor64InstallationPackageData
        {
            get { return _files.GetValueOrDefault(InstallationPackages.Monitor64); }
        }

        [TrackChanges]
        [NotifyPropertyChanged(false)]
        public InstallationPackageData Recording32InstallationPackageData
        {
            get { return _files.GetValueOrDefault(InstallationPackages.Recording32); }
        }

        [TrackChanges]
        [NotifyPropertyChanged(false)]
        public InstallationPackageData Recording64InstallationPackageData
        {
            get { return _files.GetValueOrDefault(InstallationPackages.Recording64); }
        }

        public ICommand SelectFileCommand { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// True yields the read-only subclass, whose commands stay disabled except Edit, and false
        /// yields the editable one.
        /// </summary>
        public static BaseFileLocationsPageViewModel CreateViewModel(bool readOnly)
        {
            return readOnly ? new FileLocationsReadonlyPageViewModel() : (BaseFileLocationsPageViewModel)new FileLocationsPageViewModel();
        }

        public override void Load()
        {
            // The stored packages may leave some kinds out. Those kinds get defaults below.
            Dictionary<InstallationPackages, InstallationPackageData> result = Globals.CurrentSession.DataManager.Do(x => x.GetInstallationPackages());

            // The loop iterates over a copy of the keys, so the assignment below does not change
            // the collection being enumerated.
            foreach (InstallationPackages package in _files.Keys.ToList())
            {
                InstallationPackageData packageData;
                // A package the server did not return gets the same default as in the constructor.
                // For example, a missing Recording64 under a non-Upgrade license becomes null.
                if (!result.TryGetValue(package, out packageData))
                {
                    packageData = GetIsPackageAvailable(package) ? new InstallationPackageData() : null;
                }
                _files[package] = packageData;
            }

            // Change tracking is reset only after every entry is replaced. Loaded is raised last,
            // so handlers see the new data.
            ResetChanges();
            OnLoaded();
        }

        public event EventHandler Loaded;
        public override void Save()
        {
            // A read-only page never writes, even if its entries were changed through other paths.
            if (_readOnly)
            {
                return;
            }

            Globals.CurrentSession.DataManager.Do(x => x.SetInstallationPackages(_files));
        }

        protected virtual void OnLoaded()
        {
            // The handler is copied first, so a subscriber removed between the check and the call
            // does not cause a null invocation.
            var handler = Loaded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private bool CanExecuteClearFileCommand(InstallationPackages package)
        {
            if (_readOnly)
            {
                return false;
            }

            // Clear is enabled only for an available package whose Path has non-whitespace text.
            return _files[package] != null && !string.IsNullOrWhiteSpace(_files[package].Path);
        }

        private bool CanExecuteEditCommand()
        {
            // This does not depend on _readOnly. Edit is offered for Inspector or Upgrade server
            // products, and only while the data manager reports a local server connection.
            ProductTypes productType = InformationHelper.GetServerProductType();

            if (productType != ProductTypes.Inspector && productType != ProductTypes.Upgrade)
            {
                return false;
            }

            return Globals.CurrentSession.DataManager.Do(x => x.IsConnectedToLocalServer());
        }

        private bool CanExecuteSelectFileCommand(InstallationPackages package)
        {
            if (_readOnly)
            {
                return false;
            }

            // Select is enabled for every available package on an editable page, even if a file is
            // already chosen.
            return _files[package] != null;
        }

        private void ExecuteClearFileCommand(InstallationPackages installationPackage)
        {
            // Clearing stores fresh empty data rather than null, so the package stays available
            // and can be selected again.
            _files[installationPackage] = new InstallationPackageData();

            base.UpdateState();
        }

        /// <summary>
        /// Opens a separate, loaded file-locations dialog modally. After it closes, this page is
        /// reloaded from the data manager so it shows whatever the dialog saved.
        /// </summary>
        private void ExecuteEditCommand()
        {
            var page = new FileLocationsViewModel();
            page.Load();

            var dialogViewModel = new FileLocationsDialogViewModel();
            dialogViewModel.MultiPageViewModel = page;

            FileLocationsView propertyView = new FileLocationsView();
            propertyView.ViewModel = dialogViewModel;

            DialogUtils.ShowDialogView(propertyView, null);

            Load();
            NotifyProperties(false);
        }

        private void ExecuteSelectFileCommand(InstallationPackages package)
        {
            string fileName;
            Version fileVersion;
            string productName;

            // The dialog reopens after each rejected file. Only an accepted file, a dismissed
            // dialog or a Cancel answer ends the loop.
            while (true)
            {
                var openFileDialog = new OpenFileDialog
                {
                    Title = Properties.Resources.FileLocationsPageViewModel_ExecuteSelectFileCommand_SelecInstallationFile,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    Filter = Properties.Resources.FileLocationsPageViewModel_ExecuteSelectFileCommand_Filter,
                    FilterIndex = 1
                };
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                fileName = openFileDialog.FileName;
                // The Uri is used only to reject network paths such as \\host\share\setup.exe. The
                // installer has to be on a local path.
                var uri = new Uri(fileName);
                if (uri.IsUnc)
                {
                    DialogUtils.ShowError(Resources.FileLocationsPageViewModel_ExecuteSelectFileCommand_InstallationMustBeLocal);
                    continue;
                }

                FileVersionInfo installationProductInfo = FileVersionInfo.GetVersionInfo(fileName);
                // The version resource's OriginalFilename must equal the package name plus ".exe",
                // ignoring case, so a file for another package kind is refused.
                if (string.Compare(installationProductInfo.OriginalFilename, ServerHelpers.GetPackageName(package) + ".exe", StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    DialogUtils.ShowError(Resources.FileLocationsPageViewModel_ExecuteSelectFileCommand_IntallationTypeIsNotRevognized);
                    continue;
                }
                productName = installationProductInfo.OriginalFilename;

                // The shell's version is built from the product version parts of the executing
                // assembly's file, so it can be compared with the installer's four product parts.
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo shellProductInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                Version shellVersion = new Version(shellProductInfo.ProductMajorPart, shellProductInfo.ProductMinorPart, shellProductInfo.ProductBuildPart, shellProductInfo.ProductPrivatePart);
                fileVersion = new Version(installationProductInfo.ProductMajorPart, installationProductInfo.ProductMinorPart, installationProductInfo.ProductBuildPart, installationProductInfo.ProductPrivatePart);
                // Both versions go through NewVersion(3) before comparing. Only an installer that
                // is older than the shell prompts. Cancel aborts, No reopens the file dialog, and
                // any other answer accepts the older file.
                if (shellVersion.NewVersion(3) > fileVersion.NewVersion(3))
                {
                    DialogResult result =
                        DialogUtils.ShowQuestion(
                            string.Format(Properties.Resources.FileLocationsPageViewModel_ExecuteSelectFileCommand_InstalltionVersionIsLessThanExpected, installationProductInfo.ProductVersion, shellProductInfo.ProductVersion), true, null);
                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (result == DialogResult.No)
                    {
                        continue;
                    }
                }

                break;
            }

            string md5 = HashHelper.GetMd5HashFromFile(fileName);
            _files[package] = new InstallationPackageData
            {
                Md5 = md5,
                Path = fileName,
                Version = fileVersion.ToString(),
                OriginalFileName = productName
            };

            base.UpdateState();
        }

        /// <summary>
        /// Console and Monitor packages are always available. Recording packages are available only
        /// under an Upgrade license, and any other enum value is unavailable.
        /// </summary>
        private bool GetIsPackageAvailable(InstallationPackages package)
        {
            switch (package)
            {
                case InstallationPackages.Console32:
                case InstallationPackages.Console64:
                case InstallationPackages.Monitor32:
                case InstallationPackages.Monitor64:
                    return true;
                case InstallationPackages.Recording32:
                case InstallationPackages.Recording64:
                    return Globals.CurrentSession.License.Type == LicenseTypes.Upgrade;
                default:
                    return false;
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// The View attribute binds this editable variant to FileLocationsPageView.
        /// </summary>
        [View(typeof(FileLocationsPageView))]
        private class FileLocationsPageViewModel : BaseFileLocationsPageViewModel
        {
            #region Constructors

            public FileLocationsPageViewModel()
                : base(false)
            {
            }

            #endregion
        }

        /// <summary>
        /// The read-only variant is bound to its own view, FileLocationsReadonlyPageView.
        /// </summary>
        [View(typeof(FileLocationsReadonlyPageView))]
        private class FileLocationsReadonlyPageViewModel : BaseFileLocationsPageViewModel
        {
            #region Constructors

            public FileLocationsReadonlyPageViewModel()
                : base(true)
            {
            }

            #endregion
        }

        #endregion
    }
}
