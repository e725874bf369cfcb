/*
 * A dialog view for entering a common name and an expiration date. The constructor names the view
 * model type and hooks the bind and unbind events. When a view model is bound, the OK and Cancel
 * buttons are tied to its commands and the two editors to its properties. Unbinding clears the
 * registered bindings. A host reads the accept button, the cancel button and the view model
 * through the dialog properties.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
    public partial class CreateCertificateView : GarvanexXtraView, IDialogView
    {
        public CreateCertificateView()
        {
            InitializeComponent();
            ViewModelType = typeof (CreateCertificateDialogViewModel);
            ViewModelBinding += CreateCertificateView_ViewModelBinding;
            ViewModelUnbinding += CreateCertificateView_ViewModelUnbinding;
        }

        public IDialogViewModel DialogViewModel
        {
            // The as-cast yields null, not an exception, when no view model is bound or it lacks
            // the dialog interface.
            get { return ViewModel as IDialogViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return _okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        private void CreateCertificateView_ViewModelBinding(object sender, EventArgs e)
        {
            // A direct cast, so a view model of another type throws here.
            CreateCertificateDialogViewModel viewModel = (CreateCertificateDialogViewModel) ViewModel;
            ControlBindings.Register(new DxPropertyErrorManager(this) {DataSource = ViewModel});
            ControlBindings.Register(new ValidationErrorUiInformer(this) {DataSource = ViewModel});
            ControlBindings.AddCommandBinding(_okButton, viewModel.OkCommand, BindingOptions.UseEnabledStateManager);
            ControlBindings.AddCommandBinding(_cancelButton, viewModel.CancelCommand, BindingOptions.UseEnabledStateManager);
            ControlBindings.AddBinding(_cn.TextEdit, x => x.EditValue, viewModel, x => x.CommonName);
            ControlBindings.AddBinding(_expirationDate, x => x.EditValue, viewModel, x => x.ExpiratioDate);

            // Keys come from the property lambdas, so a property rename keeps them in step; values
            // are the captions shown beside each editor.
            viewModel.FieldNames[ReflectionHelpers.GetPropertyName<CreateCertificateDialogViewModel, string>(x => x.CommonName)] = _cn.Caption;
            viewModel.FieldNames[ReflectionHelpers.GetPropertyName<CreateCertificateDialogViewModel, DateTime>(x => x.ExpiratioDate)] = _expirationDateWrapper.Caption;
        }
       
        private void CreateCertificateView_ViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
        }
    }
}
