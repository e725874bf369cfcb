/*
 * Runs two user-started configuration imports into the current session. The SQLite path picks a
 * file and reads its config-database objects. It upgrades the file once on a specific error code,
 * builds an entity set and maps the file's single server onto a server of the session. It then
 * fills a MigrationContext and shows a grid of the visible migrations. Confirming the grid runs
 * Migrate, which asks again and then migrates on a background task behind a modal progress dialog.
 * The XML path hands the file to the migration tool, with a handler that reparents devices.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Migration;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.SourceDataProviders.Db;
using Garvanex.Migration.Views;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;

namespace Garvanex.Shell.Helpers
{
    public static class ImportHelpers
    {
        /// <summary>
        /// Returns false only when the file dialog is cancelled; it returns true even when the
        /// import later stops with a warning, because the inner method returns nothing.
        /// </summary>
        public static bool ImportFromSqlite()
        {
            var dlg = new OpenFileDialog
            {
                Title = Resources.ConsoleApplication_StartImportConfiguration_Open_db_file,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = Resources.ConsoleApplication_StartImportConfiguration_Db_FileFilter,
                FilterIndex = 1
            };
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            ImportFromSqlite(dlg.FileName);
            return true;
        }

        private static void ImportFromSqlite(string filename)
        {
            // The context is built from the data reader's CopyCache result, and the provider reads
            // through that context.
            var context = new MigrationContext(Globals.CurrentSession.DataReader.CopyCache());
            var dataProvider = new StandaloneConfigurationDataProvider(context);

            var objectRequest = new ObjectRequest();
            // Requests every migration-defined object type stored in the config database; the
            // entity loop below applies the same IsConfigDb filter, so each requested type is also
            // updated.
            foreach (var type in Garvanex.Migration.Migrations.Migration.MigrationDefinitions)
            {
                var objectType = type.CsObjectType.GetCsObjectInfo();
                if (objectType.IsConfigDb)
                {
                    objectRequest.Add(objectType.CsObjectType, 0);
                }
            }

            CentralServer.ObjectResult objectResult;
            try
            {
                objectResult = CentralServer.AdminSession.GetObjectsFromFile(filename, objectRequest);
            }
            catch(CentralServer.CSException e)
            {
                // For this one error code the file is upgraded and read again. The retry is
                // outside the try, so a second failure propagates to the caller. Any other
                // CSException shows a warning and ends the import.
                if (e.ErrorCode == -2127167461)
                {
                    InformationHelper.UpgradeConfigurationDB(filename, true);
                    // try to reload. IF sql file fromat was outdated it mustn't be in new format
                    objectResult = CentralServer.AdminSession.GetObjectsFromFile(filename, objectRequest);
                }
                else
                {
                    DialogUtils.ShowWarning(Resources.ImportHelpers_ImportFromSqlite_Incorrect_file_specified);
                    return;
                }
            }

            var entities = Garvanex.Data.ServerDataExtensions.CreateEntitySet();
            foreach (var type in Garvanex.Migration.Migrations.Migration.MigrationDefinitions)
            {
                var objectType = type.CsObjectType.GetCsObjectInfo();
                if (objectType.IsConfigDb)
                {
                    entities[objectType.Type].Update(objectType.CsObjectType, objectResult);
                }
            }

            var servers = entities.GetEntityMap<CentralServer.Server>();
            // More than one server in the file aborts the import; a file without a server
            // continues, with no server mapping.
            if(servers.Count > 1)
            {
                DialogUtils.ShowWarning(Resources.ImportHelpers_ImportFromSqlite_TooManyServersMessage);
                return;
            }
            
            var targetServer = servers.Values.SingleOrDefault();
            IResource selectedServer = null;

            //try autoselect
            if (Globals.CurrentSession.DataReader.GetData<Server>().Count(x => !x.Value.IsFailoverNode()) == 1)
                selectedServer = Globals.CurrentSession.DataReader.GetCachedData<Server>().Single(x => !x.Value.IsFailoverNode()).Value;
            else if (targetServer != null && !Utils.SelectServerNoNone(ref selectedServer))
            {
                DialogUtils.ShowWarning(Resources.ImportHelpers_Import_cannot_continue);
                return;
            }

            if (targetServer != null)
            {
                // Maps the file's server id to the chosen server's id; Get yields 0 when
                // selectedServer is null.
                context.TargetServerMap[targetServer.Id] = selectedServer.Get(x => x.Id, 0);
            }

            // The entity set has to be on the provider before context.Fill reads from that
            // provider.
            dataProvider.EntitySet = entities;

            context.Session = Garvanex.Shell.Globals.CurrentSession;
            context.IdGenerator = Garvanex.Shell.Globals.CurrentSession.IdGenerator;
            context.UpdateObjects = Utils.UpdateObjects;
            context.Fill(dataProvider);
            context.Inititalize();
            // SelectAll marks every migration, including hidden ones, although only the visible
            // ones are added to the grid below.
            context.SelectAll();

            var gridItems = new BindingList<MigrationObjectGridItem>();
            foreach (var migration in context.MigrationData.GetMigrations())
            {
                if (migration.IsVisible)
                {
                    gridItems.Add(new MigrationObjectGridItem(migration));
                }
            }

            var dataContext = new MigrationObjectsGridViewModel(gridItems, context);

            var viewModel = new MigrationObjectsViewModel(dataContext)
            {
                OkDelegate = () => Migrate(context)
            };

            var view = new MigrationObjectsView {ViewModel = viewModel};
            DialogUtils.ShowDialogView(
                view,
                new DialogOptions(true, FormStartPosition.CenterParent, null, FormWindowState.Maximized));
        }

        /// <summary>
        /// The confirmation text lists every message from context.GetMessages, one per line; any
        /// answer other than Yes returns false without migrating.
        /// </summary>
        private static bool Migrate(MigrationContext context)
        {
            var globalAnswer = string.Format(Garvanex.Migration.Properties.Resources.MigrationViewModel_ApplyChanges_Message_Format, string.Join(Environment.NewLine, context.GetMessages()));
            var answer = DialogUtils.ShowMessageBox2(Garvanex.Migration.Properties.Resources.MigrationViewModel_ApplyChanges_Proceed_Caption, Garvanex.Migration.Properties.Resources.MigrationViewModel_ApplyChanges_Proceed_Question, globalAnswer, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (answer != DialogResult.Yes)
                return false;

            var updatingViewModel = new MarqueeProgressViewModel
            {
                Caption = Properties.Resources.ImportHelpers_Import,
                MarqueeText = Properties.Resources.ImportHelpers_Importing,
                IsCancellable = false,
                CanClose = false,
            };

            var updatingView = new MarqueeProgressView { ViewModel = updatingViewModel };

            var dialog = DialogUtils.CreateDialog(updatingView);
            dialog.MaximizeBox = false;
            dialog.CloseBox = false;
            
            var result = false;
            // The migration runs on the thread pool. The continuation runs on the UI
            // synchronization context, where it shows any fault and closes the progress view,
            // which ends the modal ShowDialog below. Because of that, result is read only after
            // the task has finished, and it stays false when the task faults.
            Task
                //async
                .Factory.StartNew(() => result = context.MigrateWithBinaryData())
                //and sync ui on completed running again
                .ContinueWith(x =>
                    {
                        if (x.IsFaulted)
                            DialogUtils.ShowError(x.Exception.GetBaseException().Message);
                        updatingViewModel.Close(false);
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());
            
            DialogUtils.ShowDialog(dialog);
            return result;
        }

        /// <summary>
        /// Returns false on cancel and true otherwise. The context gets its session, id generator
        /// and update callback up front, because the migration tool does the remaining work.
        /// </summary>
        public static bool ImportFromXml()
        {
            var dlg = new OpenFileDialog
            {
                Title = Resources.ConsoleApplication_StartImportConfiguration_Open_xml_file,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = Resources.ConsoleApplication_StartImportConfiguration_XML_FileFilter,
                FilterIndex = 1
            };
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            var context =
                new MigrationContext(Globals.CurrentSession.DataReader.CopyCache())
                {
                    Session = Garvanex.Shell.Globals.CurrentSession,
                    IdGenerator = Garvanex.Shell.Globals.CurrentSession.IdGenerator,
                    UpdateObjects = Garvanex.Shell.Views.Common.Utils.UpdateObjects
                };

            // The handler is attached only for this import and removed in finally, so the static
            // handler is detached even when the import throws.
            try
            {
                context.InitializingResource += context_InitializingResource;
                Migration.Tools.ImportConfgigurationFromXml(dlg.FileName, context);
            }
            finally
            {
                context.InitializingResource -= context_InitializingResource;
            }

            return true;
        }

        /// <summary>
        /// Every Device resource being initialized is reparented to the current session's server;
        /// other resource types pass through unchanged.
        /// </summary>
        private static void context_InitializingResource(object sender, ResourceEventArgs e)
        {
            var context = ((MigrationContext) sender);
            if (e.Resource.Type == ResourceType.Device)
            {
                var device = (Device) e.Resource;
                device.ParentId = context.Session.Server.Id;
            }
        }
    }
}
