namespace Garvanex.Controls.UserControls
{
  partial class GarvanexCheckedPasswordBox2
  {
    /// <summary> 
    /// Требуется переменная конструктора.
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
    /// Метод для поддержки конструктора — не изменяйте 
    /// содержимое данного метода при помощи редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._panel = new System.Windows.Forms.Panel();
      this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
      this._description2 = new Garvanex.Controls.Controls.GarvanexLabel();
      this._textEdit2 = new Garvanex.Controls.Controls.GarvanexTextEdit();
      this._description = new Garvanex.Controls.Controls.GarvanexLabel();
      this._textEdit = new Garvanex.Controls.Controls.GarvanexTextEdit();
      this._checkEdit = new Garvanex.Controls.Controls.GarvanexCheckEdit();
      this._panel.SuspendLayout();
      this._table.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._textEdit2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // _panel
      // 
      this._panel.AutoSize = true;
      this._panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._panel.Controls.Add(this._table);
      this._panel.Dock = System.Windows.Forms.DockStyle.Top;
      this._panel.Location = new System.Drawing.Point(0, 30);
      this._panel.Margin = new System.Windows.Forms.Padding(0);
      this._panel.Name = "_panel";
      this._panel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
      this._panel.Size = new System.Drawing.Size(404, 99);
      this._panel.TabIndex = 12;
      // 
      // _table
      // 
      this._table.AutoSize = true;
      this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._table.ColumnCount = 1;
      this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._table.Controls.Add(this._description2, 0, 3);
      this._table.Controls.Add(this._textEdit2, 0, 2);
      this._table.Controls.Add(this._description, 0, 1);
      this._table.Controls.Add(this._textEdit, 0, 0);
      this._table.Dock = System.Windows.Forms.DockStyle.Fill;
      this._table.Location = new System.Drawing.Point(20, 0);
      this._table.Name = "_table";
      this._table.RowCount = 4;
      this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this._table.Size = new System.Drawing.Size(384, 99);
      this._table.TabIndex = 13;
      // 
      // _description2
      // 
      this._description2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this._description2.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.AutoHeightLabelStyle;
      this._description2.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.DescriptionGray;
      this._description2.Dock = System.Windows.Forms.DockStyle.Fill;
      this._description2.Location = new System.Drawing.Point(0, 82);
      this._description2.Margin = new System.Windows.Forms.Padding(0);
      this._description2.Name = "_description2";
      this._description2.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
      this._description2.Size = new System.Drawing.Size(384, 17);
      this._description2.TabIndex = 19;
      this._description2.Text = "Reenter password";
      // 
      // _textEdit2
      // 
      this._textEdit2.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
      this._textEdit2.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor;
      this._textEdit2.Dock = System.Windows.Forms.DockStyle.Fill;
      this._textEdit2.Location = new System.Drawing.Point(0, 52);
      this._textEdit2.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this._textEdit2.MinimumSize = new System.Drawing.Size(0, 30);
      this._textEdit2.Name = "_textEdit2";
      this._textEdit2.Properties.AutoHeight = false;
      this._textEdit2.Properties.UseSystemPasswordChar = true;
      this._textEdit2.Size = new System.Drawing.Size(384, 30);
      this._textEdit2.TabIndex = 20;
      // 
      // _description
      // 
      this._description.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this._description.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.AutoHeightLabelStyle;
      this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.DescriptionGray;
      this._description.Dock = System.Windows.Forms.DockStyle.Fill;
      this._description.Location = new System.Drawing.Point(0, 30);
      this._description.Margin = new System.Windows.Forms.Padding(0);
      this._description.Name = "_description";
      this._description.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
      this._description.Size = new System.Drawing.Size(384, 17);
      this._description.TabIndex = 17;
      this._description.Text = "Description";
      // 
      // _textEdit
      // 
      this._textEdit.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
      this._textEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor;
      this._textEdit.Dock = System.Windows.Forms.DockStyle.Fill;
      this._textEdit.Location = new System.Drawing.Point(0, 0);
      this._textEdit.Margin = new System.Windows.Forms.Padding(0);
      this._textEdit.MinimumSize = new System.Drawing.Size(0, 30);
      this._textEdit.Name = "_textEdit";
      this._textEdit.Properties.AutoHeight = false;
      this._textEdit.Properties.UseSystemPasswordChar = true;
      this._textEdit.Size = new System.Drawing.Size(384, 30);
      this._textEdit.TabIndex = 18;
      // 
      // _checkEdit
      // 
      this._checkEdit.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
      this._checkEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.EditorCaption;
      this._checkEdit.Dock = System.Windows.Forms.DockStyle.Top;
      this._checkEdit.Location = new System.Drawing.Point(0, 0);
      this._checkEdit.Margin = new System.Windows.Forms.Padding(0);
      this._checkEdit.MinimumSize = new System.Drawing.Size(0, 30);
      this._checkEdit.Name = "_checkEdit";
      this._checkEdit.Properties.AutoHeight = false;
      this._checkEdit.Properties.AutoWidth = true;
      this._checkEdit.Properties.Caption = "Check";
      this._checkEdit.Properties.FullFocusRect = true;
      this._checkEdit.Size = new System.Drawing.Size(59, 30);
      this._checkEdit.TabIndex = 9;
      // 
      // GarvanexCheckedPasswordBox2
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this._panel);
      this.Controls.Add(this._checkEdit);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "GarvanexCheckedPasswordBox2";
      this.Size = new System.Drawing.Size(404, 153);
      this._panel.ResumeLayout(false);
      this._panel.PerformLayout();
      this._table.ResumeLayout(false);
      this._table.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._textEdit2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    protected Controls.GarvanexCheckEdit _checkEdit;
    protected System.Windows.Forms.Panel _panel;
    protected Controls.GarvanexLabel _description2;
    private Controls.GarvanexTextEdit _textEdit2;
    protected Controls.GarvanexLabel _description;
    private Controls.GarvanexTextEdit _textEdit;
    private Layouts.GarvanexTableLayoutPanel _table;

  }
}
