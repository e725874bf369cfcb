/*
 * Binds a network settings page (host, port, username and a password block) to a
 * NetworkPageDetailViewModel. The constructor builds the controls laid out in the designer part,
 * declares the view model type and hooks the ViewModelBinding event. The handler then wires each
 * editor's value, enabled state and changed marker to the matching view model property. Port also
 * gets a field-name map for validation, and an error manager is registered last over the whole
 * view model.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.BulkEdit.Device
{
    using System.Windows.Forms;
    using Garvanex.Controls.Helpers;
    using Garvanex.Controls.UserControls;
    using Garvanex.Infrastructure.Bindings;

    /// <summary>
    /// Represent a Network page detail in DetailPagesView
    /// </summary>
    public partial class NetworkDetailPageView : DetailPageView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDetailPageView" /> class.
        /// </summary>
        public NetworkDetailPageView()
        {
            InitializeComponent();

            // The binding handler casts ViewModel to this type, so the two must stay in step.
            ViewModelType = typeof(NetworkPageDetailViewModel);
            ViewModelBinding += this.NetworkPageDetailView_ViewModelBinding;
        }

        /// <summary>
        /// ViewModel binded
        /// </summary>
        private void NetworkPageDetailView_ViewModelBinding(object sender, System.EventArgs e)
        {
            // Throws InvalidCastException if the attached view model is of another type.
            var viewModel = (NetworkPageDetailViewModel)ViewModel;

            // Form-level binding for validation
            viewModel.Port.FieldNames = new Dictionary<string, string> { {
                ReflectionHelpers.GetPropertyName<BaseProperty, object>(x => x.Value),
                    _port.Caption
            } };

            // Control binding
            this.ControlBindings.AddOneWayBinding(_host.TextEdit, x => x.EditValue, viewModel, x => x.Host.Value, false);
            // Unlike port and username, the host's value is bound with AddOneWayBinding, while its
            // Enabled state uses a two-way binding to Host.IsEditable.
            this.ControlBindings.AddBinding(_host.TextEdit, x => x.Enabled, viewModel, x => x.Host.IsEditable, DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddOneWayBinding(_host.TextEdit, x => x.IsChanged, viewModel, x => x.Host.IsChanged, false);

            // Port and username push edits to the view model on each property change
            // (OnPropertyChanged).
            this.ControlBindings.AddBinding(_port.TextEdit, x => x.EditValue, viewModel, x => x.Port.Value, DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding(_port.TextEdit, x => x.Enabled, viewModel, x => x.Port.IsEditable, DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddOneWayBinding(_port.TextEdit, x => x.IsChanged, viewModel, x => x.Port.IsChanged, false);

            this.ControlBindings.AddBinding(_username.TextEdit, x => x.EditValue, viewModel, x => x.Username.Value, DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding(_username.TextEdit, x => x.Enabled, viewModel, x => x.Username.IsEditable, DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddOneWayBinding(_username.TextEdit, x => x.IsChanged, viewModel, x => x.Username.IsChanged, false);

            // The password control's checkbox maps to IsPasswordSet on PasswordBlock, not on the
            // page view model itself.
            ControlBindings.AddBinding(_password.CheckEdit, x => x.EditValue, viewModel.PasswordBlock, x => x.IsPasswordSet.Value,
                DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_password.CheckEdit, x => x.IsChanged, viewModel.PasswordBlock, x => x.IsPasswordSet.IsChanged,
                DataSourceUpdateMode.OnPropertyChanged);

            // Only the first password box is bound, to Password1; the designer sets
            // IsReenterPasswordEnabled to false.
            ControlBindings.AddBinding(_password.TextEdit, x => x.EditValue, viewModel.PasswordBlock, x => x.Password1.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_password.TextEdit, x => x.IsChanged, viewModel.PasswordBlock, x => x.Password1.IsChanged, DataSourceUpdateMode.OnPropertyChanged);

            // Registered after all bindings, with the page view model rather than PasswordBlock as
            // its data source.
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
        }
    }
}
