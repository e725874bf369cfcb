/*
 * Lays out the mappings screen: a header on top, the editor docked left, a one-pixel splitter and
 * the table filling the rest. When a MappingsViewModel is bound, its EditorViewModel and
 * TableViewModel are passed to the two child views. On unbinding, the bindings are cleared and
 * both children are detached.
 */
namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    using System;
    using System.Windows.Forms;

    using Garvanex.Controls.Controls;
    using Garvanex.Controls.UserControls;
    using Garvanex.Infrastructure.Bindings;

    public class MappingsView : GarvanexXtraView
    {
        #region Constructors and Destructors

        public MappingsView()
        {
            this.InitializeComponent();

            // Declares the view model type, so the binding handler's cast to MappingsViewModel
            // matches what is bound.
            this.ViewModelType = typeof(MappingsViewModel);
            this.ViewModelBinding += this.MappingsView_ViewModelBinding;
            this.ViewModelUnbinding += this.MappingsView_ViewModelUnbinding;
        }

        private void MappingsView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = (MappingsViewModel)this.ViewModel;
            this._editor.ViewModel = viewModel.EditorViewModel;
            this._table.ViewModel = viewModel.TableViewModel;
        }

        private void MappingsView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Clears this view's bindings and nulls both children, so they let go of the view
            // models too.
            this.ControlBindings.Clear();
            this._editor.ViewModel = null;
            this._table.ViewModel = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the designer container when disposing, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._header = new GarvanexTableHeaderControl();
            this._splitter = new GarvanexSplitterControl();
            this._editor = new MappingEditorView();
            this._table = new MappingsTableView();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // 
            // Panel
            // 
            this._header.ControlPanel.AutoSize = true;
            this._header.ControlPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Dock = DockStyle.Fill;
            this._header.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this._header.ControlPanel.Margin = new Padding(0);
            this._header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(10, 30);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = DockStyle.Top;
            this._header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.SubHeader;
            this._header.IsButtonPanelVisible = false;
            this._header.IsFormHeader = false;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(851, 51);
            this._header.TabIndex = 0;
            this._header.Text = "Mappings";
            // 
            // _splitter
            // 
            this._splitter.ImeMode = ImeMode.NoControl;
            this._splitter.Location = new System.Drawing.Point(342, 51);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(1, 316);
            this._splitter.TabIndex = 2;
            this._splitter.TabStop = false;
            // 
            // _editor
            // 
            this._editor.Dock = DockStyle.Left;
            this._editor.Location = new System.Drawing.Point(0, 51);
            this._editor.Name = "_editor";
            this._editor.Size = new System.Drawing.Size(342, 316);
            this._editor.TabIndex = 3;
            // 
            // _table
            // 
            this._table.Dock = DockStyle.Fill;
            this._table.Location = new System.Drawing.Point(343, 51);
            this._table.Name = "_table";
            this._table.Size = new System.Drawing.Size(508, 316);
            this._table.TabIndex = 4;
            // 
            // MappingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._table);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._editor);
            this.Controls.Add(this._header);
            this.Name = "MappingsView";
            this.Size = new System.Drawing.Size(851, 367);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        private GarvanexTableHeaderControl _header;

        private GarvanexSplitterControl _splitter;

        private MappingEditorView _editor;

        private MappingsTableView _table;
    }
}
