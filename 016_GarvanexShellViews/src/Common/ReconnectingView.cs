/*
 * A dialog view shown while the connection is re-established. It lays out a wizard-style header, a
 * table with an info label, a marquee progress bar and a help label, and a footer with one cancel
 * button. The texts and layout come from the form's resources. The constructor names
 * ReconnectingViewModel as its view model type, and binding wires the cancel button to that
 * model's CancelCommand.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using System.Windows.Forms;

namespace Garvanex.Views
{
    public class ReconnectingView : GarvanexXtraView, IDialogView
    {
        #region Design

        private System.ComponentModel.IContainer components;

        private GarvanexSimpleButton _cancel;
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        private Controls.Layouts.GarvanexFlowLayoutPanel garvanexFlowLayoutPanel1;
        private Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexMarqueeProgressbar _marqueProgress;
        private GarvanexLabel _info;
        private GarvanexLabel _help;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReconnectingView));
            this._footer = new GarvanexViewFooterControl();
            this.garvanexFlowLayoutPanel1 = new Controls.Layouts.GarvanexFlowLayoutPanel();
            this._cancel = new Controls.Controls.GarvanexSimpleButton();
            this._header = new GarvanexViewHeaderControl();
            this._table = new Controls.Layouts.GarvanexTableLayoutPanel();
            this._marqueProgress = new GarvanexMarqueeProgressbar();
            this._info = new GarvanexLabel();
            this._help = new GarvanexLabel();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.garvanexFlowLayoutPanel1.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._marqueProgress.Properties)).BeginInit();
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
            this._footer.Panel.Controls.Add(this.garvanexFlowLayoutPanel1);
            this._footer.Panel.Name = "Panel";
            // 
            // garvanexFlowLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexFlowLayoutPanel1, "garvanexFlowLayoutPanel1");
            this.garvanexFlowLayoutPanel1.Controls.Add(this._cancel);
            this.garvanexFlowLayoutPanel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Footer;
            this.garvanexFlowLayoutPanel1.Name = "garvanexFlowLayoutPanel1";
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FooterButton;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.FooterButton;
            this._cancel.Name = "_cancel";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Wizard;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._marqueProgress, 1, 2);
            this._table.Controls.Add(this._info, 1, 1);
            this._table.Controls.Add(this._help, 1, 3);
            this._table.Name = "_table";
            // 
            // _marqueProgress
            // 
            this._marqueProgress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Progressbar;
            this._marqueProgress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Simple;
            resources.ApplyResources(this._marqueProgress, "_marqueProgress");
            this._marqueProgress.Name = "_marqueProgress";
            this._marqueProgress.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_marqueProgress.Properties.Appearance.Font")));
            this._marqueProgress.Properties.ShowTitle = true;
            // 
            // _info
            // 
            resources.ApplyResources(this._info, "_info");
            this._info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Label;
            this._info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Simple;
            this._info.Name = "_info";
            // 
            // _help
            // 
            resources.ApplyResources(this._help, "_help");
            this._help.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Label;
            this._help.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Item;
            this._help.Name = "_help";
            // 
            // ReconnectingView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._table);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "ReconnectingView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this.garvanexFlowLayoutPanel1.ResumeLayout(false);
            this.garvanexFlowLayoutPanel1.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._marqueProgress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposes the designer's component container before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Design

        public ReconnectingView()
        {
            InitializeComponent();
            ViewModelType = typeof(ReconnectingViewModel);
        }

        private ReconnectingViewModel ReconnectingViewModel
        {
            get { return (ReconnectingViewModel)ViewModel; }
        }

        public IDialogViewModel DialogViewModel
        {
            // Casts the view model to DialogViewModel, which throws InvalidCastException if the
            // bound model is of another type.
            get { return (DialogViewModel)ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            // The dialog exposes no accept button; only the cancel button is offered.
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancel; }
        }

        protected override void BindViewModel()
        {
            // Clicking the cancel button executes CancelCommand.
            ControlBindings.AddCommandBinding(_cancel, ReconnectingViewModel.CancelCommand, BindingOptions.ExecuteCommand);
        }

        protected override void UnbindViewModel()
        {
            // Removes every binding that BindViewModel added.
            ControlBindings.Clear();
        }
    }
}
