/*
 * Memo editor whose static constructor calls RepositoryItemCustomMemoEdit.RegisterCustomMemoEdit
 * before any instance exists, and whose Properties hands back the base repository item cast to
 * RepositoryItemCustomMemoEdit.
 */
namespace Garvanex.Controls.Editors.CustomMemoEdit
{
  using System.ComponentModel;

  using DevExpress.XtraEditors;

  [System.ComponentModel.ToolboxItem(true)]
  public class CustomMemoEdit : MemoEdit
  {
    static CustomMemoEdit()
    {
      RepositoryItemCustomMemoEdit.RegisterCustomMemoEdit();
    }

    public override string EditorTypeName
    {
      get { return "CustomMemoEdit"; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new RepositoryItemCustomMemoEdit Properties
    {
      // The cast throws InvalidCastException if the base item is of another type.
      get { return (RepositoryItemCustomMemoEdit)base.Properties; }
    }
  }
}
