using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.DetailViews.Action
{
  partial class StartAudioOutputActionDetailView : GarvanexXtraView
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
        typeof (StartAudioOutputActionDetailView));
      this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
      this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
      this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
      this._duration = new Garvanex.Controls.UserControls.GarvanexTextBox();
      this._repeatCount = new Garvanex.Controls.UserControls.GarvanexTextBox();
      this._target = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
      this._path = new Garvanex.Controls.UserControls.GarvanexTextBox();
      this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
      this._actionType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
      this.Scrollable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) (this.Panel)).BeginInit();
      this.Panel.SuspendLayout();
      this.Table.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) (this._duration.TextEditProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this._repeatCount.TextEditProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this._target.IconTextEditProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this._path.TextEditProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (this._title.TextEditProperties)).BeginInit();
      this.SuspendLayout();
      // 
      // Scrollable
      // 
      this.Scrollable.Controls.Add(this.Panel);
      resources.ApplyResources(this.Scrollable, "Scrollable");
      this.Scrollable.Name = "Scrollable";
      this.Scrollable.TabStop = false;
      // 
      // Panel
      // 
      resources.ApplyResources(this.Panel, "Panel");
      this.Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.Panel.ContentImageOffset = new System.Drawing.Point(0, 0);
      this.Panel.Controls.Add(this.Table);
      this.Panel.Name = "Panel";
      // 
      // Table
      // 
      resources.ApplyResources(this.Table, "Table");
      this.Table.Controls.Add(this._duration, 0, 4);
      this.Table.Controls.Add(this._repeatCount, 0, 5);
      this.Table.Controls.Add(this._target, 0, 2);
      this.Table.Controls.Add(this._path, 0, 3);
      this.Table.Controls.Add(this._title, 0, 1);
      this.Table.Controls.Add(this._actionType, 0, 0);
      this.Table.Name = "Table";
      // 
      // _duration
      // 
      resources.ApplyResources(this._duration, "_duration");
      this._duration.EditMaximumSize = new System.Drawing.Size(380, 0);
      this._duration.Name = "_duration";
      // 
      // _repeatCount
      // 
      resources.ApplyResources(this._repeatCount, "_repeatCount");
      this._repeatCount.EditMaximumSize = new System.Drawing.Size(380, 0);
      this._repeatCount.Name = "_repeatCount";
      // 
      // _target
      // 
      resources.ApplyResources(this._target, "_target");
      this._target.EditMaximumSize = new System.Drawing.Size(380, 0);
      this._target.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
      // 
      // _target.IconTextEditProperties
      // 
      this._target.IconTextEditProperties.Image = null;
      this._target.IconTextEditProperties.ImageHorizontalAlignment =
        Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
      this._target.IconTextEditProperties.ReadOnly = true;
      this._target.IsButtonVisible = true;
      this._target.Name = "_target";
      // 
      // _path
      // 
      resources.ApplyResources(this._path, "_path");
      this._path.EditMaximumSize = new System.Drawing.Size(380, 0);
      this._path.Name = "_path";
      // 
      // _title
      // 
      resources.ApplyResources(this._title, "_title");
      this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
      this._title.Name = "_title";
      // 
      // _actionType
      // 
      resources.ApplyResources(this._actionType, "_actionType");
      this._actionType.EditMaximumSize = new System.Drawing.Size(380, 0);
      this._actionType.Name = "_actionType";
      // 
      // StartAudioOutputActionDetailView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.Scrollable);
      this.Name = "StartAudioOutputActionDetailView";
      this.Scrollable.ResumeLayout(false);
      this.Scrollable.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) (this.Panel)).EndInit();
      this.Panel.ResumeLayout(false);
      this.Panel.PerformLayout();
      this.Table.ResumeLayout(false);
      this.Table.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) (this._duration.TextEditProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this._repeatCount.TextEditProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this._target.IconTextEditProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this._path.TextEditProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (this._title.TextEditProperties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private Controls.Controls.GarvanexScrollableControl Scrollable;
    private Controls.Controls.GarvanexPanel Panel;
    private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;
    private Garvanex.Controls.UserControls.GarvanexTextBox _title;
    protected Garvanex.Controls.UserControls.GarvanexImageComboBox _actionType;
    private Garvanex.Controls.UserControls.GarvanexIconEditBox _target;
    private Garvanex.Controls.UserControls.GarvanexTextBox _path;
    private Garvanex.Controls.UserControls.GarvanexTextBox _repeatCount;
    private Garvanex.Controls.UserControls.GarvanexTextBox _duration;
  }
}
