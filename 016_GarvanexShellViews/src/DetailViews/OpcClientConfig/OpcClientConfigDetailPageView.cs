/*
 * Connects the OPC client configuration page's editors to the view model's server, title, host,
 * ProgId, username and password values, and sets up its error display. Binding happens when a view
 * model is attached, not in the constructor. At that point the page reaches the
 * OpcClientConfigViewModel through the wrapping page view model's ParentViewModel. Detaching
 * clears every binding again.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.OpcClientConfig
{
    public partial class OpcClientConfigDetailPageView : GarvanexXtraView
    {
        public OpcClientConfigDetailPageView()
        {
            InitializeComponent();

            ViewModelType = typeof(GarvanexPageViewModel);
            ViewModelBinding += OnViewModelBinding;
            ViewModelUnbinding += ReportDetailPageView_ViewModelUnbinding;
        }
     
        private void OnViewModelBinding(object sender, System.EventArgs e)
        {
            // This double cast throws InvalidCastException unless the attached view model is a
            // GarvanexPageViewModel whose parent is an OpcClientConfigViewModel.
            var viewmodel = (OpcClientConfigViewModel)((GarvanexPageViewModel)ViewModel).ParentViewModel;
            
            ControlBindings.AddBinding(_server.GarvanexIconTextEditButton.IconTextEdit, sli => sli.EditValue, viewmodel, vm => vm.ServerId.Text);
            ControlBindings.AddBinding(_server.GarvanexIconTextEditButton.IconTextEdit, sli => sli.Image, viewmodel, vm => vm.ServerId.Image);
            // The button beside the read-only server field runs SelectServerIdCommand, and its
            // text and image come from ServerId.
            ControlBindings.AddCommandBinding(_server.GarvanexIconTextEditButton.SimpleButton, viewmodel.SelectServerIdCommand, BindingOptions.ControlWithCancel);

            ControlBindings.AddBinding(_title.TextEdit, x => x.EditValue, viewmodel, x => x.Title);
            ControlBindings.AddBinding(_host.TextEdit, x => x.EditValue, viewmodel, x => x.Host);
            ControlBindings.AddBinding(_progId.TextEdit, x => x.EditValue, viewmodel, x => x.ProgId);
            ControlBindings.AddBinding(_username.TextEdit, x => x.EditValue, viewmodel, x => x.Username);
            ControlBindings.AddBinding(_password.CheckEdit, x => x.EditValue, viewmodel.PasswordBlock, x => x.IsPasswordSet.Value);
            // Only Password1 is bound, because the designer turns the re-enter box off.
            ControlBindings.AddBinding(_password.TextEdit, x => x.EditValue, viewmodel.PasswordBlock, x => x.Password1.Value);

            // FieldNames is keyed by property name and maps each one to the caption shown on this
            // page. The server caption goes into ServerId's own map because that value is a nested
            // ImageTextProperty.
            viewmodel.FieldNames[ReflectionHelpers.GetPropertyName((OpcClientConfigViewModel x) => x.Title)] = _title.Caption;
            viewmodel.FieldNames[ReflectionHelpers.GetPropertyName((OpcClientConfigViewModel x) => x.Host)] = _host.Caption;
            viewmodel.FieldNames[ReflectionHelpers.GetPropertyName((OpcClientConfigViewModel x) => x.ProgId)] = _progId.Caption;
            viewmodel.ServerId.FieldNames[ReflectionHelpers.GetPropertyName((ImageTextProperty x) => x.Text)] = _server.Caption;
            
            // The error manager is registered last, so the bindings and captions already exist.
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = viewmodel });
        }

        private void ReportDetailPageView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            // Emptying ControlBindings lets the next binding pass add its bindings fresh.
            ControlBindings.Clear();
        }
    }
}
