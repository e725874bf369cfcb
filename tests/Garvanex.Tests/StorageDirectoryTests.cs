/*
 * A server's recording directories are edited through the server editor's Storage page and the
 * storage properties dialog. OnNextDialogs hooks DialogUtils.DialogShowing and hands each dialog
 * shown next, in order, to one action. That action runs through BeginInvoke once the form is on
 * screen, and any exception is caught into an errors list, which also closes the form. StorageBox
 * and the grid check read private view fields by reflection, to get the text the operator actually
 * sees. After the server editor's ApplyChanges, Stored reads objects back through DataManager to
 * check what the server kept. Both tests rely on a server with id 101.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Storage;
using Garvanex.Views;
using Xunit;
using StorageViewModel = Garvanex.Shell.Views.DetailViews.Server.StorageViewModel;

namespace Garvanex.Tests
{
    /// <summary>
    /// A server's recording directories: Servers > vm > Edit > Storage > Storage properties... >
    /// Recording directories > New > New local directory, with its quota and its storage.
    /// </summary>
    [Collection("Central server")]
    public class StorageDirectoryTests
    {
        [Fact]
        public void LocalDirectoryKeepsItsQuotaAndShowsItsStorageByName()
        {
            // The connection reference is held for the whole test body.
            using (var session = new ConsoleTestSession())
            using (session.Connection.UseRef())
            {
                // The dialog actions catch their own exceptions into errors, so each test asserts
                // that errors is empty after the command that opened the dialogs returns.
                var errors = new List<string>();
                // This collects the Storage box text before and after Change..., as the "Default",
                // "Fallback" check below expects.
                var editorBox = new List<string>();
                // The directories dialog is opened from this server editor's Storage page, and the
                // changes reach the server only through this editor's ApplyChanges.
                var editor = EditServer();
                var storage = (StorageViewModel)editor.PageViewModelInfos[PageViewType.Storage].ViewModel;
                // The first action handles the storage properties dialog, and the second handles
                // the storage selector that Change... opens from inside the first. The order
                // matters because each DialogShowing takes the next action.
                OnNextDialogs(errors, form =>
                {
                    // Pages[0] is taken to be the recording directories page.
                    var directories = (DirectoriesPageViewModel)Dialog(form).MultiPageViewModel.Pages[0];
                    directories.TableViewModel.CreateLocalDirectoryCommand.Execute(null);
                    // The editor view model is read after the create command, so it holds the new
                    // directory.
                    var directory = directories.EditorViewModel;
                    // A new directory records into the default storage.
                    editorBox.Add(StorageBox(form));
                    // Storage: Change... (the selector below picks the fallback storage).
                    directory.ChangeServerStorageCommand.Execute(null);
                    // After the selector closes as accepted, the box should read the fallback
                    // storage's name.
                    editorBox.Add(StorageBox(form));
                    // A quota of 50 GB is expected back as QuotaSpace 51200 (50 * 1024).
                    directory.QuotaGB.Value = 50d;
                    // Apply comes before the dialog's OK, in the order an operator would click
                    // them.
                    directory.ApplyCommand.Execute(null);
                    Dialog(form).OkCommand.Execute(null);
                }, form =>
                {
                    // The selector is reached through the form's view wrapper, and the storage is
                    // chosen by id rather than by title.
                    var selector = (ServerStorageSelectorViewModel)((IView)((ViewWrapper)((ViewDialog)form).Control).View).ViewModel;
                    selector.Current = selector.Items.First(x => x.Id == SystemId.FallbackStorageId);
                    ((DialogViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel).Close(true);
                });
                // The dialog sequence starts here, and the asserts below rely on both actions
                // having run by the time this call returns.
                storage.OpenStoragePropertiesCommand.Execute(null);
                Assert.Empty(errors);
                Assert.Equal(new[] { "Default", "Fallback" }, editorBox);
                // The editor's ApplyChanges is what writes the directory to the server, and true
                // is expected back.
                Assert.True(editor.ApplyChanges(false));

                // Single fails if server 101 ends up with no directory or with more than one.
                var stored = Stored<StorageDirectory>().Values.Single(x => x.ServerId == 101);
                Assert.Equal(SystemId.FallbackStorageId, stored.StorageId);
                Assert.Equal(50 * 1024, stored.QuotaSpace);

                // Reopened, the row and the editor show the storage by name.
                var shown = new List<string>();
                // A second editor is opened on the stored server, so what is shown comes from
                // saved data.
                storage = (StorageViewModel)EditServer().PageViewModelInfos[PageViewType.Storage].ViewModel;
                OnNextDialogs(errors, form =>
                {
                    // The private _gridView field is read by reflection. If it is renamed,
                    // GetField returns null and GetValue throws.
                    var grid = (GarvanexGridView)typeof(DirectoriesTableView).GetField("_gridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<DirectoriesTableView>(form));
                    // Row 0's display text for the StorageId column is expected to be the storage
                    // name, not its id.
                    shown.Add(grid.GetRowCellDisplayText(0, grid.Columns.First(c => c.FieldName == "Directory.StorageId")));
                    shown.Add(StorageBox(form));
                    // Cancel closes the second pass without saving anything.
                    Dialog(form).CancelCommand.Execute(null);
                });
                storage.OpenStoragePropertiesCommand.Execute(null);
                Assert.Empty(errors);
                // Both the grid row and the editor box have to show the name.
                Assert.Equal(new[] { "Fallback", "Fallback" }, shown);
            }
        }

        [Fact]
        public void SharedDirectoryKeepsItsEditedPathAndUserName()
        {
            using (var session = new ConsoleTestSession())
            using (session.Connection.UseRef())
            {
                // The seed directory is written straight to the server, and the request's result
                // is not checked here.
                var request = new UpdateRequest();
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create,
                    new StorageDirectory { Id = -1, ServerId = 101, Path = @"\\nas\old", UserName = "old", QuotaSpace = 50 * 1024 }));
                Utils.UpdateObjects(request);

                var errors = new List<string>();
                var editor = EditServer();
                var storage = (StorageViewModel)editor.PageViewModelInfos[PageViewType.Storage].ViewModel;
                OnNextDialogs(errors, form =>
                {
                    var dialog = Dialog(form);
                    var directories = (DirectoriesPageViewModel)dialog.MultiPageViewModel.Pages[0];
                    // The row is chosen by its old path so that the editor below edits that
                    // directory.
                    directories.TableViewModel.Current = directories.TableViewModel.Items.Single(x => x.DirectoryData.Directory.Path == @"\\nas\old");
                    directories.EditorViewModel.Path.Value = @"\\nas\new";
                    directories.EditorViewModel.Username.Value = "operator";
                    // Apply before OK, as in the first test.
                    directories.EditorViewModel.ApplyCommand.Execute(null);
                    dialog.OkCommand.Execute(null);
                });
                storage.OpenStoragePropertiesCommand.Execute(null);
                Assert.Empty(errors);
                // Only after ApplyChanges do the new path and user name reach the server.
                Assert.True(editor.ApplyChanges(false));

                // Single fails if server 101 holds no directory or more than one.
                var stored = Stored<StorageDirectory>().Values.Single(x => x.ServerId == 101);
                Assert.Equal(@"\\nas\new", stored.Path);
                Assert.Equal("operator", stored.UserName);
            }
        }

        private static BaseObjectViewModel EditServer()
        {
            // The dictionary indexer throws KeyNotFoundException if server 101 is not stored.
            return (BaseObjectViewModel)ConsoleTestSession.OpenEditor(Stored<Server>()[101]).ViewModel;
        }

        private static StorageDialogViewModel Dialog(Form form)
        {
            // The dialog view model is reached through the ViewDialog's control, cast to
            // IDialogView.
            return (StorageDialogViewModel)((IDialogView)((ViewDialog)form).Control).DialogViewModel;
        }

        /// <summary>The text the directory editor's Storage box shows.</summary>
        private static string StorageBox(Form form)
        {
            // If _serverStorage is renamed or removed, GetField returns null and GetValue throws.
            var box = (GarvanexIconEditBox)typeof(DirectoryEditorView).GetField("_serverStorage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<DirectoryEditorView>(form));
            return box.GarvanexIconTextEditButton.IconTextEdit.Text;
        }

        private static T Find<T>(Control root) where T : Control
        {
            // This is a depth-first, pre-order search that returns root itself if it is a T.
            // Otherwise it returns the first match among the children in order, or null if there
            // is none. Lazy Select with FirstOrDefault stops at the first hit.
            return root as T ?? root.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);
        }

        /// <summary>Acts on the dialogs the console shows next, in turn, each once it is on screen.</summary>
        private static void OnNextDialogs(List<string> errors, params Action<Form>[] acts)
        {
            // index counts the dialogs this handler has seen, and it is shared across calls to the
            // lambda.
            var index = 0;
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = null;
            handler = (s, e) =>
            {
                var form = e.Form;
                // A dialog seen after the actions run out is recorded as unexpected rather than
                // acted on.
                var act = index < acts.Length ? acts[index] : f => errors.Add("Unexpected dialog " + f.Text);
                // The handler unsubscribes as soon as the last action is handed out. With two
                // actions, that happens at the second dialog, so later dialogs are left alone.
                if (++index == acts.Length)
                    DialogUtils.DialogShowing -= handler;
                // Acting from Shown through BeginInvoke runs the action on the form's thread after
                // the form has appeared.
                form.Shown += (s2, e2) => form.BeginInvoke(new System.Action(() =>
                {
                    try { act(form); }
                    catch (Exception exception)
                    {
                        // The exception text goes to errors, and the test's empty-errors assertion
                        // reports it.
                        errors.Add(exception.ToString());
                        // Closing the failed form keeps it from staying open.
                        form.Close();
                    }
                }));
            };
            // Subscribing here means the caller must call OnNextDialogs before the command that
            // shows the dialogs.
            DialogUtils.DialogShowing += handler;
        }

        private static Dictionary<int, T> Stored<T>() where T : ICSObject
        {
            // The request names the single object type mapped from T, and the result is read
            // through DataManager rather than the DataReader cache.
            var request = new ObjectRequestEx { ObjectTypes = { ServerDataExtensions.GetCsObjectType<T>() } };
            // ToDictionary throws if two returned objects share an Id.
            return Globals.CurrentSession.DataManager.GetObjects(request).GetCsObjects<T>().ToDictionary(x => x.Id);
        }
    }
}
