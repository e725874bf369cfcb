/*
 * Hosts the entry detail grid inside a dialog with a header and an OK footer button. When a view
 * model is bound, the dialog view model's inner model goes to the grid and its OK command goes to
 * the button, and unbinding undoes both. Key presses reach the grid only when the grid reports it
 * can handle them.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public partial class ArchiveStatsEntryDetailView : GarvanexXtraView, IDialogView
    {
        public ArchiveStatsEntryDetailView()
        {
            InitializeComponent();
            ViewModelBinding += ArchiveStatsEntryDetailView_ViewModelBinding;
            ViewModelUnbinding += ArchiveStatsEntryDetailView_ViewModelUnbinding;
        }

        public void PerformOnKeyDown(KeyEventArgs e)
        {
            if (_grid.CanPerformOnKeyDown(e))
                _grid.PerformOnKeyDown(e);
        }

        public bool CanPerformOnKeyDown(KeyEventArgs e)
        {
            if (_grid.CanPerformOnKeyDown(e))
                return true;
            return false;
        }

        void ArchiveStatsEntryDetailView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _grid.ViewModel = null;
            ControlBindings.Clear();
        }

        void ArchiveStatsEntryDetailView_ViewModelBinding(object sender, EventArgs e)
        {
            // The cast throws if the bound view model is not an
            // ArchiveStatsEntryDetailDialogViewModel.
            var model = (ArchiveStatsEntryDetailDialogViewModel)ViewModel;
            _grid.ViewModel = model.InnerModel;
            ControlBindings.AddCommandBinding(_ok, model.OkCommand);
        }

        public IDialogViewModel DialogViewModel
        {
            get { return (IDialogViewModel)ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return null; }
        }

        /// <summary>
        /// OK is the only dialog button and is returned here as the cancel button, while no accept
        /// button is given.
        /// </summary>
        public IButtonControl CancelButton
        {
            get { return _ok; }
        }
    }
}
