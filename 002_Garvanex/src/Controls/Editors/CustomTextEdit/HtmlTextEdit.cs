/*
 * Text editor whose static constructor registers its repository item, so the custom editor type is
 * known before the first instance is made.
 */
namespace Garvanex.Controls.Editors.CustomTextEdit
{
  using System.ComponentModel;

  using DevExpress.XtraEditors;

  [ToolboxItem(true)]
  public class HtmlTextEdit : TextEdit
  {
    static HtmlTextEdit()
    {
      RepositoryItemHtmlTextEdit.RegisterCustomEdit();
    }

    public override string EditorTypeName
    {
      get { return "ItemHtmlTextEdit"; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new RepositoryItemHtmlTextEdit Properties
    {
      // The "as" cast yields null if the base properties object is not a
      // RepositoryItemHtmlTextEdit.
      get { return base.Properties as RepositoryItemHtmlTextEdit; }
    }
  }
}
