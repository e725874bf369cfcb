/*
 * Lays out a stop-audio-output action editor, with an action type picker, a title box and a target
 * box with a button, stacked in a table inside a scrollable panel. It binds those controls to a
 * StopAudioOutputActionDetailViewModel. BindViewModel fills the type picker from the parent
 * ActionViewModel and wires two-way, one-way and command bindings. UnbindViewModel clears the
 * bindings and the picker items, so binding again does not duplicate entries. The constructor must
 * call InitializeComponent first, because the controls used afterwards are created there.
 */
using System;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Helpers;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.ViewModels;
using Utils = Garvanex.Shell.Views.Common.Utils;

namespace Garvanex.Shell.Views.DetailViews.Action
{
  /// <summary>
  /// Detail view for stop audio output actions.
  /// </summary>
  public class StopAudioOutputActionDetailView : Garvanex.Controls.Controls.GarvanexXtraView
  {
    #region Fields

    private System.ComponentModel.IContainer components;
    private Garvanex.Controls.Controls.GarvanexScrollableControl Scrollable;
    private Garvanex.Controls.Controls.GarvanexPanel Panel;
    private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;
    private Garvanex.Controls.UserControls.GarvanexTextBox _title;
    protected Garvanex.Controls.UserControls.GarvanexImageComboBox _actionType;
    private Garvanex.Controls.UserControls.GarvanexIconEditBox _target;
    #endregion

    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public StopAudioOutputActionDetailView()
    {
      // This call is required by the designer.
      InitializeComponent();

      // Apply formatting to the UI.
      _actionType.ImageComboBoxEdit.Properties.DefaultUi();
    }
    #endregion

    #region Properties
    #endregion

    #region View Model Implementation

    /// <summary>
    /// A shortcut property to access the view model.
    /// </summary>
    private StopAudioOutputActionDetailViewModel MyViewModel
    {
      // The cast assumes the bound view model is a StopAudioOutputActionDetailViewModel; any other
      // type throws InvalidCastException here.
      get { return (StopAudioOutputActionDetailViewModel)ViewModel; }
    }

    /// <summary>
    /// Unbinds the given view model.
    /// </summary>
    protected override void UnbindViewModel()
    {
      // Clear existing bindings.
      ControlBindings.Clear();

      // Clear list of action types.
      _actionType.ImageComboBoxEdit.Properties.Items.Clear();
    }

    /// <summary>
    /// Binds the given view model.
    /// </summary>
    protected override void BindViewModel()
    {
      // Populate combobox with all available action types.
      var types = MyViewModel.IsNew ? ((ActionViewModel)MyViewModel.ParentViewModel).KnownNewActionTypes : ((ActionViewModel)MyViewModel.ParentViewModel).KnownActionTypes;
      // A new action offers KnownNewActionTypes and an existing one offers KnownActionTypes; both
      // come from the parent, which must be an ActionViewModel.
      foreach (var actionType in types)
      {
        // Each item shows the display name but holds the action type value itself, so the
        // EditValue binding below reads and writes ActionType directly; image index -1 gives the
        // item no image.
        _actionType.ImageComboBoxEdit.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(actionType.GetDisplayName(), actionType, -1));
      }

      // Fixed bindings.
      ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.EditValue, MyViewModel, x => x.ActionType);
      // The picker is enabled only while the action is new, so an existing action's type cannot be
      // changed here.
      ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.Enabled, MyViewModel, x => x.IsNew);
      _actionType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;

      ControlBindings.AddBinding(_title.TextEdit, x => x.Text, MyViewModel, x => x.Title);
      // Target text and image are bound one-way because the target edit box is read-only; the
      // target changes only through ChangeTargetCommand on the button.
      ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, MyViewModel, x => x.TargetTitle, false);
      ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, MyViewModel, x => x.TargetImage, false);
      ControlBindings.AddCommandBinding(_target.GarvanexIconTextEditButton.SimpleButton, MyViewModel.ChangeTargetCommand);

      // The error manager takes the view model as its data source and shows its validation errors
      // on the bound controls.
      ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = MyViewModel });
    }
    #endregion

    #region Methods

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

    /// <summary>
    /// Inits the control.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StopAudioOutputActionDetailView));
      this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
      this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
      this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
      this._target = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
      this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
      this._actionType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
      this.Scrollable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
      this.Panel.SuspendLayout();
      this.Table.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._target.IconTextEditProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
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
      this.Table.Controls.Add(this._target, 0, 2);
      this.Table.Controls.Add(this._title, 0, 1);
      this.Table.Controls.Add(this._actionType, 0, 0);
      this.Table.Name = "Table";
      // 
      // _target
      // 
      resources.ApplyResources(this._target, "_target");
      this._target.EditMaximumSize = new System.Drawing.Size(380, 0);
      this._target.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
      this._target.IconTextEditProperties.Image = null;
      this._target.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
      this._target.IconTextEditProperties.ReadOnly = true;
      this._target.IsButtonVisible = true;
      this._target.Name = "_target";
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
      // StopAudioOutputActionDetailView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.Scrollable);
      this.Name = "StopAudioOutputActionDetailView";
      this.Scrollable.ResumeLayout(false);
      this.Scrollable.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
      this.Panel.ResumeLayout(false);
      this.Panel.PerformLayout();
      this.Table.ResumeLayout(false);
      this.Table.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._target.IconTextEditProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

  }
}
