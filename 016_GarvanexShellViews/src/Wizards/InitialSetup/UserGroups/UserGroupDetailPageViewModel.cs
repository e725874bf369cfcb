/*
 * Keeps a user group table and its editor in step for the wizard. Changing the table selection
 * loads the first selected item into the editor. The Saved and Cancelled events from the editor
 * update the data set and the selection, and its NewItem event is answered with a fresh unsaved
 * group. The editor starts with one such new item.
 */
using System;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    [View(typeof(UserGroupDetailPageView))]
    public class UserGroupDetailPageViewModel : PageViewModel
    {
        public UserGroupDetailPageViewModel(UserGroupWizardViewModel parent)
        {
            Parent = parent;

            EditorViewModel = new UserGroupEditorViewModel();
            // The table works over the parent wizard's UserGroups collection.
            TableViewModel = new UserGroupTableViewModel(Parent.UserGroups);

            TableViewModel.SelectedItemsChanged += TableViewModelSelectedItemsChanged;

            EditorViewModel.Cancelled += EditorViewModel_Cancelled;
            EditorViewModel.Saved += EditorViewModel_Saved;
            EditorViewModel.NewItem += EditorViewModel_NewItem;

            CreateCommand = new HardCommand(ExecuteCreateCommnd, CanExecuteCreateCommnd);
            RegisterCommand(CreateCommand);

            EditorViewModel.TableItem = CreateNewItem();
        }

        public UserGroupWizardViewModel Parent { get; private set; }

        public UserGroupEditorViewModel EditorViewModel { get; private set; }

        public UserGroupTableViewModel TableViewModel { get; private set; }

        public ICommand CreateCommand { get; private set; }

        /// <summary>
        /// The editor asks for a blank item through this event, and the handler fills e.Item.
        /// </summary>
        private void EditorViewModel_NewItem(object sender, UserGroupEditorViewModel.EditItemEventArgs e)
        {
            e.Item = CreateNewItem();
        }

        private void EditorViewModel_Saved(object sender, UserGroupEditorViewModel.EditItemEventArgs e)
        {
            // A new item has its flag cleared, is added to the data set, and becomes current and
            // selected. An existing item only has its row refreshed at its index.
            if (e.Item.IsNew)
            {
                e.Item.IsNew = false;
                Parent.DataSet.UserGroups.Add(e.Item);

                TableViewModel.Current = e.Item;
                TableViewModel.SetSelectedItems(TableViewModel.Current != null ? new[] { TableViewModel.Current } : null);
            }
            else
            {
                TableViewModel.ItemsSource.ResetItem(TableViewModel.ItemsSource.IndexOf(e.Item));
            }
            // The editor gets the first selected item, or null when nothing is selected.
            EditorViewModel.TableItem = TableViewModel.GetSelectedItems().FirstOrDefault();
        }

        private void EditorViewModel_Cancelled(object sender, UserGroupEditorViewModel.EditItemEventArgs e)
        {
            // Cancel selects the table's current item again, or clears the selection when there is
            // none, then reloads the editor from it.
            TableViewModel.SetSelectedItems(TableViewModel.Current != null ? new[] { TableViewModel.Current } : null);
            EditorViewModel.TableItem = TableViewModel.GetSelectedItems().FirstOrDefault();
        }

        private void TableViewModelSelectedItemsChanged(object sender, EventArgs e)
        {
            EditorViewModel.TableItem = TableViewModel.GetSelectedItems().FirstOrDefault();
        }

        private bool CanExecuteCreateCommnd() { return true; }

        private void ExecuteCreateCommnd() 
        { 
            // Create only clears the table selection, and its CanExecute always returns true.
            TableViewModel.SetSelectedItems(null);
        }

        /// <summary>
        /// Each new group gets the next id from the session's object factory and a localized
        /// default title. It is flagged IsNew so that Saved adds it instead of refreshing it.
        /// </summary>
        private UserGroupTableItem CreateNewItem()
        {
            var userGroup = new UserGroup
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                Title = Resources.UserGroupDetailPageViewModel_CreateNewItem_Title
            };
            return new UserGroupTableItem(userGroup)
            {
                IsNew = true
            };
        }
    }
}
