/*
 * Builds the failure page of the archive backup wizard and binds it to ArchiveBackupViewModel. The
 * constructor runs InitializeComponent, which creates every control that BindViewModel later
 * binds, so that order must hold. Each navigation button and the restart button takes both its
 * enabled and visible state from one view-model command. Two labels show the failure: the error
 * code in hex and the error message.
 */
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Data;
using DevExpress.XtraEditors;

namespace Garvanex.ArchiveBackupWizard
{
    public class FailedPageView : PageView
    {

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, not from a
            // finalizer, and the base class always runs afterwards.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        public FailedPageView()
        {
            InitializeComponent();
        }


        #region controls
        protected GarvanexViewFooterControl _footer;
        protected GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexSimpleButton _next;
        protected GarvanexSimpleButton _cancel;
        protected GarvanexSimpleButton _previous;
        protected GarvanexSimpleButton _finish;
        #endregion

        /// <summary>
        /// The base bindings run first, then this page's own. A button hides or greys out whenever
        /// its command reports that state.
        /// </summary>
        protected override void BindViewModel()
        {
            base.BindViewModel();
            ControlBindings.AddCommandBinding(_previous, ArchiveBackupViewModel, x => x.PreviousCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Enabled, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Visible);
            ControlBindings.AddCommandBinding(_next, ArchiveBackupViewModel, x => x.NextCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Enabled, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Visible);
            ControlBindings.AddCommandBinding(_cancel, ArchiveBackupViewModel, x => x.CancelCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Enabled, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Visible);
            ControlBindings.AddCommandBinding(_finish, ArchiveBackupViewModel, x => x.ExitCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Enabled, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Visible);
            ControlBindings.AddCommandBinding(_restart, ArchiveBackupViewModel, x => x.RestartCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Enabled, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.Visible);

            // ErrorCode is passed through the shared hex formatter, and the result is placed into
            // the localized "backup failed" format string.
            ControlBindings.AddBinding(_result, x => x.Text, ArchiveBackupViewModel, x => x.ErrorCode, x => string.Format(Properties.Resources.BackupFailedViewl_Backup_failed_format, x.FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.HexFormatter, null)));
            ControlBindings.AddBinding(_description, x => x.Text, ArchiveBackupViewModel, x => x.ErrorMessage, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }
        #region controls
        /// <summary>
        /// The restart button is placed in the content table below the description, not in the
        /// footer with the other buttons.
        /// </summary>
        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _result;
        private GarvanexSimpleButton _restart;
        private GarvanexLabel _description;
        #endregion
        /// <summary>
        /// Every container suspends layout before the localized resources are applied. The footer
        /// row holds previous, next, cancel and finish in columns one to four.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailedPageView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._result = new Garvanex.Controls.Controls.GarvanexLabel();
            this._restart = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._description = new Garvanex.Controls.Controls.GarvanexLabel();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.ControlPanel.AutoSize = ((bool)(resources.GetObject("_header.ControlPanel.AutoSize")));
            this._header.ControlPanel.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("_header.ControlPanel.AutoSizeMode")));
            this._header.ControlPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_header.ControlPanel.Dock")));
            this._header.ControlPanel.Location = ((System.Drawing.Point)(resources.GetObject("_header.ControlPanel.Location")));
            this._header.ControlPanel.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("_header.ControlPanel.Margin")));
            this._header.ControlPanel.MinimumSize = ((System.Drawing.Size)(resources.GetObject("_header.ControlPanel.MinimumSize")));
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = ((System.Drawing.Size)(resources.GetObject("_header.ControlPanel.Size")));
            this._header.ControlPanel.TabIndex = ((int)(resources.GetObject("_header.ControlPanel.TabIndex")));
            resources.ApplyResources(this._header, "_header");
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            resources.ApplyResources(this._panel, "_panel");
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
            this._footer.Panel.Controls.Add(this._bottomTableLayout);
            this._footer.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(this._bottomTableLayout, "_bottomTableLayout");
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.Controls.Add(this._next, 2, 0);
            this._bottomTableLayout.Controls.Add(this._cancel, 3, 0);
            this._bottomTableLayout.Controls.Add(this._previous, 1, 0);
            this._bottomTableLayout.Controls.Add(this._finish, 4, 0);
            this._bottomTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // _next
            // 
            resources.ApplyResources(this._next, "_next");
            this._next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.UiControl;
            this._next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_Commands_Command;
            this._next.Name = "_next";
            this._next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.UiControl;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_Commands_Command;
            this._cancel.Name = "_cancel";
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _previous
            // 
            resources.ApplyResources(this._previous, "_previous");
            this._previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.UiControl;
            this._previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_Commands_Command;
            this._previous.Name = "_previous";
            this._previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _finish
            // 
            resources.ApplyResources(this._finish, "_finish");
            this._finish.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.UiControl;
            this._finish.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_Commands_Command;
            this._finish.Name = "_finish";
            this._finish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._result, 1, 2);
            this._table.Controls.Add(this._restart, 1, 4);
            this._table.Controls.Add(this._description, 1, 3);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Subtitle;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_Commands;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _result
            // 
            resources.ApplyResources(this._result, "_result");
            this._table.SetColumnSpan(this._result, 2);
            this._result.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.WarningUnderlineStyle;
            this._result.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_WarningContainer;
            this._result.Name = "_result";
            // 
            // _restart
            // 
            resources.ApplyResources(this._restart, "_restart");
            this._restart.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Emphasized;
            this._restart.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_Commands_Command;
            this._restart.Name = "_restart";
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.WarningUnderlineStyle;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.View2_WarningContainer;
            this._description.Name = "_description";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._footer);
            this.Name = "FailedPageView";
            this.Controls.SetChildIndex(this._footer, 0);
            this.Controls.SetChildIndex(this._header, 0);
            this.Controls.SetChildIndex(this._panel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
