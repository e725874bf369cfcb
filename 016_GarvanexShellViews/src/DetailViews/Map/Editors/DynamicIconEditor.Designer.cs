using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.DetailViews.Map.Editors {
    partial class DynamicIconEditor {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicIconEditor));
            this._garvanexSimpleButton = new GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._label = new Garvanex.Controls.Controls.GarvanexLabel();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // _garvanexSimpleButton
            // 
            resources.ApplyResources(this._garvanexSimpleButton, "_garvanexSimpleButton");
            this._garvanexSimpleButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButtonPlain_Default;
            this._garvanexSimpleButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SimpleButtonDefault_Default;
            this._garvanexSimpleButton.Name = "_garvanexSimpleButton";
            this._garvanexSimpleButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._garvanexSimpleButton, 1, 0);
            this._table.Controls.Add(this._label, 0, 0);
            this._table.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TableLayoutPlain_Default;
            this._table.Name = "_table";
            // 
            // _label
            // 
            this._label.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this._label.AllowHtmlString = true;
            this._label.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this._label.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this._label.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this._label, "_label");
            this._label.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelPlain_Default;
            this._label.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelDefault_Title;
            this._label.Name = "_label";
            // 
            // DynamicIconEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._table);
            this.Name = "DynamicIconEditor";
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
