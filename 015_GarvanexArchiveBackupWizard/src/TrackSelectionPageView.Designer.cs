namespace Garvanex.ArchiveBackupWizard
{
	partial class TrackSelectionPageView
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackSelectionPageView));
			this._listBorder = new Garvanex.Controls.UserControls.GarvanexBorder();
			this._trackList = new Garvanex.ArchiveBackupWizard.TracksListView();
			this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
			this.garvanexTableLayoutPanel2 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._totalSize = new Garvanex.Controls.Controls.GarvanexLabel();
			this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
			this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._locationLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this._location = new Garvanex.Controls.Controls.GarvanexTextEdit();
			this._browse = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._includePortablePlayer = new Garvanex.Controls.Controls.GarvanexCheckEdit();
			this._encrypt = new Garvanex.Controls.Controls.GarvanexCheckEdit();
			((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
			this._panel.SuspendLayout();
			this._listBorder.Panel.SuspendLayout();
			this._listBorder.SuspendLayout();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this.garvanexTableLayoutPanel2.SuspendLayout();
			this._table.SuspendLayout();
			this.garvanexTableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._location.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._includePortablePlayer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._encrypt.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// _header
			// 
			resources.ApplyResources(this._header, "_header");
			// 
			// _panel
			// 
			this._panel.Controls.Add(this._table);
			resources.ApplyResources(this._panel, "_panel");
			// 
			// _listBorder
			// 
			this._listBorder.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_listBorder.Appearance.BackColor")));
			this._listBorder.Appearance.Options.UseBackColor = true;
			this._listBorder.Borders = Garvanex.Controls.UserControls.Borders.All;
			this._table.SetColumnSpan(this._listBorder, 5);
			resources.ApplyResources(this._listBorder, "_listBorder");
			this._listBorder.Name = "_listBorder";
			// 
			// _listBorder.Panel
			// 
			this._listBorder.Panel.BackColor = System.Drawing.Color.Transparent;
			this._listBorder.Panel.Controls.Add(this._trackList);
			resources.ApplyResources(this._listBorder.Panel, "_listBorder.Panel");
			this._listBorder.Panel.Name = "Panel";
			// 
			// _trackList
			// 
			resources.ApplyResources(this._trackList, "_trackList");
			this._trackList.Name = "_trackList";
			this._trackList.ShowHResult = true;
			this._trackList.ShowProgress = false;
			this._trackList.ShowSelection = true;
			this._trackList.ShowServer = true;
			this._trackList.ShowSize = true;
			this._trackList.ShowStatus = false;
			// 
			// _footer
			// 
			resources.ApplyResources(this._footer, "_footer");
			this._footer.Name = "_footer";
			// 
			// _footer.Panel
			// 
			resources.ApplyResources(this._footer.Panel, "_footer.Panel");
			this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
			this._footer.Panel.Controls.Add(this.garvanexTableLayoutPanel2);
			this._footer.Panel.Name = "Panel";
			// 
			// garvanexTableLayoutPanel2
			// 
			resources.ApplyResources(this.garvanexTableLayoutPanel2, "garvanexTableLayoutPanel2");
			this.garvanexTableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
			this.garvanexTableLayoutPanel2.Controls.Add(this._next, 2, 0);
			this.garvanexTableLayoutPanel2.Controls.Add(this._cancel, 3, 0);
			this.garvanexTableLayoutPanel2.Controls.Add(this._previous, 1, 0);
			this.garvanexTableLayoutPanel2.Controls.Add(this._finish, 4, 0);
			this.garvanexTableLayoutPanel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Footer;
			this.garvanexTableLayoutPanel2.Name = "garvanexTableLayoutPanel2";
			// 
			// _next
			// 
			resources.ApplyResources(this._next, "_next");
			this._next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._next.Name = "_next";
			this._next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _cancel
			// 
			resources.ApplyResources(this._cancel, "_cancel");
			this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._cancel.Name = "_cancel";
			this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _previous
			// 
			resources.ApplyResources(this._previous, "_previous");
			this._previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._previous.Name = "_previous";
			this._previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _finish
			// 
			resources.ApplyResources(this._finish, "_finish");
			this._finish.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._finish.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._finish.Name = "_finish";
			this._finish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _table
			// 
			resources.ApplyResources(this._table, "_table");
			this._table.BackColor = System.Drawing.Color.Transparent;
			this._table.Controls.Add(this._totalSize, 1, 3);
			this._table.Controls.Add(this._caption, 1, 1);
			this._table.Controls.Add(this._listBorder, 1, 2);
			this._table.Controls.Add(this.garvanexTableLayoutPanel1, 1, 6);
			this._table.Controls.Add(this._includePortablePlayer, 1, 5);
			this._table.Controls.Add(this._encrypt, 1, 4);
			this._table.Name = "_table";
			// 
			// _totalSize
			// 
			this._table.SetColumnSpan(this._totalSize, 5);
			this._totalSize.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
			this._totalSize.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Text;
			resources.ApplyResources(this._totalSize, "_totalSize");
			this._totalSize.Name = "_totalSize";
			// 
			// _caption
			// 
			this._table.SetColumnSpan(this._caption, 5);
			this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
			this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Caption;
			this._caption.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._caption, "_caption");
			this._caption.Name = "_caption";
			// 
			// garvanexTableLayoutPanel1
			// 
			resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
			this._table.SetColumnSpan(this.garvanexTableLayoutPanel1, 5);
			this.garvanexTableLayoutPanel1.Controls.Add(this._locationLabel, 0, 0);
			this.garvanexTableLayoutPanel1.Controls.Add(this._location, 1, 0);
			this.garvanexTableLayoutPanel1.Controls.Add(this._browse, 2, 0);
			this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
			// 
			// _locationLabel
			// 
			this._locationLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
			this._locationLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Text;
			resources.ApplyResources(this._locationLabel, "_locationLabel");
			this._locationLabel.Name = "_locationLabel";
			// 
			// _location
			// 
			this._location.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
			this._location.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
			resources.ApplyResources(this._location, "_location");
			this._location.Name = "_location";
			this._location.Properties.ReadOnly = true;
			// 
			// _browse
			// 
			resources.ApplyResources(this._browse, "_browse");
			this._browse.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._browse.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._browse.Name = "_browse";
			this._browse.Click += new System.EventHandler(this._browse_Click);
			// 
			// _includePortablePlayer
			// 
			this._table.SetColumnSpan(this._includePortablePlayer, 5);
			this._includePortablePlayer.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
			this._includePortablePlayer.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Text;
			resources.ApplyResources(this._includePortablePlayer, "_includePortablePlayer");
			this._includePortablePlayer.Name = "_includePortablePlayer";
			this._includePortablePlayer.Properties.AutoWidth = true;
			this._includePortablePlayer.Properties.Caption = resources.GetString("_includePortablePlayer.Properties.Caption");
			// 
			// _encrypt
			// 
			this._encrypt.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
			this._encrypt.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Text;
			resources.ApplyResources(this._encrypt, "_encrypt");
			this._encrypt.Name = "_encrypt";
			this._encrypt.Properties.AutoWidth = true;
			this._encrypt.Properties.Caption = resources.GetString("garvanexCheckEdit1.Properties.Caption");
			// 
			// TrackSelectionPageView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._footer);
			this.Name = "TrackSelectionPageView";
			this.Controls.SetChildIndex(this._footer, 0);
			this.Controls.SetChildIndex(this._header, 0);
			this.Controls.SetChildIndex(this._panel, 0);
			((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this._listBorder.Panel.ResumeLayout(false);
			this._listBorder.ResumeLayout(false);
			this._listBorder.PerformLayout();
			this._footer.Panel.ResumeLayout(false);
			this._footer.Panel.PerformLayout();
			this._footer.ResumeLayout(false);
			this._footer.PerformLayout();
			this.garvanexTableLayoutPanel2.ResumeLayout(false);
			this.garvanexTableLayoutPanel2.PerformLayout();
			this._table.ResumeLayout(false);
			this._table.PerformLayout();
			this.garvanexTableLayoutPanel1.ResumeLayout(false);
			this.garvanexTableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._location.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._includePortablePlayer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._encrypt.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
		private Garvanex.Controls.Controls.GarvanexLabel _caption;
		private Garvanex.Controls.UserControls.GarvanexBorder _listBorder;
		private TracksListView _trackList;
		private Garvanex.Controls.Controls.GarvanexCheckEdit _includePortablePlayer;
		private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
		private Garvanex.Controls.Controls.GarvanexLabel _locationLabel;
		private Garvanex.Controls.Controls.GarvanexTextEdit _location;
		private Garvanex.Controls.Controls.GarvanexSimpleButton _browse;
		protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
		protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel2;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _next;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _previous;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _finish;
		private Garvanex.Controls.Controls.GarvanexLabel _totalSize;
		private Garvanex.Controls.Controls.GarvanexCheckEdit _encrypt;
	}
}
