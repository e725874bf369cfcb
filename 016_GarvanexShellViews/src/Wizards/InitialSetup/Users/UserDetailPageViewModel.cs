/*
 * Couples the users table with a single user editor. A selection change loads the first selected
 * user, or null, into the editor, and a NewItem request from the editor is answered with a fresh
 * user from CreateNewItem. When the editor saves a user still marked new, the flag is cleared, the
 * user joins the wizard's data set and becomes the table's current and selected row. Any other
 * saved user only has its row reset in the table's items. Cancel restores the selection to the
 * table's current row.
 */
using System;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    /// <summary>
    /// The users made in the wizard and the editor of the chosen one; a saved new user joins the
    /// wizard's data set.
    /// </summary>
    [View(typeof(UserDetailPageView))]
    public class UserDetailPageViewModel : PageViewModel
    {
        public UserDetailPageViewModel(UserWizardViewModel parent)
        {
            Parent = parent;
            EditorViewModel = new UserEditorViewModel();
            TableViewModel = new UserTableViewModel(Parent.Users);

            TableViewModel.SelectedItemsChanged += TableViewModel_SelectedItemsChanged;
            EditorViewModel.Saved += EditorViewModel_Saved;
            EditorViewModel.Cancelled += EditorViewModel_Cancelled;
            EditorViewModel.NewItem += EditorViewModel_NewItem;

            CreateCommand = new HardCommand(() => TableViewModel.SetSelectedItems(null));
            RegisterCommand(CreateCommand);

            // The editor starts on a new user, so the page opens ready to enter one.
            EditorViewModel.TableItem = CreateNewItem();
        }

        public UserWizardViewModel Parent { get; private set; }

        public UserEditorViewModel EditorViewModel { get; private set; }

        public UserTableViewModel TableViewModel { get; private set; }

        public ICommand CreateCommand { get; private set; }

        private void EditorViewModel_NewItem(object sender, UserEditorViewModel.EditItemEventArgs e)
        {
            e.Item = CreateNewItem();
        }

        private void EditorViewModel_Saved(object sender, UserEditorViewModel.EditItemEventArgs e)
        {
            if (e.Item.IsNew)
            {
                // Clearing IsNew before adding makes a second Save of the same row take the reset
                // branch instead of adding it to the data set again.
                e.Item.IsNew = false;
                Parent.DataSet.Users.Add(e.Item);
                TableViewModel.Current = e.Item;
                TableViewModel.SetSelectedItems(new[] { e.Item });
            }
            else
            {
                TableViewModel.ItemsSource.ResetItem(TableViewModel.ItemsSource.IndexOf(e.Item));
            }
            // Re-reads the selection after it was changed above, so the editor shows the user that
            // was just saved.
            EditorViewModel.TableItem = TableViewModel.GetSelectedItems().FirstOrDefault();
        }

        private void EditorViewModel_Cancelled(object sender, UserEditorViewModel.EditItemEventArgs e)
        {
            // With no current row, null is passed, which clears the selection.
            TableViewModel.SetSelectedItems(TableViewModel.Current != null ? new[] { TableViewModel.Current } : null);
            EditorViewModel.TableItem = TableViewModel.GetSelectedItems().FirstOrDefault();
        }

        private void TableViewModel_SelectedItemsChanged(object sender, EventArgs e)
        {
            EditorViewModel.TableItem = TableViewModel.GetSelectedItems().FirstOrDefault();
        }

        /// <summary>
        /// A new enabled user; its id comes from the object factory.
        /// </summary>
        private UserTableItem CreateNewItem()
        {
            var user = new User
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                Title = string.Empty,
                Enabled = true,
            };
            return new UserTableItem(user) { IsNew = true };
        }
    }
}
