using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Helpers;
namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    partial class ArchiveStatsEntryDetailView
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveStatsEntryDetailView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._buttons = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._grid = new ArchiveStatsEntryGridView();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._buttons.SuspendLayout();
            this.SuspendLayout();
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
            this._footer.Panel.Controls.Add(this._buttons);
            this._footer.Panel.Name = "Panel";
            // 
            // _buttons
            // 
            resources.ApplyResources(this._buttons, "_buttons");
            this._buttons.Controls.Add(this._ok);
            this._buttons.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PanelBackColor;
            this._buttons.Name = "_buttons";
            // 
            // _ok
            // 
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.NormalText;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.UiStyleSimpleButtonPanelControl;
            resources.ApplyResources(this._ok, "_ok");
            this._ok.Name = "_ok";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.ControlPanel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Form;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _grid
            // 
            this._grid.AutoHideActions = false;
            this._grid.BannerDelegate = null;
            resources.ApplyResources(this._grid, "_grid");
            this._grid.Name = "_grid";
            // 
            // ArchiveStatsEntryDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._grid);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "ArchiveStatsEntryDetailView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._buttons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GarvanexViewFooterControl _footer;

        private GarvanexFlowLayoutPanel _buttons;

        private GarvanexSimpleButton _ok;

        private GarvanexViewHeaderControl _header;

        private ArchiveStatsEntryGridView _grid;
    }
}
