/*
 * Combines the caption and description labels inherited from DetailedLabel with a grid lookup
 * editor docked at the top. InitializeComponent gives the editor a grid view that hides the group
 * panel and focuses whole rows. On Load, Ui.DefaultUi is applied to the editor with StartsWith
 * popup filtering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Helpers;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    public class GarvanexGridLookupEditBox : DetailedLabel
	{
        public GarvanexGridLookupEditBox()
        {
            InitializeComponent();
            Load += GarvanexGridLookupEditBox_Load;
        }

        private void GarvanexGridLookupEditBox_Load(object sender, EventArgs e)
        {
            Ui.DefaultUi(_garvanexGridLookupEdit, PopupFilterMode.StartsWith);
        }

	    /// <summary>
	    /// Exposes the inner editor itself, so any change made through it acts on the embedded
	    /// control.
	    /// </summary>
	    public DevExpress.XtraEditors.GridLookUpEdit GridLookUpEdit
	    {
            get { return _garvanexGridLookupEdit; }
	    }

	    /// <summary>
	    /// Forwards straight to the inner editor's MaximumSize. The setter never changes the box's
	    /// own size.
	    /// </summary>
	    [DefaultValue("0,0")]
        [Category("Appearance")]
        [Infrastructure.Annotations.UsedImplicitly]
	    public Size EditMaximumSize
	    {
            get { return _garvanexGridLookupEdit.MaximumSize; }
            set { _garvanexGridLookupEdit.MaximumSize = value; }
	    }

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
            this._garvanexGridLookupEdit = new Garvanex.Controls.Controls.GarvanexGridLookupEdit();
            this.garvanexGridLookupEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this._garvanexGridLookupEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexGridLookupEdit1View)).BeginInit();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
            this._descriptionLabel.Size = new System.Drawing.Size(390, 17);
            // 
            // _captionLabel
            // 
            this._captionLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._captionLabel.Size = new System.Drawing.Size(88, 30);
            // 
            // _garvanexGridLookupEdit
            // 
            this._garvanexGridLookupEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._garvanexGridLookupEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._garvanexGridLookupEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._garvanexGridLookupEdit.Location = new System.Drawing.Point(0, 30);
            this._garvanexGridLookupEdit.Margin = new System.Windows.Forms.Padding(0);
            this._garvanexGridLookupEdit.MinimumSize = new System.Drawing.Size(0, 30);
            this._garvanexGridLookupEdit.Name = "_garvanexGridLookupEdit";
            this._garvanexGridLookupEdit.Properties.AutoHeight = false;
            this._garvanexGridLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._garvanexGridLookupEdit.Properties.View = this.garvanexGridLookupEdit1View;
            this._garvanexGridLookupEdit.Size = new System.Drawing.Size(390, 30);
            this._garvanexGridLookupEdit.TabIndex = 12;
            // 
            // garvanexGridLookupEdit1View
            // 
            this.garvanexGridLookupEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.garvanexGridLookupEdit1View.Name = "garvanexGridLookupEdit1View";
            this.garvanexGridLookupEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.garvanexGridLookupEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // GarvanexGridLookupEditBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._garvanexGridLookupEdit);
            this.Name = "GarvanexGridLookupEditBox";
            this.Size = new System.Drawing.Size(390, 113);
            this.Controls.SetChildIndex(this._captionLabel, 0);
            this.Controls.SetChildIndex(this._garvanexGridLookupEdit, 0);
            this.Controls.SetChildIndex(this._descriptionLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._garvanexGridLookupEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexGridLookupEdit1View)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Controls.GarvanexGridLookupEdit _garvanexGridLookupEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView garvanexGridLookupEdit1View;

        #endregion
	}
}
