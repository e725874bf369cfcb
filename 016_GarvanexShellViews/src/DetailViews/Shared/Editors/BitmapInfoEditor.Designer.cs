namespace Garvanex.Shell.Views.DetailViews.Shared.Editors
{
    partial class BitmapInfoEditor
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BitmapInfoEditor));
            this._garvanexSimpleButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._label = new Garvanex.Controls.Controls.GarvanexGlyphSkinnedLabel();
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
            this._table.Controls.Add(this._label, 0, 0);
            this._table.Controls.Add(this._garvanexSimpleButton, 1, 0);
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
            // BitmapInfoEditor
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._table);
            this.Name = "BitmapInfoEditor";
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexSimpleButton _garvanexSimpleButton;
        private Garvanex.Controls.Controls.GarvanexGlyphSkinnedLabel _label;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
    }
}
