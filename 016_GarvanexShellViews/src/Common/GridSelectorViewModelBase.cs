/*
 * Base for grid dialogs that pick one item from a bound list. The selection lives in Current, and
 * a change to it updates command state and raises CurrentChanged. OK is enabled only with a
 * selection and closes the dialog with true, while Cancel closes it with false. A create action
 * also closes with false, but first replaces Result with one that marks a new object of the given
 * type as requested. Callers must therefore check Result to tell a create request from a cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell.Views.Common
{
    public abstract class GridSelectorViewModelBase<T> : DialogViewModel, ICurrent
    {
        readonly List<UserAction> _actions;
        readonly UiBindingList<T> _items;
        T _current;

        protected GridSelectorViewModelBase()
        {
            _actions = new List<UserAction>();
            _items = new UiBindingList<T>();

            ICommand okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            ICommand cancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            Result = new CsObjectViewDialogResult();
        }

        public virtual Boolean IsMultiSelect
        {
            get { return false; }
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public BindingList<T> Items
        {
            get { return _items; }
        }

        public T Current
        {
            get { return _current; }
            set
            {
                // SetField returns true only when the value differs, so setting the same item
                // again raises nothing. UpdateState runs before the event, so listeners see
                // command states that already reflect the new item.
                if (PropertyChangedNotifier.SetField(ref this._current, value))
                {
                    UpdateState();
                    OnCurrentChanged();
                }
            }
        }

        public IList<UserAction> Actions
        {
            get { return _actions; }
        }

        public ICommand DeleteCommand { get; protected set; }

        public ICommand EditCommand { get; protected set; }

        #region ICurrent

        Object ICurrent.Current
        {
            get { return Current; }
            // A value that is not a T makes this cast throw.
            set { Current = (T) value; }
        }

        public event EventHandler CurrentChanged;

        protected virtual void OnCurrentChanged()
        {
            // Copying to a local means a handler removed after the null check cannot cause a null
            // call.
            EventHandler eh = CurrentChanged;
            if (eh != null) { eh(this, EventArgs.Empty); }
        }

        #endregion ICurrent

        Boolean CanExecuteCancelCommand()
        {
            return true;
        }

        void ExecuteCancelCommand()
        {
            Close(false);
        }

        protected virtual Boolean CanExecuteOkCommand()
        {
            return (Current != null);
        }

        public virtual void ExecuteOkCommand()
        {
            this.Close(true);
        }

        public void AddCreateAction(CSObjectTypes csObjectType)
        {
            // Types not in Globals.AllowedObjectTypes get no action and no error.
            if (Globals.AllowedObjectTypes.Contains(csObjectType) == false) { return; }

            Actions.Add(new UserAction(() => CommandExecute(csObjectType), null)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(csObjectType).NewItemCommandTitle,
                ActionType = UserActionType.Create,
            });
        }

        void CommandExecute(CSObjectTypes csObjectType)
        {
            // Result is replaced rather than modified, so the default result from the constructor
            // is discarded.
            Result = new CsObjectViewDialogResult
            {
                IsNewRequested = true,
                NewObjectType = csObjectType
            };

            Close(false);
        }
    }
}
