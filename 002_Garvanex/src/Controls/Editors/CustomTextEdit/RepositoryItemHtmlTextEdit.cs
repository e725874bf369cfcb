/*
 * Repository item for the HTML text editor. RegisterCustomEdit adds an EditorClassInfo that ties
 * the editor name to the editor, repository item, view info and painter types. A new item then
 * gets its HtmlTextEditViewInfo and HtmlTextEditPainter through that registration.
 */
namespace Garvanex.Controls.Editors.CustomTextEdit
{
  using System.ComponentModel;
  using DevExpress.Utils;

  using DevExpress.XtraEditors.Drawing;
  using DevExpress.XtraEditors.Registrator;
  using DevExpress.XtraEditors.Repository;

  [UserRepositoryItem("RegisterCustomEdit")]
  public class RepositoryItemHtmlTextEdit : RepositoryItemTextEdit
  {
    public const string CustomEditName = "ItemHtmlTextEdit";

    static RepositoryItemHtmlTextEdit()
    {
      RegisterCustomEdit();
    }

    public override string EditorTypeName
    {
      // Must match the name registered in RegisterCustomEdit and returned by
      // HtmlTextEdit.EditorTypeName, or the registration lookup fails.
      get { return CustomEditName; }
    }

    public static void RegisterCustomEdit()
    {
      var classInfo = new EditorClassInfo(
        CustomEditName,
        typeof(HtmlTextEdit),
        typeof(RepositoryItemHtmlTextEdit),
        typeof(HtmlTextEditViewInfo),
        new HtmlTextEditPainter(),
        true, null);

      EditorRegistrationInfo.Default.Editors.Add(classInfo);
    }

     bool _allowHtmlString;
    [DefaultValue(false)]
    public bool AllowHtmlString
    {
        get { return _allowHtmlString; }
        set
        {
            // Change notification is raised only when the value actually changes.
            if (_allowHtmlString != value)
            {                
                _allowHtmlString = value;
                OnPropertiesChanged();
            }
        }
    }

    public override void Assign(RepositoryItem item)
    {
      // BeginUpdate with EndUpdate in finally keeps the update count balanced even if base.Assign
      // throws.
      BeginUpdate();
      try
      {
        base.Assign(item);
              RepositoryItemHtmlTextEdit source = item as RepositoryItemHtmlTextEdit;
        if (source != null)
        {
                  // The field is written directly, not through the property, so no extra change
                  // notification is raised inside the update block.
                  _allowHtmlString = source.AllowHtmlString;
        }
      }
      finally
      {
        EndUpdate();
      }
    }
  }
}
