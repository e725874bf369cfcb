/*
 * Hosts one inner view control under a header bar and passes dialog, default-result, keyboard and
 * search behaviour on to whichever of those interfaces the inner view implements. Setting View
 * does all the wiring in one pass: it takes over the view model, picks the header mode, shows and
 * binds the refresh button when a refresh command exists, stores the optional interfaces, sizes
 * the client area and docks the view. Each forwarding member returns null, false or
 * DialogResult.None when the matching interface is absent. InitializeView hands the inner view the
 * proposed sizes minus the header height and keeps the resulting total size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Views
{
	public class ViewWrapper : GarvanexXtraView, IDialogView, IInitializeView, IDefaultDialogResultProvider
	{
		#region Fields

		private IContainer components;
		public GarvanexViewHeaderControl Header;
		private GarvanexTableLayoutPanel garvanexTableLayoutPanel3;
		private GarvanexHeaderIconButton _refresh;

		private IDialogView _dialogView;
		private IDefaultDialogResultProvider _defaultDialogResultProvider;
		private IInputEventPerformer _inputEventPerformer;
		private ISearchable _searchable;
		private IRefreshCommandProvider _refreshCommandProvider;
		private IView _view;
		private Size _initialSize;

		#endregion

		public ViewWrapper()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Focus goes straight on to the inner control, so View has to be set before the wrapper
		/// can take focus.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			((Control)_view).Focus();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[UsedImplicitly]
		public IView View
		{
			get
			{
				return _view;
			}
			set
			{
				// The view can be assigned only once; a second assignment throws, even when it
				// passes the same instance.
				if (_view != null)
				{
					throw new Exception("View already has been set.");
				}

				_view = value;

				var control = ((Control)_view);


				// Layout stays suspended while the header mode, child control and size change
				// together, and ResumeLayout(true) applies them in a single pass.
				SuspendLayout();
				ViewModel = _view.ViewModel;

				_searchable = _view as ISearchable;
				if (_searchable != null)
				{
					// A searchable view gets the lookup header, and every search text change is
					// routed to its Search method.
					Header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.CaptionLookup;
					Header.SearchControl.SearchTextChanged += _searchControl_SearchTextChanged;
				}
				else
				{
					Header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Caption;
				}

				_refreshCommandProvider = ViewModel as IRefreshCommandProvider;
				// The refresh button starts hidden and is shown only when the view model provides
				// a non-null RefreshCommand.
				if (_refreshCommandProvider != null && _refreshCommandProvider.RefreshCommand != null)
				{
					_refresh.Visible = true;
					ControlBindings.AddCommandBinding(_refresh, _refreshCommandProvider.RefreshCommand, BindingOptions.UpdateOnInitialize, null);
				}

				_inputEventPerformer = _view as IInputEventPerformer;

				_dialogView = _view as IDialogView;

				_defaultDialogResultProvider = _view as IDefaultDialogResultProvider;

				// The view keeps its own size below the header. For example, a 400x300 view with a
				// preferred header height of 50 gives a 400x350 client area.
				ClientSize = control.Size + new Size(0, Header.GetPreferredSize(new Size(0, 0)).Height);
				Controls.Add(control);
				control.Dock = DockStyle.Fill;
				// Moving the control to the front of the z-order makes it dock last, so it fills
				// only the space the top-docked header leaves rather than sitting underneath it.
				control.BringToFront();
				// Auto-size flows one way only: an auto-sized view turns it on for the wrapper,
				// and otherwise the wrapper keeps its own setting.
				if (control.AutoSize)
				{
					AutoSize = true;
				}

				ResumeLayout(true);
			}
		}

		[Category("Appearance")]
		[UsedImplicitly]
		public string Caption
		{
			get
			{
				return Header.Text;
			}
			set
			{
				Header.Text = value;
			}
		}

		[UsedImplicitly, Category("Appearance")]
		public bool IsFormWrapper
		{
			get
			{
				return Header.IsFormHeader;
			}
			set
			{
				Header.IsFormHeader = value;
			}
		}

		[UsedImplicitly, Category("Appearance")]
		public GarvanexViewHeaderControl.ViewHeaderControlMode ViewHeaderControlMode
		{
			get
			{
				return Header.HeaderMode;
			}
			set
			{
				Header.HeaderMode = value;
			}
		}

		IDialogViewModel IDialogView.DialogViewModel
		{
			get
			{
				if (_dialogView == null)
				{
					return null;
				}
				return _dialogView.DialogViewModel;
			}
		}

		IButtonControl IDialogView.AcceptButton
		{
			get
			{
				// This gives the same result as the null check on _dialogView, because both come
				// from the same view.
				if (!(_view is IDialogView))
				{
					return null;
				}
				return _dialogView.AcceptButton;
			}
		}

		IButtonControl IDialogView.CancelButton
		{
			get
			{
				if (_dialogView == null)
				{
					return null;
				}
				return _dialogView.CancelButton;
			}
		}

		/// <summary>
		/// Keys go to the inner view first when it implements IInputEventPerformer. A key it
		/// accepts is consumed by returning true and never reaches the base processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (_inputEventPerformer != null)
			{
				var e = new KeyEventArgs(keyData);
				if (_inputEventPerformer.CanPerformOnKeyDown(e))
				{
					_inputEventPerformer.PerformOnKeyDown(e);
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void _searchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
		{
			_searchable.Search(e.SearchString);
		}

		#region IInitializeView Members

		/// <summary>
		/// _initialSize is reset first, so a view that does not implement IInitializeView reports
		/// Size.Empty.
		/// </summary>
		void IInitializeView.InitializeView(Size proposedSize, Size maximumSize)
		{
			_initialSize = Size.Empty;
			var view = _view as IInitializeView;
			if (view != null)
			{
				// CreateControl yapmadan proposedSize ve maximumSize hesabı yanlış çıkıyor
				CreateControl();

				// For example, with a proposed size of 600x500 and a 50-pixel header, the view is
				// offered 600x450. If it reports a height of 300, the wrapper becomes 600x350,
				// using the proposed width.
				proposedSize -= new Size(0, Header.Height);
				maximumSize -= new Size(0, Header.Height);
				view.InitializeView(proposedSize, maximumSize);

				if (view.InitialSize != Size.Empty)
				{
					_initialSize = new Size(proposedSize.Width, view.InitialSize.Height + Header.Height);
					Size = _initialSize;
				}
			}
		}

		Size IInitializeView.InitialSize
		{
			get
			{
				return _initialSize;
			}
		}

		#endregion

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GarvanexHeaderIconButton RefreshButton
		{
			get
			{
				return _refresh;
			}
		}

		[UsedImplicitly, Category("Appearance"), DefaultValue(false)]
		public bool ShowRefreshButton
		{
			get
			{
				return _refresh.Visible;
			}
			set
			{
				_refresh.Visible = value;
			}
		}

		#region IDefaultDialogResultProvider Members

		string IDefaultDialogResultProvider.Id
		{
			get
			{
				if (_defaultDialogResultProvider != null)
				{
					return _defaultDialogResultProvider.Id;
				}
				return null;
			}
		}

		bool IDefaultDialogResultProvider.IsBypass
		{
			get
			{
				return _defaultDialogResultProvider != null && _defaultDialogResultProvider.IsBypass;
			}
		}

		DialogResult IDefaultDialogResultProvider.DialogResult
		{
			get
			{
				return _defaultDialogResultProvider != null ? _defaultDialogResultProvider.DialogResult : DialogResult.None;
			}
		}

		bool IDefaultDialogResultProvider.Apply(DialogResult dialogResult)
		{
			return _defaultDialogResultProvider != null && _defaultDialogResultProvider.Apply(dialogResult);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Generated Code

		/// <summary>
		/// The refresh button sits in the middle cell of a 3x3 table whose outer rows and columns
		/// take 50% each, which centres it in the header's control panel.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ViewWrapper));
			Header = new GarvanexViewHeaderControl();
			garvanexTableLayoutPanel3 = new GarvanexTableLayoutPanel();
			_refresh = new GarvanexHeaderIconButton();
			Header.ControlPanel.SuspendLayout();
			garvanexTableLayoutPanel3.SuspendLayout();
			SuspendLayout();
			// 
			// Header
			// 
			Header.AutoSize = true;
			Header.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// 
			// Header.Panel
			// 
			Header.ControlPanel.AutoSize = true;
			Header.ControlPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Header.ControlPanel.Controls.Add(garvanexTableLayoutPanel3);
			Header.ControlPanel.Dock = DockStyle.Fill;
			Header.ControlPanel.Location = new Point(0, 0);
			Header.ControlPanel.Margin = new Padding(0);
			Header.ControlPanel.Name = "Panel";
			Header.ControlPanel.Size = new Size(31, 30);
			Header.ControlPanel.TabIndex = 17;
			Header.Dock = DockStyle.Top;
			Header.IsFormHeader = true;
			Header.Location = new Point(0, 0);
			Header.Margin = new Padding(0);
			Header.Name = "Header";
			Header.Size = new Size(509, 50);
			Header.TabIndex = 1;
			Header.Text = "Caption";
			// 
			// garvanexTableLayoutPanel3
			// 
			garvanexTableLayoutPanel3.AutoSize = true;
			garvanexTableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			garvanexTableLayoutPanel3.ColumnCount = 3;
			garvanexTableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			garvanexTableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			garvanexTableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			garvanexTableLayoutPanel3.Controls.Add(_refresh, 1, 1);
			garvanexTableLayoutPanel3.Dock = DockStyle.Fill;
			garvanexTableLayoutPanel3.Location = new Point(0, 0);
			garvanexTableLayoutPanel3.Margin = new Padding(0);
			garvanexTableLayoutPanel3.Name = "garvanexTableLayoutPanel3";
			garvanexTableLayoutPanel3.RowCount = 3;
			garvanexTableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			garvanexTableLayoutPanel3.RowStyles.Add(new RowStyle());
			garvanexTableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			garvanexTableLayoutPanel3.Size = new Size(31, 30);
			garvanexTableLayoutPanel3.TabIndex = 12;
			// 
			// _refresh
			// 
			_refresh.AllowGlyphSkinning = DefaultBoolean.False;
			_refresh.Appearance.DisabledImage = (Image)resources.GetObject("_refresh.Appearance.DisabledImage");
			_refresh.Appearance.ForeColor = Color.White;
			_refresh.Appearance.HoverImage = (Image)resources.GetObject("_refresh.Appearance.HoverImage");
			_refresh.Appearance.Image = (Image)resources.GetObject("_refresh.Appearance.Image");
			_refresh.Appearance.PressedImage = (Image)resources.GetObject("_refresh.Appearance.PressedImage");
			_refresh.BorderStyle = BorderStyles.NoBorder;
			_refresh.DialogResult = DialogResult.None;
			_refresh.Image = Images.icon_16_refresh;
			_refresh.ImageAlignToText = ImageAlignToText.RightCenter;
			_refresh.Inflate = 2;
			_refresh.IsRounded = true;
			_refresh.Location = new Point(5, 5);
			_refresh.Margin = new Padding(5);
			_refresh.Name = "_refresh";
			_refresh.Size = new Size(21, 20);
			_refresh.TabIndex = 0;
			_refresh.Visible = false;
			// 
			// ViewWrapper
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(Header);
			Name = "ViewWrapper";
			Size = new Size(509, 331);
			Header.ControlPanel.ResumeLayout(false);
			Header.ControlPanel.PerformLayout();
			garvanexTableLayoutPanel3.ResumeLayout(false);
			garvanexTableLayoutPanel3.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
