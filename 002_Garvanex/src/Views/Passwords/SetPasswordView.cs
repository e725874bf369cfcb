/*
 * A password-setting dialog view: the constructor builds the designer layout, declares
 * SetPasswordDialogViewModel as its view-model type and subscribes to the binding and unbinding
 * events. When a view model is attached, the binding handler ties the header, description, old,
 * new and repeated password fields and the hint to the view model's properties, links OK and
 * Cancel to its commands, and registers the two error presenters. A dialog host reaches the view
 * model and both buttons through the IDialogView members. Unbinding calls ControlBindings.Clear,
 * which undoes what the binding handler registered.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.Passwords
{
    /// <summary>
    /// Представляет контрол, отображающий установку пароля.
    /// </summary>
    public partial class SetPasswordView : GarvanexXtraView, IDialogView
    {
        #region Constructors

        /// <summary>
        /// Создает экземпляр контрола <see cref="SetPasswordView"/>.
        /// </summary>
        public SetPasswordView()
        {
            // This must run first, because every later line and both handlers use the fields that
            // InitializeComponent creates; before it they are null.
            InitializeComponent();

            // Tooltips are turned on only for the old-password editor, so that the
            // ExistingPass.Hint value bound to its ToolTip in the binding handler can be shown.
            _pass.TextEdit.ShowToolTips = true;

            // The binding handler casts ViewModel straight to this type, so the declared type and
            // that cast must stay the same.
            ViewModelType = typeof (SetPasswordDialogViewModel);
            ViewModelBinding += SetPasswordView_ViewModelBinding;
            ViewModelUnbinding += SetPasswordView_ViewModelUnbinding;
        }

        #endregion

        #region IDialogView Members

        /// <summary>
        /// Возвращает модель представления, связанную с этим контролом.
        /// </summary>
        public IDialogViewModel DialogViewModel
        {
            // The as cast gives null when no view model is attached or when it does not implement
            // IDialogViewModel.
            get { return ViewModel as IDialogViewModel; }
        }

        /// <summary>
        /// Возвращает кнопку, которая служит в качестве кнопки подтверждения диалогового окна.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return _okButton; }
        }

        /// <summary>
        /// Возвращает кнопку, которая служит в качестве кнопки отмены диалогового окна.
        /// </summary>
        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Метод, вызываемый при выполнении привязки контрола.
        /// </summary>
        private void SetPasswordView_ViewModelBinding(object sender, EventArgs e)
        {
            // A direct cast, so a view model of any other type throws InvalidCastException here.
            SetPasswordDialogViewModel vModel = ((SetPasswordDialogViewModel) ViewModel);

            ControlBindings
                .AddBinding(_header, x => x.Text, vModel, x => x.Heading, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings
                .AddBinding(_description, x => x.Text, vModel, x => x.Description.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings
                .AddBinding(_description, x => x.Visible, vModel, x => x.Description.IsApplicable, DataSourceUpdateMode.OnPropertyChanged);
            // The old-password field is hidden whenever ExistingPass is marked not applicable.
            ControlBindings
                .AddBinding(_pass, x => x.Visible, vModel, x => x.ExistingPass.IsApplicable, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings
                .AddBinding(_pass.TextEdit, x => x.EditValue, vModel, x => x.ExistingPass.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings
                .AddBinding(_pass1.TextEdit, x => x.EditValue, vModel, x => x.Pass1.Value, DataSourceUpdateMode.OnPropertyChanged);
            // The new-password field's description label shows Pass1.Description one way only,
            // from the view model to the control.
            ControlBindings
                .AddOneWayBinding(_pass1.DescriptionLabel, x => x.Text, vModel, x => x.Pass1.Description, false);
            // The label is visible only while Pass1.Description is non-null; when it changes to
            // null, the converter gives false and the label hides.
            ControlBindings
                .AddOneWayBinding(_pass1, x => x.IsDescriptionVisible, vModel, x => x.Pass1.Description, x => x != null);
            ControlBindings
                .AddBinding(_pass2.TextEdit, x => x.EditValue, vModel, x => x.Pass2.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings
                .AddBinding(_hint.TextEdit, x => x.EditValue, vModel, x => x.Hint.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings
                .AddBinding(_pass.TextEdit, x => x.ToolTip, vModel, x => x.ExistingPass.Hint, DataSourceUpdateMode.OnPropertyChanged);
            // The hint editor's MaxLength follows vModel.Hint.MaxLength, so limits set in the view
            // model apply while the user types.
            ControlBindings
                .AddNotifyPropertyChangedBinding(_hint.TextEdit.Properties, x => x.MaxLength, vModel.Hint, x => x.MaxLength, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);

            ControlBindings
                .AddCommandBinding(_okButton, vModel.OkCommand, BindingOptions.SkipErrors);
            ControlBindings
                .AddCommandBinding(_cancelButton, vModel.CancelCommand, BindingOptions.SkipErrors);

            // Each entry is keyed by the name of BaseProperty.Value and set to the on-screen
            // caption, so the view model holds the same field name that the user sees for that
            // value.
            vModel.ExistingPass.FieldNames[ReflectionHelpers.GetPropertyName((BaseProperty x) => x.Value)] = _pass.Caption;
            vModel.Pass1.FieldNames[ReflectionHelpers.GetPropertyName((BaseProperty x) => x.Value)] = _pass1.Caption;
            vModel.Pass2.FieldNames[ReflectionHelpers.GetPropertyName((BaseProperty x) => x.Value)] = _pass2.Caption;
            vModel.Hint.FieldNames[ReflectionHelpers.GetPropertyName((BaseProperty x) => x.Value)] = _hint.Caption;

            // регистрация провайдера аннотаций к модели валидации для вывода ошибок пользователю
            ControlBindings.Register(
                new Garvanex.Controls.Helpers.DxPropertyErrorManager(this)
                {
                    DataSource = ViewModel
                });
            // регистрация вывода общей ошибки пользователю
            ControlBindings.Register(
                new Garvanex.Controls.Helpers.ValidationErrorUiInformer(this)
                {
                    DataSource = ViewModel
                });
        }

        /// <summary> 
        /// Метод, вызываемый при выполнении отвязки контрола.
        /// </summary>
        private void SetPasswordView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Clear resources dependent on view model
            ControlBindings.Clear();
        }

        #endregion
    }
}
