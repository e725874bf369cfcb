/*
 * Tests the console's imports by driving the real dialogs. The constructor creates a private temp
 * folder and subscribes Confirm. Confirm answers each message box Yes and records its text, and it
 * presses OK on the migration dialogs. ChooseFile must be called before the import that opens the
 * file dialog. It works on Application.Idle, filling in each file dialog that appears and pressing
 * Open. Read fetches devices, groups, users and relations, and AssertImported checks for the
 * imported camera, the Guards group and its member. Dispose unsubscribes, ends any lasting session
 * and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Views;
using Garvanex.Shell;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.MainView.SystemUpgrade;
using Garvanex.Views;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's configuration imports (application menu: Import, Import database), run through
    /// ImportHelpers as the main window calls them: the file is chosen in the file dialog and every
    /// dialog after it is confirmed.
    /// </summary>
    [Collection("Central server")]
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID gives each test instance its own folder; Dispose deletes it recursively.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "garvanex-import-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// Holds a session that must stay open until Dispose; tests that need a session only
        /// briefly use a using block instead.
        /// </summary>
        private ConsoleTestSession _session;

        public ImportTests()
        {
            Directory.CreateDirectory(_folder);
            DialogUtils.DialogShowing += Confirm;
        }

        public void Dispose()
        {
            DialogUtils.DialogShowing -= Confirm;
            // This is null when a test opened only short sessions in using blocks.
            if (_session != null)
                _session.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>Message boxes are answered Yes, the review dialogs OK; the progress dialog closes by itself.</summary>
        private void Confirm(object sender, DialogUtils.DialogShowingEventArgs e)
        {
            var dialog = (ViewDialog)e.Form;
            // The dialog is not cancelled. Answering on Shown means it is already open, with its
            // view attached, when Close or OK runs.
            dialog.Shown += (s, a) =>
            {
                var viewModel = ((IView)dialog.Control).ViewModel;
                var message = viewModel as GarvanexMessageBoxViewModel;
                if (message != null)
                {
                    // Header and Info are joined so that tests can search the recorded messages,
                    // for example for "warn".
                    _messages.Add(message.Header + " " + message.Info);
                    message.DialogResult = DialogResult.Yes;
                    message.Close(true);
                }
                else if (viewModel is MigrationDialogViewModel)
                    ((MigrationDialogViewModel)viewModel).OkCommand.Execute(null);
                else if (viewModel is MigrationObjectsViewModel)
                    ((MigrationObjectsViewModel)viewModel).OkCommand.Execute(null);
            };
        }

        /// <summary>Types the paths, one per file dialog the program opens next, and presses Open.</summary>
        private static void ChooseFile(params string[] paths)
        {
            var queue = new Queue<string>(paths);
            // A file dialog gets at most one path, even if Idle fires again before the dialog
            // closes.
            var answered = new HashSet<Form>();
            EventHandler idle = null;
            idle = (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    var controls = All(form).ToList();
                    // A form counts as a file dialog when it has a button reading "Open" once the
                    // mnemonic "&" is removed.
                    var open = controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == "Open");
                    if (open == null || !answered.Add(form))
                        continue;
                    // The file name box is the first editable combo, one whose style is not
                    // DropDownList. Paths are taken in the order the dialogs appear, so
                    // ChooseFile(wrong, installer) gives the first dialog wrong and the next one
                    // installer.
                    controls.OfType<ComboBox>().First(x => x.DropDownStyle != ComboBoxStyle.DropDownList).Text = queue.Dequeue();
                    // The handler unhooks after the last path, before clicking, so any dialog
                    // opened later is left to the user.
                    if (queue.Count == 0)
                        Application.Idle -= idle;
                    open.PerformClick();
                    // Returning handles one dialog per idle pass, because the click changes
                    // Application.OpenForms.
                    return;
                }
            };
            Application.Idle += idle;
        }

        /// <summary>
        /// Yields every descendant depth-first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }

        private static ObjectResult Read()
        {
            var request = new ObjectRequest();
            foreach (var type in new[] { CSObjectTypes.Device, CSObjectTypes.UserGroup, CSObjectTypes.User, CSObjectTypes.Relation })
                request.Add(type, 0);
            return Globals.CurrentSession.DataManager.GetObjects(request);
        }

        private static void AssertImported(ObjectResult server)
        {
            var device = server.GetCsObjects<Device>().Single(x => x.Title == "Gate camera");
            Assert.Equal(Globals.CurrentSession.Server.Id, device.ParentId);
            var group = server.GetCsObjects<UserGroup>().Single(x => x.Title == "Guards");
            var user = server.GetCsObjects<User>().Single(x => x.Title == "guard");
            Assert.Contains(server.GetCsObjects<Relation>(), x => x.ParentId == group.Id && x.ChildId == user.Id);
        }

        private static void ImportXml()
        {
            // The XML configuration is read from the Data folder beside the test assembly.
            ChooseFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "MigrationConfiguration.xml"));
            Assert.True(ImportHelpers.ImportFromXml());
        }

        [Fact]
        public void XmlFileChosenFromTheMenuIsImportedUnderThisServer()
        {
            _session = new ConsoleTestSession();
            ImportXml();

            // Importing this file shows at least one message containing "warn", which Confirm
            // answers Yes.
            Assert.Contains(_messages, x => x.Contains("warn"));
            AssertImported(Read());
        }

        [Fact]
        public void StandaloneServerFileIsImportedOntoThisServer()
        {
            var file = Path.Combine(_folder, "standalone.db");
            // The first session imports the XML and backs it up to a file. The second session
            // starts with no devices, so any devices found afterwards come from the SQLite import.
            using (new ConsoleTestSession())
            {
                ImportXml();
                Assert.True(InformationHelper.BackupConfiguration(file, "standalone", BackupFileGroup.Configuration, null).Succeeded);
            }
            _session = new ConsoleTestSession();
            Assert.Empty(Read().GetCsObjects<Device>());

            ChooseFile(file);
            Assert.True(ImportHelpers.ImportFromSqlite());

            AssertImported(Read());
        }
    
        [Fact]
        public void InstallerFileIsAcceptedByNameAndVersionAndStoredWithItsMd5()
        {
            _session = new ConsoleTestSession();
            // Both installers are built with the same version; only the second is named after the
            // Console64 package.
            var wrong = Installer("Setup.exe");
            var installer = Installer(ServerHelpers.GetPackageName(InstallationPackages.Console64) + ".exe");
            var page = new FileLocationsViewModel();
            page.Load();
            var dialog = new FileLocationsDialogViewModel { MultiPageViewModel = page };

            // A file of another name is refused and the dialog opens again for the next one.
            ChooseFile(wrong, installer);
            ((BaseFileLocationsPageViewModel)page.Pages[0]).SelectFileCommand.Execute(InstallationPackages.Console64);
            // Exactly one message is shown, the refusal of the wrongly named file.
            Assert.Contains(Garvanex.Shell.Properties.Resources.FileLocationsPageViewModel_ExecuteSelectFileCommand_IntallationTypeIsNotRevognized, _messages.Single());
            dialog.OkCommand.Execute(null);

            // The stored package keeps the accepted path, the version from its version resource,
            // and the MD5 of its bytes as lowercase hex without dashes.
            var stored = Globals.CurrentSession.DataManager.Do(x => x.GetInstallationPackages())[InstallationPackages.Console64];
            Assert.Equal(installer, stored.Path);
            Assert.Equal("99.1.2.3", stored.Version);
            using (var md5 = System.Security.Cryptography.MD5.Create())
                Assert.Equal(BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(installer))).Replace("-", "").ToLowerInvariant(), stored.Md5);
        }

        /// <summary>An executable whose version resource names it <paramref name="name"/>, version 99.1.2.3.</summary>
        private string Installer(string name)
        {
            // CodeDom compiles a one-class program whose file and informational versions are both
            // 99.1.2.3.
            var parameters = new System.CodeDom.Compiler.CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(_folder, name) };
            var result = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parameters,
                "[assembly: System.Reflection.AssemblyFileVersion(\"99.1.2.3\")] [assembly: System.Reflection.AssemblyInformationalVersion(\"99.1.2.3\")] class P { static void Main() { } }");
            Assert.Empty(result.Errors);
            return parameters.OutputAssembly;
        }

        [Fact]
        public void StandaloneServerFileKeepsOneAdministratorsMembership()
        {
            // The file is a backup of a configuration with nothing added. Importing it must still
            // leave exactly one relation between admin and Administrators, with no duplicate from
            // the merge.
            var file = Path.Combine(_folder, "fresh.db");
            using (new ConsoleTestSession())
                Assert.True(InformationHelper.BackupConfiguration(file, "fresh", BackupFileGroup.Configuration, null).Succeeded);
            _session = new ConsoleTestSession();
            var admin = Read().GetCsObjects<User>().Single(x => x.Title == "admin");
            var administrators = Read().GetCsObjects<UserGroup>().Single(x => x.Title == "Administrators");

            ChooseFile(file);
            Assert.True(ImportHelpers.ImportFromSqlite());

            Assert.Single(Read().GetCsObjects<Relation>(), x => x.ParentId == administrators.Id && x.ChildId == admin.Id);
        }
    }
}
