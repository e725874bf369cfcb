/*
 * Shows a check box above a panel that holds a password editor, a description label, a re-enter
 * editor and a second label. Load, check state changes and the two behaviour flags all route
 * through UpdateUi, which derives the panel's enabled state, clears both editors and decides
 * whether the re-enter row shows. While the first editor has focus, typing in it ticks the box, so
 * the user does not have to tick it first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors.Repository;
using Size = System.Drawing.Size;

namespace Garvanex.Controls.UserControls
{
  public partial class GarvanexCheckedPasswordBox2 : DevExpress.XtraEditors.XtraUserControl
  {
    public GarvanexCheckedPasswordBox2()
    {
      InitializeComponent();
      _checkEdit.CheckStateChanged += _checkEdit_CheckStateChanged;
      _textEdit.TextChanged += _textEdit_TextChanged;
      Load += CheckedControl1_Load;
    }

    /// <summary>
    /// Only text changes made while this editor holds focus tick the box; text set while focus is
    /// elsewhere leaves the check state as it is.
    /// </summary>
    private void _textEdit_TextChanged(object sender, EventArgs e)
    {
      if (_textEdit.ContainsFocus)
      {
        if (!_checkEdit.Checked)
        {
          _checkEdit.Checked = true;
        }
      }
    }

    #region Properties
    [Localizable(true), UsedImplicitly]
    public string Caption
    {
      get { return _checkEdit.Text; }
      set { _checkEdit.Text = value; }
    }

    public DevExpress.XtraEditors.LabelControl DescriptionLabel
    {
      get { return _description; }
    }

    public DevExpress.XtraEditors.LabelControl DescriptionLabel2
    {
      get { return _description2; }
    }

    public GarvanexCheckEdit CheckEdit
    {
      get { return _checkEdit; }
    }

    [Localizable(true), UsedImplicitly]
    public string Description
    {
      get { return _description.Text; }
      set { _description.Text = value; }
    }

    [UsedImplicitly]
    public bool IsDescriptionVisible
    {
      get { return _description.Visible; }
      set { _description.Visible = value; }
    }

    [Localizable(true), UsedImplicitly]
    public string Description2
    {
      get { return _description2.Text; }
      set { _description2.Text = value; }
    }

    /// <summary>
    /// Defaults to true, so the panel is disabled whenever the box is unchecked; the setter
    /// refreshes the UI only when the value really changes.
    /// </summary>
    bool _isPanelAutoDisabled = true;
    [UsedImplicitly]
    public bool IsPanelAutoDisabled
    {
      get
      {
        return _isPanelAutoDisabled;
      }

      set
      {
        if (_isPanelAutoDisabled != value)
        {
          _isPanelAutoDisabled = value;
          UpdateUi();
        }
      }
    }

    public GarvanexTextEdit TextEdit
    {
      get { return _textEdit; }
    }

    [UsedImplicitly]
    [Category("Appearance"), DefaultValue("0,0")]
    public Size EditMaximumSize
    {
      get
      {
        return _textEdit.MaximumSize;
      }

      // The getter reports only the first editor's size, while the setter applies the same limit
      // to both editors so they stay equal.
      set
      {
        _textEdit.MaximumSize = value;
        _textEdit2.MaximumSize = value;
      }
    }

    public GarvanexTextEdit TextEdit2
    {
      get { return _textEdit2; }
    }

    #endregion

    private void CheckedControl1_Load(object sender, EventArgs e)
    {
      UpdateUi();
    }

    private void _checkEdit_CheckStateChanged(object sender, EventArgs e)
    {
      UpdateUi();
    }

    /// <summary>
    /// For example, if the box is unchecked with both flags at their defaults, the panel is
    /// disabled, both editors are emptied and the re-enter row is hidden. If IsPanelAutoDisabled is
    /// false, the panel stays enabled but the editors are still emptied.
    /// </summary>
    private void UpdateUi()
    {
      _panel.Enabled = !_isPanelAutoDisabled || CheckEdit.Checked;

      if ((CheckEdit.CheckState != CheckState.Checked) && (!string.IsNullOrEmpty(TextEdit.Text)))
        TextEdit.Text = "";
      if ((CheckEdit.CheckState != CheckState.Checked) && (!string.IsNullOrEmpty(TextEdit2.Text)))
        TextEdit2.Text = "";

      // DesignMode keeps the re-enter editor visible in the designer even when the box is
      // unchecked.
      _textEdit2.Visible = _isReenterPasswordEnabled && (CheckEdit.CheckState == CheckState.Checked || DesignMode);
      // The second label follows the first label's Visible value as well as the editor's.
      _description2.Visible = _textEdit2.Visible && IsDescriptionVisible;
    }

    private bool _isReenterPasswordEnabled = true;

    public bool IsReenterPasswordEnabled
    {
      get { return _isReenterPasswordEnabled; }
      // Unlike IsPanelAutoDisabled, this setter refreshes the UI on every assignment, even when
      // the value does not change.
      set
      {
        _isReenterPasswordEnabled = value;
        UpdateUi();
      }
    }

    /// <summary>
    /// Content serialization makes the designer save the inner editors' property settings as part
    /// of this control.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DevExpress.XtraEditors.DXCategory("Properties")]
    public GarvanexRepositoryItemCheckEdit CheckEditProperties { get { return _checkEdit.Properties; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DevExpress.XtraEditors.DXCategory("Properties")]
    public GarvanexRepositoryItemTextEdit TextEdit1Properties { get { return _textEdit.Properties; } }


    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DevExpress.XtraEditors.DXCategory("Properties")]
    public GarvanexRepositoryItemTextEdit TextEdit2Properties { get { return _textEdit2.Properties; } }

  }
}
