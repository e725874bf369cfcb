/*
 * Provides the dialog for importing a digital certificate: a certificate file, a private key file
 * and an optional password, with OK and Cancel in a footer. The constructor builds the controls
 * and names the view model type. When the base class raises ViewModelBinding, the handler connects
 * each control to ImportCertificateDialogViewModel, wires the buttons to its commands and
 * registers error display. ViewModelUnbinding clears those bindings again.
 */
namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
    using Garvanex.Controls.Controls;
    using Garvanex.Controls.Helpers;
    using Garvanex.Controls.Layouts;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Infrastructure.Utililities;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ImportCertificateView : GarvanexXtraView, IDialogView
    {
        private IContainer components;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        private GarvanexScrollableControl _container;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _cancelButton;
        protected GarvanexSimpleButton _okButton;
        private GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.UserControls.GarvanexTextBox _password;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _cert;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _key;

        /// <summary>
        /// Controls must exist before the handlers subscribed below can bind to them, so
        /// InitializeComponent runs first.
        /// </summary>
        public ImportCertificateView()
        {
            this.InitializeComponent();
            this.ViewModelType = typeof(ImportCertificateDialogViewModel);
            this.ViewModelBinding += new EventHandler(this.ImportCertificateView_ViewModelBinding);
            this.ViewModelUnbinding += new EventHandler(this.ImportCertificateView_ViewModelUnbinding);
        }

        /// <summary>
        /// The as-cast yields null rather than throwing when the bound view model does not
        /// implement IDialogViewModel.
        /// </summary>
        public IDialogViewModel DialogViewModel =>
            (base.ViewModel as IDialogViewModel);

        /// <summary>
        /// Exposes the OK and Cancel buttons to the dialog host through IDialogView.
        /// </summary>
        public IButtonControl AcceptButton =>
            this._okButton;

        public IButtonControl CancelButton =>
            this._cancelButton;

        /// <summary>
        /// Adds the bindings and command bindings through ControlBindings, so the unbinding handler
        /// can drop them together.
        /// </summary>
        private void ImportCertificateView_ViewModelBinding(object sender, EventArgs e)
        {
            // A direct cast, so binding any other view model type throws InvalidCastException
            // here.
            ImportCertificateDialogViewModel cast = (ImportCertificateDialogViewModel) base.ViewModel;
            // Both the path text and its icon follow the view model with OnPropertyChanged, so a
            // change appears without waiting for focus to leave.
            base.ControlBindings.AddBinding<GarvanexIconTextEdit, object, ImportCertificateDialogViewModel, string>(this._cert.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, cast, x => x.CertificateFile.Text, DataSourceUpdateMode.OnPropertyChanged);
            base.ControlBindings.AddBinding<GarvanexIconTextEdit, object, ImportCertificateDialogViewModel, Image>(this._cert.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, cast, x => x.CertificateFile.Image, DataSourceUpdateMode.OnPropertyChanged);
            // The certificate and key edits are set read-only in InitializeComponent, so their
            // Load buttons, bound to these commands, are the way the shown code lets a file be
            // chosen.
            base.ControlBindings.AddCommandBinding(this._cert.GarvanexIconTextEditButton.SimpleButton, cast.LoadCertificateFileCommand, BindingOptions.Default, null);
            base.ControlBindings.AddBinding<GarvanexIconTextEdit, object, ImportCertificateDialogViewModel, string>(this._key.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, cast, x => x.KeyFile.Text, DataSourceUpdateMode.OnPropertyChanged);
            base.ControlBindings.AddBinding<GarvanexIconTextEdit, object, ImportCertificateDialogViewModel, Image>(this._key.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, cast, x => x.KeyFile.Image, DataSourceUpdateMode.OnPropertyChanged);
            base.ControlBindings.AddCommandBinding(this._key.GarvanexIconTextEditButton.SimpleButton, cast.LoadPrimaryKeyFileCommand, BindingOptions.Default, null);
            base.ControlBindings.AddBinding<GarvanexTextEdit, object, ImportCertificateDialogViewModel, object>(this._password.TextEdit, x => x.EditValue, cast, x => x.Password.Value, DataSourceUpdateMode.OnPropertyChanged);
            // Hides the whole password box whenever the view model marks the password as not
            // applicable.
            base.ControlBindings.AddBinding<Garvanex.Controls.UserControls.GarvanexTextBox, bool, ImportCertificateDialogViewModel, bool>(this._password, x => x.Visible, cast, x => x.Password.IsApplicable, DataSourceUpdateMode.OnPropertyChanged);
            // Stores each control's caption in FieldNames, keyed by the property name that
            // ReflectionHelpers derives from the lambda, at the view model level and inside each
            // nested property.
            cast.FieldNames[ReflectionHelpers.GetPropertyName<ImportCertificateDialogViewModel, BaseProperty<string>>(x => x.Password)] = this._password.Caption;
            cast.CertificateFile.FieldNames[ReflectionHelpers.GetPropertyName<ImageTextProperty, string>(x => x.Text)] = this._cert.Caption;
            cast.KeyFile.FieldNames[ReflectionHelpers.GetPropertyName<ImageTextProperty, string>(x => x.Text)] = this._key.Caption;
            cast.Password.FieldNames[ReflectionHelpers.GetPropertyName<BaseProperty, object>(x => x.Value)] = this._password.Caption;
            base.ControlBindings.AddCommandBinding(this._okButton, cast.OkCommand, BindingOptions.Default, null);
            base.ControlBindings.AddCommandBinding(this._cancelButton, cast.CancelCommand, BindingOptions.Default, null);
            // Both error helpers read from the view model itself, not from a single control
            // binding.
            base.ControlBindings.Register(new Garvanex.Controls.Helpers.DxPropertyErrorManager(this) { 
                DataSource = base.ViewModel
            });
            base.ControlBindings.Register(new Garvanex.Controls.Helpers.ValidationErrorUiInformer(this) { 
                DataSource = base.ViewModel
            });
        }

        private void ImportCertificateView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Runs on unbinding so a later bind starts from an empty binding set.
            base.ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.RightCommandPanel = new GarvanexFlowLayoutPanel();
            this._cancelButton = new GarvanexSimpleButton();
            this._okButton = new GarvanexSimpleButton();
            this._container = new GarvanexScrollableControl();
            this._table = new GarvanexTableLayoutPanel();
            this._cert = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._key = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._password = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            this._cert.IconTextEditProperties.BeginInit();
            this._key.IconTextEditProperties.BeginInit();
            this._password.TextEditProperties.BeginInit();
            base.SuspendLayout();
            this._header.AutoSize = true;
            this._header.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.AutoSize = true;
            this._header.ControlPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Dock = DockStyle.Fill;
            this._header.ControlPanel.Location = new Point(0, 0);
            this._header.ControlPanel.Margin = new Padding(0);
            this._header.ControlPanel.MinimumSize = new Size(10, 0);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new Size(10, 30);
            this._header.ControlPanel.TabIndex = 0x11;
            this._header.Dock = DockStyle.Top;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.All;
            this._header.IsFormHeader = true;
            this._header.Location = new Point(0, 0);
            this._header.Margin = new Padding(0);
            this._header.Name = "_header";
            this._header.Size = new Size(0x1db, 0x38);
            this._header.TabIndex = 0;
            this._header.Text = "Import digital certificate";
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._footer.Dock = DockStyle.Bottom;
            this._footer.Location = new Point(0, 0x141);
            this._footer.Name = "_footer";
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this.RightCommandPanel);
            this._footer.Panel.Dock = DockStyle.Fill;
            this._footer.Panel.Location = new Point(0, 1);
            this._footer.Panel.Margin = new Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new Size(0x1db, 60);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new Size(0x1db, 0x3d);
            this._footer.TabIndex = 1;
            this.RightCommandPanel.AutoSize = true;
            this.RightCommandPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.RightCommandPanel.Controls.Add(this._cancelButton);
            this.RightCommandPanel.Controls.Add(this._okButton);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.AppEnvironmentBottomBarPanel;
            this.RightCommandPanel.Dock = DockStyle.Top;
            this.RightCommandPanel.FlowDirection = FlowDirection.RightToLeft;
            this.RightCommandPanel.Location = new Point(0, 0);
            this.RightCommandPanel.Margin = new Padding(0);
            this.RightCommandPanel.Name = "RightCommandPanel";
            this.RightCommandPanel.Padding = new Padding(15, 10, 15, 10);
            this.RightCommandPanel.Size = new Size(0x1db, 60);
            this.RightCommandPanel.TabIndex = 0;
            this.RightCommandPanel.WrapContents = false;
            this._cancelButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this._cancelButton.AutoSize = true;
            this._cancelButton.GarvanexControlProperties.ControlStyle = ControlStyleKind.AppEnvironmentSpecialButton;
            this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ApplicationDescriptionEditBuiltInBottomBarButton;
            this._cancelButton.Location = new Point(340, 15);
            this._cancelButton.Margin = new Padding(5);
            this._cancelButton.MinimumSize = new Size(100, 30);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Padding = new Padding(10, 0, 10, 0);
            this._cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._cancelButton.Size = new Size(100, 30);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._okButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this._okButton.AutoSize = true;
            this._okButton.GarvanexControlProperties.ControlStyle = ControlStyleKind.AppEnvironmentSpecialButton;
            this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ApplicationDescriptionEditBuiltInBottomBarButton;
            this._okButton.Location = new Point(230, 15);
            this._okButton.Margin = new Padding(5);
            this._okButton.MinimumSize = new Size(100, 30);
            this._okButton.Name = "_okButton";
            this._okButton.Padding = new Padding(10, 0, 10, 0);
            this._okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._okButton.Size = new Size(100, 30);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._container.AutoSize = true;
            this._container.Control = this._table;
            this._container.ControlDockStyle = DockStyle.Fill;
            this._container.Controls.Add(this._table);
            this._container.Dock = DockStyle.Fill;
            this._container.Location = new Point(0, 0x38);
            this._container.Margin = new Padding(0);
            this._container.Name = "_container";
            this._container.Size = new Size(0x1db, 0x109);
            this._container.TabIndex = 2;
            this._container.TabStop = false;
            this._table.AutoSize = true;
            this._table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._table.ColumnCount = 1;
            this._table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this._table.Controls.Add(this._cert, 0, 0);
            this._table.Controls.Add(this._key, 0, 1);
            this._table.Controls.Add(this._password, 0, 2);
            this._table.Dock = DockStyle.Top;
            this._table.Location = new Point(0, 0);
            this._table.Margin = new Padding(0);
            this._table.MinimumSize = new Size(400, 0);
            this._table.Name = "_table";
            this._table.Padding = new Padding(5);
            this._table.RowCount = 3;
            this._table.RowStyles.Add(new RowStyle());
            this._table.RowStyles.Add(new RowStyle());
            this._table.RowStyles.Add(new RowStyle());
            this._table.Size = new Size(0x1db, 0x109);
            this._table.TabIndex = 0;
            this._cert.AutoSize = true;
            this._cert.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._cert.ButtonText = "Load...";
            this._cert.Caption = "Certificate";
            this._table.SetColumnSpan(this._cert, 2);
            this._cert.Description = "Certificate file";
            this._cert.Dock = DockStyle.Top;
            this._cert.EditMaximumSize = new Size(380, 0);
            this._cert.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._cert.IconTextEditProperties.Image = null;
            this._cert.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._cert.IconTextEditProperties.ReadOnly = true;
            this._cert.IsButtonVisible = true;
            this._cert.Location = new Point(10, 10);
            this._cert.Margin = new Padding(5);
            this._cert.Name = "_cert";
            this._cert.OverridePreferredSize = true;
            this._cert.Size = new Size(0x1c7, 0x4b);
            this._cert.TabIndex = 9;
            this._key.AutoSize = true;
            this._key.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._key.ButtonText = "Load...";
            this._key.Caption = "Key";
            this._table.SetColumnSpan(this._key, 2);
            this._key.Description = "Private key file";
            this._key.Dock = DockStyle.Top;
            this._key.EditMaximumSize = new Size(380, 0);
            this._key.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._key.IconTextEditProperties.Image = null;
            this._key.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._key.IconTextEditProperties.ReadOnly = true;
            this._key.IsButtonVisible = true;
            this._key.Location = new Point(10, 0x5f);
            this._key.Margin = new Padding(5);
            this._key.Name = "_key";
            this._key.OverridePreferredSize = true;
            this._key.Size = new Size(0x1c7, 0x4b);
            this._key.TabIndex = 8;
            this._password.AutoSize = true;
            this._password.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._password.Caption = "Password";
            this._password.Description = "Password for private key file";
            this._password.Dock = DockStyle.Top;
            this._password.EditMaximumSize = new Size(380, 0);
            this._password.Location = new Point(10, 180);
            this._password.Margin = new Padding(5);
            this._password.Name = "_password";
            this._password.OverridePreferredSize = true;
            this._password.Size = new Size(0x1c7, 0x4b);
            this._password.TabIndex = 1;
            this._password.TextEditProperties.AutoHeight = false;
            this._password.TextEditProperties.NullValuePrompt = "Password";
            this._password.TextEditProperties.NullValuePromptShowForEmptyValue = true;
            this._password.TextEditProperties.UseSystemPasswordChar = true;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.Controls.Add(this._container);
            base.Controls.Add(this._footer);
            base.Controls.Add(this._header);
            base.Name = "ImportCertificateView";
            base.Size = new Size(0x1db, 0x17e);
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._cert.IconTextEditProperties.EndInit();
            this._key.IconTextEditProperties.EndInit();
            this._password.TextEditProperties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
