/*
 * User control that arranges, in a three-column table, a caption on top, a read-only text box with
 * Select and Clear buttons beside it, and a description below. Host code sets the two texts, wires
 * the exposed buttons and edit box, and uses ShowButtons to show or hide both buttons together.
 */
namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using Garvanex.Controls.Controls;
  using Garvanex.Controls.Helpers;
  using static Garvanex.Controls.Helpers.StyleControllers;
  using Garvanex.Controls.Layouts;
  using Style = Garvanex.Controls.Helpers.StyleControllers.Style;

  public class FileLocationEntry : GarvanexXtraUserControl
  {
    private IContainer components;
    private GarvanexTableLayoutPanel _table;
    private GarvanexLabel _caption;
    private GarvanexTextEdit _edit;
    private GarvanexLabel _description;
    private GarvanexSimpleButton _select;
    private GarvanexSimpleButton _clear;

    public FileLocationEntry()
    {
      InitializeComponent();
    }

    public string Caption
    {
      get { return _caption.Text; }
      set { _caption.Text = value; }
    }

    /// <summary>
    /// Hidden serialization stops a host form's designer from writing this child control's state
    /// into its own code.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GarvanexSimpleButton ClearButton
    {
      get { return _clear; }
    }

    public string Description
    {
      get { return _description.Text; }
      set { _description.Text = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GarvanexTextEdit Edit
    {
      get { return _edit; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GarvanexSimpleButton SelectButton
    {
      get { return _select; }
    }

    public bool ShowButtons
    {
      // Only the Select button's visibility is read, so the value is accurate only while both
      // buttons are changed through this setter.
      get { return _select.Visible; }
      set { _select.Visible = _clear.Visible = value; }
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container before the base control.
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FileLocationEntry));
      this._table = new GarvanexTableLayoutPanel();
      this._caption = new GarvanexLabel();
      this._edit = new GarvanexTextEdit();
      this._description = new GarvanexLabel();
      this._select = new GarvanexSimpleButton();
      this._clear = new GarvanexSimpleButton();
      this._table.SuspendLayout();
      ((ISupportInitialize)(this._edit.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // _table
      //
      resources.ApplyResources(this._table, "_table");
      this._table.Controls.Add(this._caption, 0, 0);
      this._table.Controls.Add(this._edit, 0, 1);
      this._table.Controls.Add(this._description, 0, 2);
      this._table.Controls.Add(this._select, 1, 1);
      this._table.Controls.Add(this._clear, 2, 1);
      this._table.Name = "_table";
      //
      // _caption
      //
      this._table.SetColumnSpan(this._caption, 3);
      this._caption.GarvanexControlProperties.ControlStyle = ControlStyleKind.StyleController;
      this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Caption;
      resources.ApplyResources(this._caption, "_caption");
      this._caption.Name = "_caption";
      //
      // _edit
      //
      this._edit.GarvanexControlProperties.ControlStyle = ControlStyleKind.StyleController;
      this._edit.GarvanexControlProperties.UiStyleConrtollerStyle = Style.TextEdit;
      resources.ApplyResources(this._edit, "_edit");
      this._edit.Name = "_edit";
      this._edit.Properties.ReadOnly = true;
      //
      // _description
      //
      this._table.SetColumnSpan(this._description, 3);
      this._description.GarvanexControlProperties.ControlStyle = ControlStyleKind.StyleController;
      this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Description;
      resources.ApplyResources(this._description, "_description");
      this._description.Name = "_description";
      //
      // _select
      //
      resources.ApplyResources(this._select, "_select");
      this._select.GarvanexControlProperties.ControlStyle = ControlStyleKind.ButtonStyleController;
      this._select.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
      this._select.Name = "_select";
      //
      // _clear
      //
      resources.ApplyResources(this._clear, "_clear");
      this._clear.GarvanexControlProperties.ControlStyle = ControlStyleKind.ButtonStyleController;
      this._clear.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
      this._clear.Name = "_clear";
      //
      // FileLocationEntry
      //
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._table);
      this.Name = "FileLocationEntry";
      this._table.ResumeLayout(false);
      this._table.PerformLayout();
      ((ISupportInitialize)(this._edit.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
