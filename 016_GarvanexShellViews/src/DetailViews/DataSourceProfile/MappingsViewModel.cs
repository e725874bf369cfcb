/*
 * Links a table of mapping rows to one editor. Selecting a row loads it into the editor, and the
 * create command loads a fresh unsaved row instead. The editor's Saved and Cancelled events then
 * write the result back or restore the selected row, and each of these handoffs ends with
 * UpdateState. A helper extension also tests whether two rich-edit document ranges overlap.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using CentralServer;
using Garvanex.Maps;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
	public class MappingsViewModel : ChangeableViewModel
	{
		public MappingsViewModel(DataProfileEditor parent)
		{
			Parent = parent;
			EditorViewModel = new MappingEditorViewModel(this);
			// The table is registered as a submodel before its events are hooked, so
			// TableViewModel is already set when CurrentChanged is subscribed below.
			AssignSubmodel(this, x => x.TableViewModel, new MappingsTableViewModel(this));
			EditorViewModel.Saved += DirectoryEditorViewModel_Saved;
			EditorViewModel.Cancelled += DirectoryEditorViewModel_Cancelled;
			TableViewModel.CurrentChanged += TableViewModel_CurrentChanged;
            this.SetCommand(x => x.CreateCommand, new HardCommand(ExecuteCreateCommnd, CanExecuteCreateCommnd));
            // The table gets the same command object, so both expose one create action.
            TableViewModel.SetCommand(x => x.CreateCommand, CreateCommand);
		}

		public ICommand CreateCommand { get; private set; }
		public MappingEditorViewModel EditorViewModel { get; private set; }
		public DataProfileEditor Parent { get; private set; }
		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public MappingsTableViewModel TableViewModel { get; private set; }

        private bool CanExecuteCreateCommnd()
        {
            return true;
        }
		/// <summary>
		/// A new row is only added to Items on save, so putting Current back into the editor drops
		/// it; an existing row is simply reloaded.
		/// </summary>
		void DirectoryEditorViewModel_Cancelled(object sender, MappingEditorViewModel.EditItemEventArgs e)
		{
			EditorViewModel.TableItem = TableViewModel.Current;
			UpdateState();
		}

		void DirectoryEditorViewModel_Saved(object sender, MappingEditorViewModel.EditItemEventArgs e)
		{
			if (e.Item.IsNew)
			{
				TableViewModel.Items.Add(e.Item);
				// IsNew is cleared right after the add, so later saves of the same row take the
				// else branch instead of adding it twice.
				e.Item.IsNew = false;
				TableViewModel.Current = e.Item;
				TableViewModel.Items.ResetBindings();
			}
            else
            {
				// Relies on the edited row still being the current row, which is where the editor
				// got it.
				TableViewModel.Current.RaiseChanged();
            }

			UpdateState();
		}

        private void ExecuteCreateCommnd()
        {
            // New rules are field mappings, the kind Load reads back into this table, with pattern
            // matching on and the pattern flag locked.
            EditorViewModel.TableItem = new MappingsTableItem(new RuleEditor(PosConfigRuleFlags.FieldMapping, true, false))
            {
                IsNew = true,
            };
            UpdateState();
        }
		void TableViewModel_CurrentChanged(object sender, EventArgs e)
		{
			EditorViewModel.TableItem = TableViewModel.Current;
			UpdateState();
		}
	}

    public static class RichEditHelpers
    {
        /// <summary>
        /// Ranges overlap when either one contains an endpoint of the other. For example, 10 to 20
        /// and 15 to 30 match on the first test, while 0 to 100 around 10 to 20 only matches the
        /// third.
        /// </summary>
        public static bool Intersects(this DevExpress.XtraRichEdit.API.Native.DocumentRange range, DevExpress.XtraRichEdit.API.Native.DocumentRange other)
        {
            if (range.Contains(other.Start))
            {
                return true;
            }

            if (range.Contains(other.End))
            {
                return true;
            }

            if (other.Contains(range.Start))
            {
                return true;
            }

            if (other.Contains(range.End))
            {
                return true;
            }
            return false;
        }
    }
}
