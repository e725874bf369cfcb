/*
 * Holds one user group row and a separate editable copy of its title, which reaches the row only
 * when Save runs; Saved then carries the row out. Assigning a null row raises NewItem so a
 * listener can supply a fresh row through the event args. Cancel raises Cancelled with the current
 * row and changes nothing. Save is enabled only when there is a row and the title is not blank,
 * and every row or title change re-evaluates the commands.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    /// <summary>
    /// Edits the title of one user group row. Save writes them back and raises
    /// Saved; a new row is asked for through NewItem when the editor has none.
    /// </summary>
    public class UserGroupEditorViewModel : CommandViewModel
    {
        private UserGroupTableItem _tableItem;
        private string _title;

        public UserGroupEditorViewModel()
        {
            var saveCommand = new HardCommand(ExecuteSaveCommand, CanExecuteSaveCommand);
            SaveCommand = saveCommand;
            RegisterCommand(saveCommand);
            var cancelCommand = new HardCommand(ExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);
        }

        public event EventHandler<EditItemEventArgs> Saved;
        public event EventHandler<EditItemEventArgs> Cancelled;
        public event EventHandler<EditItemEventArgs> NewItem;

        public ICommand SaveCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// The row being edited; null asks NewItem for a new row.
        /// </summary>
        public UserGroupTableItem TableItem
        {
            get { return _tableItem; }
            set
            {
                if (value == null)
                {
                    var e = new EditItemEventArgs();
                    var handler = NewItem;
                    if (handler != null)
                        handler(this, e);
                    // If no handler is attached or the handler leaves Item unset, the row stays
                    // null and Save stays disabled.
                    value = e.Item;
                }
                _tableItem = value;
                Title = value != null ? value.UserGroup.Title : null;
                OnPropertyChanged("TableItem");
                // IsNew is computed from the row, so its change is raised by hand whenever the row
                // is replaced.
                OnPropertyChanged("IsNew");
                NotifyCommands();
            }
        }

        public bool IsNew
        {
            get { return _tableItem != null && _tableItem.IsNew; }
        }

        public string Title
        {
            get { return _title; }
            set { if (SetProperty(ref _title, value)) NotifyCommands(); }
        }

        private bool CanExecuteSaveCommand()
        {
            return _tableItem != null && !string.IsNullOrWhiteSpace(Title);
        }

        private void ExecuteSaveCommand()
        {
            var item = _tableItem;
            // CanExecuteSaveCommand guarantees a non-blank title, so Trim never meets null. For
            // example, "  Admins " is stored as "Admins".
            item.Title = Title.Trim();
            var handler = Saved;
            if (handler != null)
                handler(this, new EditItemEventArgs { Item = item });
        }

        private void ExecuteCancelCommand()
        {
            var handler = Cancelled;
            if (handler != null)
                handler(this, new EditItemEventArgs { Item = _tableItem });
        }

        /// <summary>
        /// Item is settable so that NewItem handlers can return the row they create.
        /// </summary>
        public class EditItemEventArgs : EventArgs
        {
            public UserGroupTableItem Item { get; set; }
        }
    }
}
