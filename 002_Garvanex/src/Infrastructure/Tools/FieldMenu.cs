/*
 * Adds a submenu of insertable placeholder tokens to a DevExpress TextEdit's context menu. Attach
 * hooks the editor's BeforeShowMenu and Disposed events. When a menu instance that has not been
 * seen before is about to show, a submenu built from FieldMap is appended to it, and clicking an
 * entry inserts that entry's key at the caret. Detach, which also runs when the editor is
 * disposed, unhooks both events and removes and disposes the submenu. One FieldMenu serves a
 * single editor at a time.
 */
namespace Garvanex.Infrastructure.Tools
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;

  using Garvanex.Infrastructure.Annotations;
  using Garvanex.Properties; 

  using DevExpress.Utils.Menu;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;

  using Resources = Garvanex.Properties.Resources;

  public class FieldMenu
  {
    /// <summary>
    /// Keys are the literal tokens inserted into the text; values are the localized captions shown
    /// in the menu.
    /// </summary>
    public static readonly Dictionary<string, string> FieldMap = new Dictionary<string, string>()
                                                                   {
                                                                     { "{EVENT_ID}" , Resources.FieldMenu_FieldMap_EVENT_ID},
                                                                     { "{EVENT_TITLE}" , Resources.FieldMenu_FieldMap_EVENT_TITLE},
                                                                     { "{EVENT_SOURCE_ID}" , Resources.FieldMenu_FieldMap_EVENT_SOURCE_ID},
                                                                     { "{EVENT_SOURCE_TITLE}" , Resources.FieldMenu_FieldMap_EVENT_SOURCE_TITLE},
                                                                     { "{EVENT_UTIME}" , Resources.FieldMenu_FieldMap_EVENT_UTIME},
                                                                     { "{EVENT_UDATE}" , Resources.FieldMenu_FieldMap_EVENT_UDATE},
                                                                     { "{EVENT_TIME}" , Resources.FieldMenu_FieldMap_EVENT_TIME},
                                                                     { "{EVENT_DATE}" , Resources.FieldMenu_FieldMap_EVENT_DATE},
                                                                     { "{EVENT_TIMESTAMP}" , Resources.FieldMenu_FieldMap_EVENT_TIMESTAMP},
                                                                     { "{ADDITION_INFORMATION}" , Resources.FieldMenu_FieldMap_ADDITION_INFORMATION}
                                                                   };


    private TextEdit _textEdit;
    private DXPopupMenu _editorMenu;
    private DXSubMenuItem _menu;

    public static FieldMenu Create(TextEdit textEdit)
    {
      var menu = new FieldMenu();
      menu.Attach(textEdit);

      return menu;
    }

    public void Attach([NotNull] TextEdit textEdit)
    {
      // Attaching a second time without a Detach throws. After a Detach, the object can be
      // attached again.
      if (_textEdit != null)
      {
        throw new InvalidOperationException("The object is already attached");
      }

      _textEdit = textEdit;
      _textEdit.Properties.BeforeShowMenu += Properties_BeforeShowMenu;
      // Listening for Disposed lets the helper release its handlers and submenu without an
      // explicit Detach.
      _textEdit.Disposed += _textEdit_Disposed;
    }

    private void _textEdit_Disposed(object sender, EventArgs e)
    {
      Detach();
    }

    public void Detach()
    {
      if (_textEdit != null)
      {
        _textEdit.Properties.BeforeShowMenu -= Properties_BeforeShowMenu;
        _textEdit.Disposed -= _textEdit_Disposed;
        _textEdit = null;
      }

      if (_editorMenu != null)
      {
        // Removes the submenu from the menu it was added to. The editor's menu itself is not
        // disposed here.
        _editorMenu.Items.Remove(_menu);
        _menu.Dispose();
        _editorMenu = null;
        _menu = null;
      }
    }

    private void Properties_BeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
    {
      // A menu object that was already handled has the submenu, so nothing is added twice. A
      // different menu object gets a new submenu.
      if (ReferenceEquals(_editorMenu, e.Menu)) return;

      _editorMenu = e.Menu;

      _menu = new DXSubMenuItem(Resources.FieldMenu_Caption) { BeginGroup = true };

      foreach (var item in FieldMap)
      {
        // The token is stored in Tag so the shared click handler knows what to insert.
        _menu.Items.Add(new DXMenuItem(item.Value, OnFieldItemClick) { Tag = item.Key });
      }

      _editorMenu.Items.Add(_menu);
    }

    private void OnFieldItemClick(Object sender, EventArgs args)
    {
      var item = (DXMenuItem)sender;
      // A missing or non-string Tag inserts nothing.
      var itemText = item.Tag as string ?? "";

      // The token is inserted at SelectionStart and any selected text is kept. For example, "abcd"
      // with the caret at 2 and the token "{EVENT_ID}" becomes "ab{EVENT_ID}cd", with the caret at
      // 12, right after the token.
      var index = _textEdit.SelectionStart;
      _textEdit.Text = _textEdit.Text.Insert(index, itemText);
      _textEdit.SelectionStart = index + itemText.Length;
    }
  }
}
