/*
 * Holds the migration shown in a detail pane together with the list of actions that migration
 * allows. Setting Current refills that list and then calls UpdateState. MigrationAction reads and
 * writes straight through to the current migration, so an edit changes the migration object
 * itself.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Data.Localization;
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views
{
    public class MigrationDetailViewModel<T> : CommandViewModel, IMigrationDetailViewModel where T : Migrations.Migration
    {
        private T _current;
        private readonly UiBindingList<ILookupEntry> _bindingActions;

        public BindingList<ILookupEntry> MigrationActions
        {
            get
            {
                return this._bindingActions;
            }
        }

        public MigrationDetailViewModel()
        {
            this._bindingActions = new UiBindingList<ILookupEntry>();

            // This call is needed, because the MigrationAction is not part of the SetState mechanism, because
            // migrations selected actions are binded directly to the migrations and not to viewmodel.
            this.RegisterProperty<MigrationDetailViewModel<T>, MigrationAction>(x => x.MigrationAction, false);
        }

        public T Current
        {
            get { return this._current; }
            set
            {
                this._current = value;
                if (this._current != null)
                {
                    // The lookup list is refilled before UpdateState, so listeners reacting to the
                    // state change already see the new item's actions.
                    this._bindingActions.Reset(this._current.MigrationActions.ToLookupEntries());
                }
                else
                {
                    this._bindingActions.Clear();
                }

                this.UpdateState();
            }
        }

        public MigrationAction MigrationAction
        {
            get
            {
                // Unknown is returned while nothing is selected.
                return this._current == null ? MigrationAction.Unknown : this._current.MigrationAction;
            }
            set
            {
                // With no current migration the assigned value is dropped, but UpdateState still
                // runs.
                if (this._current != null)
                {
                    this._current.MigrationAction = value; 
                }

                this.UpdateState();
            }
        }
    }
}
