/*
 * Shows a message-box view model as a WinForms view with a header, info text, image, mode-coloured
 * stripe, up to three command buttons, a "never show again" check box and an optional collapsible
 * details area. All model bindings are added when the base raises ViewModelBinding and are dropped
 * together on ViewModelUnbinding. A button index from 0 to 2 picks _button1, _button2 or _button3,
 * both as the command parameter and for the default and cancel buttons. The
 * IDefaultDialogResultProvider members pass straight through to the bound view model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Controls.Helpers;

namespace Garvanex.Views
{
	/// <summary>
	/// <see cref="IView"/> представляющее <see cref="GarvanexMessageBoxViewModel"/>
	/// </summary>
	public class GarvanexMessageBoxView3 : Controls.Controls.GarvanexXtraView, IDialogView, IDefaultDialogResultProvider
	{
		private System.ComponentModel.IContainer components;
		private Controls.UserControls.GarvanexSimpleInfoImageButton _simpleInfo;
		protected Controls.Controls.GarvanexSimpleButton _more;
		/// <summary>
		/// Together with whether a details control is present, decides if the More button is shown.
		/// </summary>
		private Boolean _showExpand = true;

		/// <summary>
		/// Создает экземпляр <see cref="GarvanexMessageBoxView3"/>
		/// </summary>
		public GarvanexMessageBoxView3()
		{
			InitializeComponent();
			ViewModelType = typeof(GarvanexMessageBoxViewModel);
			ViewModelBinding += new EventHandler(GarvanexMessageBoxView3_ViewModelBinding);
			ViewModelUnbinding += new EventHandler(GarvanexMessageBoxView3_ViewModelUnbinding);
			// Adding or removing the details control re-runs UpdateMore, so the More button
			// appears only while there is something to expand.
			this._placeHolder.ControlAdded += new ControlEventHandler(_placeHolder_ControlAdded);
			this._placeHolder.ControlRemoved += new ControlEventHandler(_placeHolder_ControlRemoved);
			this._more.Click += new EventHandler(Expand_Click);
			// Brings the More button's text and visibility in line with the state the designer
			// code left.
			UpdateMore();
		}



		/// <summary>
		/// Контрол для отображения детальной информации.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control DetailsControl
		{
			// Forwards to the placeholder. The attribute keeps the designer from saving it, so it
			// is only set from code.
			get { return _placeHolder.Control; }
			set { _placeHolder.Control = value; }
		}

		/// <summary>
		/// Состояние видимости кнопки Expand
		/// </summary>
		[DefaultValue(true)]
		public Boolean ShowExpand
		{
			get { return _showExpand; }
			set
			{
				_showExpand = value;
				UpdateMore();
			}
		}

		/// <summary>
		/// Each click flips the details area between shown and hidden. UpdateMore then switches the
		/// caption between the two resource strings.
		/// </summary>
		void Expand_Click(object sender, EventArgs e)
		{
			_placeHolder.Visible = !_placeHolder.Visible;
			UpdateMore();
		}

		void _placeHolder_ControlRemoved(object sender, ControlEventArgs e)
		{
			UpdateMore();
		}

		void _placeHolder_ControlAdded(object sender, ControlEventArgs e)
		{
			UpdateMore();
		}

		void UpdateMore()
		{
			// The text follows the placeholder's current visibility. The button shows only when
			// ShowExpand is true and a details control exists; for example, ShowExpand true with
			// no control keeps it hidden.
			_more.Text = _placeHolder.Visible ? Garvanex.Properties.Resources.GarvanexMessageBoxView2_Visible_Text : Garvanex.Properties.Resources.GarvanexMessageBoxView2_NonVisible_Text;
			_more.Visible = _showExpand && _placeHolder.Control != null;
		}

		void GarvanexMessageBoxView3_ViewModelUnbinding(object sender, EventArgs e)
		{
			// Removes every binding added in the binding handler, so binding to another model does
			// not stack duplicate bindings.
			ControlBindings.Clear();
		}

		void GarvanexMessageBoxView3_ViewModelBinding(object sender, EventArgs e)
		{
			ControlBindings.AddBinding(_panel, x => x.ContentImage, GarvanexMessageBoxViewModel, x => x.Image, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddBinding(_header, x => x.Text, GarvanexMessageBoxViewModel, x => x.Header, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddBinding(_info, x => x.Text, GarvanexMessageBoxViewModel, x => x.Info, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddCommandBinding(_simpleInfo, GarvanexMessageBoxViewModel.InfoCommand, BindingOptions.InvokeOnce, null);

			ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.Mode, (view, model) =>
			{
				// Any mode other than Warning falls to the default branch, which gives the plain
				// stripe and the Heading2 header style.
				switch (model.Mode)
				{
					default:
						_stripe.StripeKind = Garvanex.Controls.UserControls.StripeKind.Default;
						_header.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Heading2;
						break;
					case GarvanexMessageBoxViewModel.MessageBoxMode.Warning:
						_stripe.StripeKind = Garvanex.Controls.UserControls.StripeKind.Warning;
						_header.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Heading2Warning;
						break;
				}
			});

			// All three buttons share one command. The parameter 0, 1 or 2 is the button's index,
			// the same numbering that GetButton uses.
			ControlBindings.AddParameterizedCommandBinding(_button1, GarvanexMessageBoxViewModel.Command, BindingOptions.InvokeOnce, 0);
			ControlBindings.AddParameterizedCommandBinding(_button2, GarvanexMessageBoxViewModel.Command, BindingOptions.InvokeOnce, 1);
			ControlBindings.AddParameterizedCommandBinding(_button3, GarvanexMessageBoxViewModel.Command, BindingOptions.InvokeOnce, 2);

			ControlBindings.AddBinding(_button1, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command1Text, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddBinding(_button2, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command2Text, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddBinding(_button3, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command3Text, DataSourceUpdateMode.OnPropertyChanged);

			// Whenever DefaultButtonIndex changes, that button becomes the active control; a
			// negative index clears the active control.
			ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.DefaultButtonIndex, (view, model) =>
			{
				var btn = GetButton(GarvanexMessageBoxViewModel.DefaultButtonIndex);
				ActiveControl = btn;
			});

			ControlBindings.AddBinding(_neverShowAgain, x => x.EditValue, GarvanexMessageBoxViewModel, x => x.IsNeverAskAgainChecked, DataSourceUpdateMode.OnPropertyChanged);
			// The check box is visible only when the model allows bypassing.
			ControlBindings.AddBinding(_neverShowAgain, x => x.Visible, GarvanexMessageBoxViewModel, x => x.IsBypassAllowed, DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// <see cref="GarvanexMessageBoxViewModel"/>
		/// </summary>
		public GarvanexMessageBoxViewModel GarvanexMessageBoxViewModel
		{
			// A plain cast of the base ViewModel, so it is null while no model is set.
			get { return (GarvanexMessageBoxViewModel) ViewModel; }
		}

		IDialogViewModel IDialogView.DialogViewModel
		{
			get { return (IDialogViewModel)ViewModel; }
		}

		/// <summary>
		/// Аккцепт кнопка
		/// </summary>
		public IButtonControl AcceptButton
		{
			// No accept button is offered; acting on a button goes through the bound command
			// instead.
			get { return null; }
		}

		/// <summary>
		/// Decline кнопка
		/// </summary>
		public IButtonControl CancelButton
		{
			get
			{
				// Before binding there is no model to read CancelButtonIndex from, so no cancel
				// button is reported.
				if (IsBound)
				{
					return GetButton(GarvanexMessageBoxViewModel.CancelButtonIndex);
				}
				return null;
			}
		}

		private DevExpress.XtraEditors.SimpleButton GetButton(int index)
		{
			// A negative index means "no button". Indices 0, 1 and 2 map in order, for example 1
			// gives _button2, so callers must keep the index within 0..2.
			if (index >= 0)
			{
				return new[] { _button1, _button2, _button3 }[index];
			}
			return null;
		}

		string IDefaultDialogResultProvider.Id
		{
			get { return GarvanexMessageBoxViewModel.Id; }
		}

		bool IDefaultDialogResultProvider.IsBypass
		{
			get { return GarvanexMessageBoxViewModel.IsBypass; }
		}

		DialogResult IDefaultDialogResultProvider.DialogResult
		{
			get { return GarvanexMessageBoxViewModel.DialogResult; }
		}

		/// <summary>
		/// The view model decides whether the given result can be applied and reports that back.
		/// </summary>
		bool IDefaultDialogResultProvider.Apply(DialogResult dialogResult)
		{
			return GarvanexMessageBoxViewModel.Apply(dialogResult);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Frees only the designer's component container when disposing; the controls
			// themselves are released by base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
			this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._simpleInfo = new global::Garvanex.Controls.UserControls.GarvanexSimpleInfoImageButton();
			this._more = new global::Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._placeHolder = new Garvanex.Views.PlaceHolderView();
			this._info = new global::Garvanex.Controls.Controls.GarvanexLabel();
			this._header = new global::Garvanex.Controls.Controls.GarvanexLabel();
			this._footer = new global::Garvanex.Controls.UserControls.GarvanexViewFooterControl();
			this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._button1 = new global::Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._button2 = new global::Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._button3 = new global::Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._leftBottomPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._neverShowAgain = new global::Garvanex.Controls.Controls.GarvanexCheckEdit();
			this._stripe = new global::Garvanex.Controls.UserControls.GarvanexStripe();
			((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
			this._panel.SuspendLayout();
			this._table.SuspendLayout();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this._bottomTableLayout.SuspendLayout();
			this.RightCommandPanel.SuspendLayout();
			this._leftBottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._neverShowAgain.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// _panel
			// 
			this._panel.AutoSize = true;
			this._panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._panel.ContentImage = Images.bg_150_alert;
			this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this._panel.ContentImageOffset = new System.Drawing.Point(-25, 15);
			this._panel.Controls.Add(this._table);
			this._panel.Controls.Add(this._footer);
			this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panel.Location = new System.Drawing.Point(0, 5);
			this._panel.Margin = new System.Windows.Forms.Padding(0);
			this._panel.Name = "_panel";
			this._panel.Size = new System.Drawing.Size(708, 528);
			this._panel.TabIndex = 1;
			// 
			// _table
			// 
			this._table.AutoSize = true;
			this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._table.BackColor = System.Drawing.Color.Transparent;
			this._table.ColumnCount = 3;
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this._table.Controls.Add(this._simpleInfo, 2, 1);
			this._table.Controls.Add(this._more, 1, 4);
			this._table.Controls.Add(this._placeHolder, 1, 3);
			this._table.Controls.Add(this._info, 1, 2);
			this._table.Controls.Add(this._header, 1, 1);
			this._table.Dock = System.Windows.Forms.DockStyle.Fill;
			this._table.Location = new System.Drawing.Point(0, 0);
			this._table.Name = "_table";
			this._table.RowCount = 6;
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this._table.Size = new System.Drawing.Size(708, 467);
			this._table.TabIndex = 0;
			// 
			// _simpleInfo
			// 
			this._simpleInfo.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
			this._simpleInfo.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
			this._simpleInfo.DialogResult = System.Windows.Forms.DialogResult.None;
			this._simpleInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this._simpleInfo.Location = new System.Drawing.Point(608, 55);
			this._simpleInfo.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
			this._simpleInfo.MinimumSize = new System.Drawing.Size(0, 30);
			this._simpleInfo.Name = "_simpleInfo";
			this._simpleInfo.Size = new System.Drawing.Size(21, 30);
			this._simpleInfo.TabIndex = 6;
			this._simpleInfo.Visible = false;
			// 
			// _more
			// 
			this._more.AutoSize = true;
			this._more.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._more.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._more.Location = new System.Drawing.Point(105, 382);
			this._more.Margin = new System.Windows.Forms.Padding(5);
			this._more.MinimumSize = new System.Drawing.Size(100, 30);
			this._more.Name = "_more";
			this._more.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._more.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			this._more.Size = new System.Drawing.Size(100, 30);
			this._more.TabIndex = 0;
			this._more.Text = "More...";
			// 
			// _placeHolder
			// 
			this._placeHolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this._placeHolder.Location = new System.Drawing.Point(105, 146);
			this._placeHolder.Margin = new System.Windows.Forms.Padding(5);
			this._placeHolder.Name = "_placeHolder";
			this._placeHolder.Size = new System.Drawing.Size(498, 226);
			this._placeHolder.TabIndex = 7;
			// 
			// _info
			// 
			this._info.AllowHtmlString = true;
			this._info.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this._info.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
			this._info.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.Default;
			this._info.Location = new System.Drawing.Point(105, 105);
			this._info.Margin = new System.Windows.Forms.Padding(5, 15, 5, 15);
			this._info.Name = "_info";
			this._info.OpenHyperlinks = true;
			this._info.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this._info.Size = new System.Drawing.Size(498, 21);
			this._info.TabIndex = 0;
			this._info.Text = "_info";
			// 
			// _header
			// 
			this._header.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this._header.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
			this._header.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
			this._header.Location = new System.Drawing.Point(105, 55);
			this._header.Margin = new System.Windows.Forms.Padding(5);
			this._header.MinimumSize = new System.Drawing.Size(0, 30);
			this._header.Name = "_header";
			this._header.Size = new System.Drawing.Size(498, 30);
			this._header.TabIndex = 0;
			this._header.Text = "_header";
			// 
			// _footer
			// 
			this._footer.AutoSize = true;
			this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._footer.Location = new System.Drawing.Point(0, 467);
			this._footer.Name = "_footer";
			// 
			// _footer.Panel
			// 
			this._footer.Panel.AutoSize = true;
			this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
			this._footer.Panel.Controls.Add(this._bottomTableLayout);
			this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._footer.Panel.Location = new System.Drawing.Point(0, 1);
			this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
			this._footer.Panel.Name = "Panel";
			this._footer.Panel.Size = new System.Drawing.Size(708, 60);
			this._footer.Panel.TabIndex = 1;
			this._footer.Size = new System.Drawing.Size(708, 61);
			this._footer.TabIndex = 16;
			// 
			// _bottomTableLayout
			// 
			this._bottomTableLayout.AutoSize = true;
			this._bottomTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
			this._bottomTableLayout.ColumnCount = 2;
			this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 0);
			this._bottomTableLayout.Controls.Add(this._leftBottomPanel, 0, 0);
			this._bottomTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._bottomTableLayout.Location = new System.Drawing.Point(0, 0);
			this._bottomTableLayout.Name = "_bottomTableLayout";
			this._bottomTableLayout.RowCount = 1;
			this._bottomTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._bottomTableLayout.Size = new System.Drawing.Size(708, 60);
			this._bottomTableLayout.TabIndex = 13;
			// 
			// RightCommandPanel
			// 
			this.RightCommandPanel.AutoSize = true;
			this.RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.RightCommandPanel.Controls.Add(this._button1);
			this.RightCommandPanel.Controls.Add(this._button2);
			this.RightCommandPanel.Controls.Add(this._button3);
			this.RightCommandPanel.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
			this.RightCommandPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.RightCommandPanel.Location = new System.Drawing.Point(348, 0);
			this.RightCommandPanel.Margin = new System.Windows.Forms.Padding(0);
			this.RightCommandPanel.Name = "RightCommandPanel";
			this.RightCommandPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
			this.RightCommandPanel.Size = new System.Drawing.Size(360, 60);
			this.RightCommandPanel.TabIndex = 0;
			this.RightCommandPanel.WrapContents = false;
			// 
			// _button1
			// 
			this._button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._button1.AutoSize = true;
			this._button1.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._button1.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._button1.Location = new System.Drawing.Point(20, 15);
			this._button1.Margin = new System.Windows.Forms.Padding(5);
			this._button1.MinimumSize = new System.Drawing.Size(100, 30);
			this._button1.Name = "_button1";
			this._button1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._button1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			this._button1.Size = new System.Drawing.Size(100, 30);
			this._button1.TabIndex = 0;
			this._button1.Text = "Yes";
			// 
			// _button2
			// 
			this._button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._button2.AutoSize = true;
			this._button2.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._button2.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._button2.Location = new System.Drawing.Point(130, 15);
			this._button2.Margin = new System.Windows.Forms.Padding(5);
			this._button2.MinimumSize = new System.Drawing.Size(100, 30);
			this._button2.Name = "_button2";
			this._button2.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._button2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			this._button2.Size = new System.Drawing.Size(100, 30);
			this._button2.TabIndex = 1;
			this._button2.Text = "No";
			// 
			// _button3
			// 
			this._button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._button3.AutoSize = true;
			this._button3.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._button3.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._button3.Location = new System.Drawing.Point(240, 15);
			this._button3.Margin = new System.Windows.Forms.Padding(5);
			this._button3.MinimumSize = new System.Drawing.Size(100, 30);
			this._button3.Name = "_button3";
			this._button3.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._button3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			this._button3.Size = new System.Drawing.Size(100, 30);
			this._button3.TabIndex = 2;
			this._button3.Text = "Cancel";
			// 
			// _leftBottomPanel
			// 
			this._leftBottomPanel.AutoSize = true;
			this._leftBottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._leftBottomPanel.Controls.Add(this._neverShowAgain);
			this._leftBottomPanel.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
			this._leftBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._leftBottomPanel.Location = new System.Drawing.Point(0, 0);
			this._leftBottomPanel.Margin = new System.Windows.Forms.Padding(0);
			this._leftBottomPanel.Name = "_leftBottomPanel";
			this._leftBottomPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
			this._leftBottomPanel.Size = new System.Drawing.Size(348, 60);
			this._leftBottomPanel.TabIndex = 1;
			this._leftBottomPanel.WrapContents = false;
			// 
			// _neverShowAgain
			// 
			this._neverShowAgain.GarvanexControlProperties.ControlStyle = global::Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._neverShowAgain.GarvanexControlProperties.UiStyleConrtollerStyle = global::Garvanex.Controls.Helpers.StyleControllers.Style.Default;
			this._neverShowAgain.Location = new System.Drawing.Point(20, 15);
			this._neverShowAgain.Margin = new System.Windows.Forms.Padding(5);
			this._neverShowAgain.MinimumSize = new System.Drawing.Size(100, 30);
			this._neverShowAgain.Name = "_neverShowAgain";
			this._neverShowAgain.Properties.AutoWidth = true;
			this._neverShowAgain.Properties.Caption = "Please don\'t show this again";
			this._neverShowAgain.Size = new System.Drawing.Size(195, 23);
			this._neverShowAgain.TabIndex = 0;
			// 
			// _stripe
			// 
			this._stripe.AutoSize = true;
			this._stripe.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._stripe.Dock = System.Windows.Forms.DockStyle.Top;
			this._stripe.LineWidth = 5;
			this._stripe.Location = new System.Drawing.Point(0, 0);
			this._stripe.Margin = new System.Windows.Forms.Padding(0);
			this._stripe.Name = "_stripe";
			this._stripe.Orientation = global::Garvanex.Controls.Editors.Orientation.Horizontal;
			this._stripe.Size = new System.Drawing.Size(708, 5);
			this._stripe.TabIndex = 0;
			// 
			// GarvanexMessageBoxView3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._panel);
			this.Controls.Add(this._stripe);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(571, 0);
			this.Name = "GarvanexMessageBoxView3";
			this.Size = new System.Drawing.Size(708, 533);
			((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this._table.ResumeLayout(false);
			this._table.PerformLayout();
			this._footer.Panel.ResumeLayout(false);
			this._footer.Panel.PerformLayout();
			this._footer.ResumeLayout(false);
			this._footer.PerformLayout();
			this._bottomTableLayout.ResumeLayout(false);
			this._bottomTableLayout.PerformLayout();
			this.RightCommandPanel.ResumeLayout(false);
			this.RightCommandPanel.PerformLayout();
			this._leftBottomPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._neverShowAgain.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Controls.Controls.GarvanexPanel _panel;
		private Controls.UserControls.GarvanexStripe _stripe;
		private Controls.Layouts.GarvanexTableLayoutPanel _table;
		private Controls.Controls.GarvanexLabel _header;
		private Controls.Controls.GarvanexLabel _info;
		private Controls.UserControls.GarvanexViewFooterControl _footer;
		/// <summary>
		/// The bottom layout, command panel and buttons are not private, so derived views can reach
		/// them.
		/// </summary>
		protected internal Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
		protected Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
		protected Controls.Controls.GarvanexSimpleButton _button1;
		protected Controls.Controls.GarvanexSimpleButton _button2;
		protected Controls.Controls.GarvanexSimpleButton _button3;
		private Controls.Layouts.GarvanexFlowLayoutPanel _leftBottomPanel;
		private Controls.Controls.GarvanexCheckEdit _neverShowAgain;
		/// <summary>
		/// Hosts the details control; its visibility is what the More button toggles.
		/// </summary>
		private PlaceHolderView _placeHolder;
	}
}
