namespace Garvanex.Shell.Views.Wizards.MultipleDevices.Pages.AddDevices
{
    partial class AddDevicesView
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddDevicesView));
            this._addWrapper = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._addButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._amountDetailedTextbox = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._amount = new Garvanex.Controls.Controls.GarvanexSpinEdit();
            this._grid = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridControl();
            this._gridView = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridView();
            this._commandTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._deviceDetailedTextbox = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._line1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._addWrapper.Panel.SuspendLayout();
            this._addWrapper.SuspendLayout();
            this._amountDetailedTextbox.Panel.SuspendLayout();
            this._amountDetailedTextbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._amount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            this._commandTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _addWrapper
            // 
            resources.ApplyResources(this._addWrapper, "_addWrapper");
            this._addWrapper.IsDescriptionVisible = false;
            this._addWrapper.Name = "_addWrapper";
            // 
            // _addWrapper.Panel
            // 
            resources.ApplyResources(this._addWrapper.Panel, "_addWrapper.Panel");
            this._addWrapper.Panel.Controls.Add(this._addButton);
            this._addWrapper.Panel.Name = "Panel";
            // 
            // _addButton
            // 
            resources.ApplyResources(this._addButton, "_addButton");
            this._addButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._addButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Lighten4;
            this._addButton.Image = global::Garvanex.Shell.Properties.Images.icon_16_add;
            this._addButton.Name = "_addButton";
            this._addButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _amountDetailedTextbox
            // 
            resources.ApplyResources(this._amountDetailedTextbox, "_amountDetailedTextbox");
            this._amountDetailedTextbox.IsDescriptionVisible = false;
            this._amountDetailedTextbox.Name = "_amountDetailedTextbox";
            // 
            // _amountDetailedTextbox.Panel
            // 
            resources.ApplyResources(this._amountDetailedTextbox.Panel, "_amountDetailedTextbox.Panel");
            this._amountDetailedTextbox.Panel.Controls.Add(this._amount);
            this._amountDetailedTextbox.Panel.Name = "Panel";
            // 
            // _amount
            // 
            this._amount.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.List;
            this._amount.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Lighten5;
            resources.ApplyResources(this._amount, "_amount");
            this._amount.Name = "_amount";
            this._amount.Properties.AutoHeight = ((bool)(resources.GetObject("_amount.Properties.AutoHeight")));
            this._amount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_amount.Properties.Buttons"))))});
            this._amount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this._amount.Properties.IsFloatValue = false;
            this._amount.Properties.Mask.EditMask = resources.GetString("_amount.Properties.Mask.EditMask");
            this._amount.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("_amount.Properties.Mask.MaskType")));
            this._amount.Properties.MaxLength = 4;
            this._amount.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this._amount.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _grid
            // 
            this._grid.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._grid, "_grid");
            this._grid.MainView = this._gridView;
            this._grid.Name = "_grid";
            this._grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
            // 
            // _gridView
            // 
            this._gridView.AllowGroupSelectionWhenNoChildrenSelected = false;
            this._gridView.GridControl = this._grid;
            this._gridView.HotTrackBackColor = System.Drawing.Color.Empty;
            this._gridView.IsGroupHotTrackEnabled = true;
            this._gridView.IsHotTrackEnabled = true;
            this._gridView.MinRowHeight = 0;
            this._gridView.Name = "_gridView";
            // 
            // _commandTableLayout
            // 
            resources.ApplyResources(this._commandTableLayout, "_commandTableLayout");
            this._commandTableLayout.Controls.Add(this._addWrapper, 2, 0);
            this._commandTableLayout.Controls.Add(this._deviceDetailedTextbox, 0, 0);
            this._commandTableLayout.Controls.Add(this._amountDetailedTextbox, 1, 0);
            this._commandTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Light5;
            this._commandTableLayout.Name = "_commandTableLayout";
            // 
            // _deviceDetailedTextbox
            // 
            resources.ApplyResources(this._deviceDetailedTextbox, "_deviceDetailedTextbox");
            this._deviceDetailedTextbox.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._deviceDetailedTextbox.IsDescriptionVisible = false;
            this._deviceDetailedTextbox.Name = "_deviceDetailedTextbox";
            // 
            // _line1
            // 
            resources.ApplyResources(this._line1, "_line1");
            this._line1.LineWidth = 1;
            this._line1.Name = "_line1";
            this._line1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // AddDevicesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._line1);
            this.Controls.Add(this._grid);
            this.Controls.Add(this._commandTableLayout);
            this.Name = "AddDevicesView";
            this._addWrapper.Panel.ResumeLayout(false);
            this._addWrapper.Panel.PerformLayout();
            this._addWrapper.ResumeLayout(false);
            this._addWrapper.PerformLayout();
            this._amountDetailedTextbox.Panel.ResumeLayout(false);
            this._amountDetailedTextbox.ResumeLayout(false);
            this._amountDetailedTextbox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._amount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this._commandTableLayout.ResumeLayout(false);
            this._commandTableLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.Grids.CustomGrid.GarvanexGridControl _grid;
        private Garvanex.Controls.Grids.CustomGrid.GarvanexGridView _gridView;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _commandTableLayout;
        private Garvanex.Controls.UserControls.GarvanexTextBox _deviceDetailedTextbox;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _addButton;
        private Garvanex.Controls.UserControls.GarvanexWrapper _addWrapper;
        private Garvanex.Controls.UserControls.GarvanexLine _line1;
        private Garvanex.Controls.UserControls.GarvanexWrapper _amountDetailedTextbox;
        private Garvanex.Controls.Controls.GarvanexSpinEdit _amount;
    }
}
