namespace Garvanex.ArchiveBackupWizard {
    partial class DownloadProgressPageView {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadProgressPageView));
            this._listBorder = new Garvanex.Controls.UserControls.GarvanexBorder();
            this._trackList = new Garvanex.ArchiveBackupWizard.TracksListView();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._marque = new Garvanex.Controls.Controls.GarvanexMarqueeProgressbar();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._progress = new Garvanex.Controls.Controls.GarvanexProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._listBorder.Panel.SuspendLayout();
            this._listBorder.SuspendLayout();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._marque.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._progress.Properties)).BeginInit();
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
            this._listBorder.Borders = ((Garvanex.Controls.UserControls.Borders)((((Garvanex.Controls.UserControls.Borders.Left | Garvanex.Controls.UserControls.Borders.Top) | Garvanex.Controls.UserControls.Borders.Right) | Garvanex.Controls.UserControls.Borders.Bottom)));
            this._table.SetColumnSpan(this._listBorder, 2);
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
            this._trackList.ShowProgress = true;
            this._trackList.ShowSelection = false;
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
            this._footer.Panel.Controls.Add(this.garvanexTableLayoutPanel1);
            this._footer.Panel.Name = "Panel";
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            this.garvanexTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.garvanexTableLayoutPanel1.Controls.Add(this._next, 2, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._cancel, 3, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._previous, 1, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._finish, 4, 0);
            this.garvanexTableLayoutPanel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GlobalTableLayoutPanel;
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            // 
            // _next
            // 
            resources.ApplyResources(this._next, "_next");
            this._next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            this._next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActivateApplyButtonInTransparentPanel;
            this._next.Name = "_next";
            this._next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActivateApplyButtonInTransparentPanel;
            this._cancel.Name = "_cancel";
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _previous
            // 
            resources.ApplyResources(this._previous, "_previous");
            this._previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            this._previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActivateApplyButtonInTransparentPanel;
            this._previous.Name = "_previous";
            this._previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _finish
            // 
            resources.ApplyResources(this._finish, "_finish");
            this._finish.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            this._finish.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActivateApplyButtonInTransparentPanel;
            this._finish.Name = "_finish";
            this._finish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._listBorder, 1, 5);
            this._table.Controls.Add(this._marque, 1, 4);
            this._table.Controls.Add(this._caption, 1, 2);
            this._table.Controls.Add(this._progress, 1, 3);
            this._table.Name = "_table";
            // 
            // _marque
            // 
            this._table.SetColumnSpan(this._marque, 2);
            this._marque.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Progressbar;
            this._marque.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActivateEditors;
            resources.ApplyResources(this._marque, "_marque");
            this._marque.Name = "_marque";
            this._marque.Properties.ProgressPadding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._marque.Properties.ShowTitle = true;
            this._marque.Properties.Stopped = true;
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Progressbar;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActivateLabels;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _progress
            // 
            this._table.SetColumnSpan(this._progress, 2);
            this._progress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Progressbar;
            this._progress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActivateEditors;
            resources.ApplyResources(this._progress, "_progress");
            this._progress.Name = "_progress";
            this._progress.Properties.FlowAnimationEnabled = true;
            this._progress.Properties.PercentView = false;
            this._progress.Properties.ProgressPadding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._progress.Properties.ShowTitle = true;
            this._progress.ShowProgressInTaskBar = true;
            this._progress.UseDisplayText = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._footer);
            this.Name = "DownloadProgressPageView";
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
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._marque.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._progress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.UserControls.GarvanexBorder _listBorder;
        private TracksListView _trackList;
        protected Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _next;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _previous;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _finish;
        private Garvanex.Controls.Controls.GarvanexMarqueeProgressbar _marque;
        private Garvanex.Controls.Controls.GarvanexProgressBar _progress;
    }
}
