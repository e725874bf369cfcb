using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// View that is shown in the audit policy category.
    /// </summary>
    public partial class AuditPolicyView : GarvanexXtraView
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="AuditPolicyView" />.
        /// </summary>
        public AuditPolicyView()
        {
            InitializeComponent();

            ViewModelType = typeof(AuditPolicyViewModel);
            ViewModelBinding += FilterEventsPageView_ViewModelBinding;
            ViewModelUnbinding += FilterEventsPageView_ViewModelUnbinding;
        }

        /// <summary>
        /// Called when view model was bound to the view.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void FilterEventsPageView_ViewModelBinding(object sender, EventArgs e)
        {
            // The captions in FieldNames must already be set when the bindings are added below.
            AuditPolicyViewModel viewModel = (AuditPolicyViewModel)ViewModel;

            // The embedded filter edits the same view model through IEventFilterViewModel, so
            // Events stays shared between the two views.
            _auditFilter.ViewModel = ViewModel;

            // Keys come from the property expressions, so a rename cannot silently break the
            // mapping to on-screen captions.
            viewModel.FieldNames = new System.Collections.Generic.Dictionary<string, string>
            {
                { ReflectionHelpers.GetPropertyName<AuditPolicyViewModel, int>(x => x.MaxDays), _days.Caption },
                { ReflectionHelpers.GetPropertyName<AuditPolicyViewModel, int>(x => x.MaxRecords), _records.Caption }
            };

            // OnPropertyChanged pushes every keystroke to the view model, so range checks and
            // change tracking update immediately.
            ControlBindings.AddBinding(_days.TextEdit, x => x.EditValue, viewModel, x => x.MaxDays, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_records.TextEdit, x => x.EditValue, viewModel, x => x.MaxRecords, DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
        }

        /// <summary>
        /// Called when view model was unbinding from the view.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void FilterEventsPageView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            // Detaches the shared view model from the filter so the filter no longer edits it.
            _auditFilter.ViewModel = null;
        }
    }
}
