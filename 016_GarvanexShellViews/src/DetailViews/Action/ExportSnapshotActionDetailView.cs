/*
 * Edits an export-snapshot action in a detail view whose editors are bound to
 * ExportSnapshotActionDetailViewModel, with two radio checkboxes choosing between local and FTP
 * export. The constructor wires the radio group and the field menus once. BindViewModel fills the
 * action-type list and creates every binding, and UnbindViewModel removes them, so the two calls
 * must alternate. When the radio value changes, the fields of the unchosen destination are hidden.
 * InitializeComponent builds the control tree, giving each editor its own table row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using CentralServer;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Shell.Views.DetailViews.Action
{
	public class ExportSnapshotActionDetailView : GarvanexXtraView
	{
		/// <summary>
		/// Links the two checkboxes so that checking one sets Value to its export type; the type is
		/// nullable, so the group can hold no choice.
		/// </summary>
		private readonly CheckEditGroup<ExportSnapshotType?> _radioEditGroup;
		private IContainer components;
		private GarvanexScrollableControl Scrollable;
		private GarvanexPanel Panel;
		private GarvanexTableLayoutPanel Table;
		private GarvanexTextBox _title;
		protected GarvanexImageComboBox _actionType;
		private GarvanexIconEditBox _target;
		private GarvanexTextBox _localPath;
		private GarvanexCheckBox _exportLocal;
		private GarvanexCheckBox _exportFtp;
		private GarvanexTextBox _username;
		private GarvanexCheckedPasswordBox2 _password;
		private GarvanexTextBox _port;
		private GarvanexTextBox _host;
		private GarvanexTextBox _ftpPath;
		private GarvanexLookupEditBox _streamType;
		
		public ExportSnapshotActionDetailView()
		{
			InitializeComponent();
			// Needs InitializeComponent to have run first, because it reads the CheckEdit of each
			// checkbox.
			_radioEditGroup = new CheckEditGroup<ExportSnapshotType?>
				{
					{_exportLocal.CheckEdit, ExportSnapshotType.Local},
					{_exportFtp.CheckEdit, ExportSnapshotType.Ftp},
				};
			// Only this handler toggles the visibility of the destination fields; the view model
			// reaches the group through the binding in BindViewModel.
			_radioEditGroup.PropertyChanged += _radioEditGroup_PropertyChanged;
			FieldMenu.Create(_localPath.TextEdit);
			FieldMenu.Create(_ftpPath.TextEdit);
			// Both path editors are registered with the panel's popup manager, the same pair given
			// field menus above.
			var popupManager = FieldPopupManager.Create(Panel); 
			popupManager.Register(_localPath.TextEdit);
			popupManager.Register(_ftpPath.TextEdit);
			Ui.DefaultUi(_actionType.ImageComboBoxEdit.Properties);
		}
		
		private ExportSnapshotActionDetailViewModel MyViewModel
		{
			get {return (ExportSnapshotActionDetailViewModel) ViewModel; }
		}
		
		private void _radioEditGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Ignores every other property of the group.
			if (e.PropertyName != "Value") return;
			// Suspends the table's layout during the changes so it is laid out once for the whole
			// batch instead of once per field.
			using (Table.NoLayout(true))
			{
				 // Value is a nullable, so when nothing is selected Equals returns false and all
				 // six fields are hidden. The stream type editor is never toggled here.
				 _localPath.Visible = _radioEditGroup.Value.Equals(ExportSnapshotType.Local);
				 _ftpPath.Visible = _radioEditGroup.Value.Equals(ExportSnapshotType.Ftp);
				 _host.Visible = _radioEditGroup.Value.Equals(ExportSnapshotType.Ftp);
				 _port.Visible = _radioEditGroup.Value.Equals(ExportSnapshotType.Ftp);
				 _username.Visible = _radioEditGroup.Value.Equals(ExportSnapshotType.Ftp);
				 _password.Visible = _radioEditGroup.Value.Equals(ExportSnapshotType.Ftp);
			}
			
		}

		protected override void UnbindViewModel()
		{
			ControlBindings.Clear();
			// BindViewModel adds the items again on each bind, so without this clear a rebind
			// would list every action type twice.
			_actionType.ImageComboBoxEdit.Properties.Items.Clear();
		}

		protected override void BindViewModel()
		{
			// A new action is offered a separate list of types from an existing one. The parent
			// view model must be an ActionViewModel, or the cast throws.
			var actionTypes = MyViewModel.IsNew?
				((ActionViewModel)MyViewModel.ParentViewModel).KnownNewActionTypes:
				((ActionViewModel)MyViewModel.ParentViewModel).KnownActionTypes;
			foreach (var actionType in actionTypes)
			{
				// The value -1 means the item has no image.
				_actionType.ImageComboBoxEdit.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Garvanex.Data.Localization.Utils.GetDisplayName(actionType),
																														 actionType, -1));
			}
			ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.EditValue, MyViewModel, x => x.ActionType);
			// The type can be chosen only while the action is new.
			ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.Enabled, MyViewModel, x => x.IsNew);
			_actionType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;
			
			ControlBindings.AddBinding(_title.TextEdit, x => x.Text, MyViewModel, x => x.Title);
			ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, MyViewModel, x => x.TargetTitle);
			ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, MyViewModel, x => x.TargetImage);
			ControlBindings.AddCommandBinding(_target.GarvanexIconTextEditButton.SimpleButton, MyViewModel.ChangeTargetCommand, BindingOptions.OpenAndClose);
			// Updates run in both directions when a property changes, so a type stored in the view
			// model selects its radio button and fires the handler above.
			ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value, MyViewModel, x => x.ExportSnapshotType, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);

			LookupHelpers.BindLookupEditSource(_streamType.LookUpEdit.Properties, MyViewModel.StreamTypes);
			
			ControlBindings.AddBinding(_localPath.TextEdit, x => x.EditValue, MyViewModel, x => x.LocalPath);
			ControlBindings.AddBinding(_ftpPath.TextEdit, x => x.EditValue, MyViewModel, x => x.FtpPath);
			ControlBindings.AddBinding(_host.TextEdit, x => x.EditValue, MyViewModel, x => x.Host);
			ControlBindings.AddBinding(_port.TextEdit, x => x.EditValue, MyViewModel, x => x.Port);
			ControlBindings.AddBinding(_username.TextEdit, x => x.EditValue, MyViewModel, x => x.Username);
			ControlBindings.AddBinding(_streamType.LookUpEdit, x => x.EditValue, MyViewModel, x => x.StreamType);
			ControlBindings
				.AddBinding(_password.CheckEdit, x => x.EditValue, MyViewModel, x => x.IsSetPassword);
			ControlBindings
				.AddBinding(_password.TextEdit, x => x.EditValue, MyViewModel, x => x.Password);

			ControlBindings
				.AddActionBinding(_password.CheckEdit,
					MyViewModel, x => x.IsNew,
					(chchecEdit, viewModel) =>
					{
						// The password checkbox is read-only for a new action.
						chchecEdit.Properties.ReadOnly = viewModel.IsNew;
					});

			ControlBindings
				.AddActionBinding(_password,
					MyViewModel, x => x.IsSetPassword,
					(box, model) =>
					{
						// Three cases: a password is being set, a new action with no password yet,
						// or an existing password left unchanged.
						box.DescriptionLabel.Text =
							model.IsSetPassword
								? Resources.MailServerDetailView_DescriptionLabel_IsSetPassword
								: (MyViewModel.IsNew
									? Resources.MailServerDetailView_DescriptionLabel_IsNewPassword
									: Resources.MailServerDetailView_DescriptionLabel_PasswordNotChanged);
					});
			_password.Caption =  MyViewModel.IsNew
				? Resources.MailServerDetailView_Passwordbox_Caption_Set
				: Resources.MailServerDetailView_Passwordbox_Caption_New;


			// Maps the names of three view-model properties to the captions shown on their fields.
			MyViewModel.FieldNames = new Dictionary<string, string>
			{{ReflectionHelpers.GetPropertyName((ExportSnapshotActionDetailViewModel x) => x.Host), _host.Caption},
				{ReflectionHelpers.GetPropertyName((ExportSnapshotActionDetailViewModel x) => x.Port), _port.Caption},
				{ReflectionHelpers.GetPropertyName((ExportSnapshotActionDetailViewModel x) => x.LocalPath), _localPath.Caption}
			};
			
			// Registered last, after every binding, with the view model as the source of field
			// errors.
			ControlBindings.Register(new DxPropertyErrorManager(this){DataSource = MyViewModel});
		}

		protected override void Dispose(bool disposing)
		{
			// Only a managed dispose frees the component container.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ExportSnapshotActionDetailView));
			Scrollable = new GarvanexScrollableControl();
			Panel = new GarvanexPanel();
			Table = new GarvanexTableLayoutPanel();
			_ftpPath = new GarvanexTextBox();
			_username = new GarvanexTextBox();
			_password = new GarvanexCheckedPasswordBox2();
			_port = new GarvanexTextBox();
			_host = new GarvanexTextBox();
			_exportFtp = new GarvanexCheckBox();
			_exportLocal = new GarvanexCheckBox();
			_streamType = new GarvanexLookupEditBox();
			_target = new GarvanexIconEditBox();
			_localPath = new GarvanexTextBox();
			_title = new GarvanexTextBox();
			_actionType = new GarvanexImageComboBox();
			Scrollable.SuspendLayout();
			((ISupportInitialize)Panel).BeginInit();
			Panel.SuspendLayout();
			Table.SuspendLayout();
			((ISupportInitialize)_ftpPath.TextEditProperties).BeginInit();
			((ISupportInitialize)_username.TextEditProperties).BeginInit();
			((ISupportInitialize)_password.CheckEditProperties).BeginInit();
			((ISupportInitialize)_password.TextEdit1Properties).BeginInit();
			((ISupportInitialize)_password.TextEdit2Properties).BeginInit();
			((ISupportInitialize)_port.TextEditProperties).BeginInit();
			((ISupportInitialize)_host.TextEditProperties).BeginInit();
			((ISupportInitialize)_exportFtp.CheckEditProperties).BeginInit();
			((ISupportInitialize)_exportLocal.CheckEditProperties).BeginInit();
			((ISupportInitialize)_target.IconTextEditProperties).BeginInit();
			((ISupportInitialize)_localPath.TextEditProperties).BeginInit();
			((ISupportInitialize)_title.TextEditProperties).BeginInit();
			SuspendLayout();
			// 
			// Scrollable
			// 
			Scrollable.Controls.Add(Panel);
			resources.ApplyResources(Scrollable, "Scrollable");
			Scrollable.Name = "Scrollable";
			Scrollable.TabStop = false;
			// 
			// Panel
			// 
			resources.ApplyResources(Panel, "Panel");
			Panel.BorderStyle = BorderStyles.NoBorder;
			Panel.ContentImageOffset = new System.Drawing.Point(0, 0);
			Panel.Controls.Add(Table);
			Panel.Name = "Panel";
			// 
			// Table
			// 
			resources.ApplyResources(Table, "Table");
			Table.Controls.Add(_ftpPath, 0, 7);
			Table.Controls.Add(_username, 0, 10);
			Table.Controls.Add(_password, 0, 11);
			Table.Controls.Add(_port, 0, 9);
			Table.Controls.Add(_host, 0, 8);
			Table.Controls.Add(_exportFtp, 0, 6);
			Table.Controls.Add(_exportLocal, 0, 4);
			Table.Controls.Add(_streamType, 0, 3);
			Table.Controls.Add(_target, 0, 2);
			Table.Controls.Add(_localPath, 0, 5);
			Table.Controls.Add(_title, 0, 1);
			Table.Controls.Add(_actionType, 0, 0);
			Table.Name = "Table";
			// 
			// _ftpPath
			// 
			resources.ApplyResources(_ftpPath, "_ftpPath");
			_ftpPath.EditMaximumSize = new System.Drawing.Size(380, 0);
			_ftpPath.Name = "_ftpPath";
			// 
			// _username
			// 
			resources.ApplyResources(_username, "_username");
			_username.EditMaximumSize = new System.Drawing.Size(380, 0);
			_username.Name = "_username";
			// 
			// _password
			// 
			resources.ApplyResources(_password, "_password");
			_password.CheckEditProperties.Caption = resources.GetString("_password.CheckEditProperties.Caption");
			_password.EditMaximumSize = new System.Drawing.Size(380, 0);
			_password.IsDescriptionVisible = true;
			_password.IsPanelAutoDisabled = false;
			_password.IsReenterPasswordEnabled = false;
			_password.Name = "_password";
			// 
			// _port
			// 
			resources.ApplyResources(_port, "_port");
			_port.EditMaximumSize = new System.Drawing.Size(380, 0);
			_port.Name = "_port";
			// 
			// _host
			// 
			resources.ApplyResources(_host, "_host");
			_host.EditMaximumSize = new System.Drawing.Size(380, 0);
			_host.Name = "_host";
			// 
			// _exportFtp
			// 
			resources.ApplyResources(_exportFtp, "_exportFtp");
			_exportFtp.Checked = false;
			_exportFtp.CheckEditProperties.Caption = resources.GetString("_exportFtp.CheckEditProperties.Caption");
			_exportFtp.CheckEditProperties.CheckStyle = CheckStyles.Radio;
			_exportFtp.CheckStyle = CheckStyles.Radio;
			_exportFtp.IsDescriptionVisible = true;
			_exportFtp.Name = "_exportFtp";
			// 
			// _exportLocal
			// 
			resources.ApplyResources(_exportLocal, "_exportLocal");
			_exportLocal.Checked = false;
			_exportLocal.CheckEditProperties.Caption = resources.GetString("_exportLocal.CheckEditProperties.Caption");
			_exportLocal.CheckEditProperties.CheckStyle = CheckStyles.Radio;
			_exportLocal.CheckStyle = CheckStyles.Radio;
			_exportLocal.IsDescriptionVisible = true;
			_exportLocal.Name = "_exportLocal";
			// 
			// _streamType
			// 
			resources.ApplyResources(_streamType, "_streamType");
			_streamType.EditMaximumSize = new System.Drawing.Size(380, 0);
			_streamType.Name = "_streamType";
			// 
			// _target
			// 
			resources.ApplyResources(_target, "_target");
			_target.EditMaximumSize = new System.Drawing.Size(380, 0);
			_target.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
			_target.IconTextEditProperties.Image = null;
			_target.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
			_target.IconTextEditProperties.ReadOnly = true;
			_target.IsButtonVisible = true;
			_target.Name = "_target";
			// 
			// _localPath
			// 
			resources.ApplyResources(_localPath, "_localPath");
			_localPath.EditMaximumSize = new System.Drawing.Size(380, 0);
			_localPath.Name = "_localPath";
			// 
			// _title
			// 
			resources.ApplyResources(_title, "_title");
			_title.EditMaximumSize = new System.Drawing.Size(380, 0);
			_title.Name = "_title";
			// 
			// _actionType
			// 
			resources.ApplyResources(_actionType, "_actionType");
			_actionType.EditMaximumSize = new System.Drawing.Size(380, 0);
			_actionType.Name = "_actionType";
			// 
			// ExportSnapshotActionDetailView
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(Scrollable);
			Name = "ExportSnapshotActionDetailView";
			Scrollable.ResumeLayout(false);
			Scrollable.PerformLayout();
			((ISupportInitialize)Panel).EndInit();
			Panel.ResumeLayout(false);
			Panel.PerformLayout();
			Table.ResumeLayout(false);
			Table.PerformLayout();
			((ISupportInitialize)_ftpPath.TextEditProperties).EndInit();
			((ISupportInitialize)_username.TextEditProperties).EndInit();
			((ISupportInitialize)_password.CheckEditProperties).EndInit();
			((ISupportInitialize)_password.TextEdit1Properties).EndInit();
			((ISupportInitialize)_password.TextEdit2Properties).EndInit();
			((ISupportInitialize)_port.TextEditProperties).EndInit();
			((ISupportInitialize)_host.TextEditProperties).EndInit();
			((ISupportInitialize)_exportFtp.CheckEditProperties).EndInit();
			((ISupportInitialize)_exportLocal.CheckEditProperties).EndInit();
			((ISupportInitialize)_target.IconTextEditProperties).EndInit();
			((ISupportInitialize)_localPath.TextEditProperties).EndInit();
			((ISupportInitialize)_title.TextEditProperties).EndInit();
			ResumeLayout(false);
		}
	}
}
