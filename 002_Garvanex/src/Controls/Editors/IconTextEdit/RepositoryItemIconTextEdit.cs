/*
 * Repository item that holds the icon collection and the icon events shared by the icon text edit
 * and the editors built from it. It registers the editor type, creates the icon view info and
 * painter, and calls OnPropertiesChanged whenever the collection changes or an item raises
 * PropertyChanged, so that the layout follows edits. The icon events are stored in the inherited
 * Events list under four static keys. Each Raise method looks up its delegate and invokes it with
 * GetEventSender as the sender.
 */
using System.Collections.Specialized;
using System.ComponentModel;

using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.IconTextEdit
{
  [UserRepositoryItem("RegisterIconTextEdit")]
  public class RepositoryItemIconTextEdit : RepositoryItemTextEdit
  {
    public const string IconTextEditName = "IconTextEdit";
    private readonly IconItemCollection _iconItems = new IconItemCollection();
    /// <summary>
    /// The event keys are matched by reference, so each must be a distinct object. They are created
    /// before RegisterIconTextEdit runs.
    /// </summary>
    private static readonly object _iconClick;
    private static readonly object _iconMouseMove;
    private static readonly object _iconMouseEnter;
    private static readonly object _iconMouseLeave;

    static RepositoryItemIconTextEdit()
    {
      _iconClick = new object();
      _iconMouseMove = new object();
      _iconMouseEnter = new object();
      _iconMouseLeave = new object();
      RegisterIconTextEdit();
    }

    public RepositoryItemIconTextEdit()
    {
      // The subscription made here is how additions, removals and item changes reach
      // OnPropertiesChanged.
      _iconItems.CollectionChanged += this._iconItems_CollectionChanged;
    }

    public override string EditorTypeName
    {
      get { return IconTextEditName; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Appearance")]
    public virtual IconItemCollection IconItems
    {
      get { return this._iconItems; }
    }

    private void _iconItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.NewItems != null)
      {
        // Each item is cast to INotifyPropertyChanged, so only items that implement it can be
        // added.
        foreach (INotifyPropertyChanged listener in e.NewItems)
        {
          // Add listener for each item on PropertyChanged event
          listener.PropertyChanged += this.item_PropertyChanged;
        }
      }

      if (e.OldItems != null)
      {
        foreach (INotifyPropertyChanged listener in e.OldItems)
        {
          // Remove listener for each item on PropertyChanged event
          listener.PropertyChanged -= this.item_PropertyChanged;
        }
      }
      // A refresh is requested on every collection change, including a change that adds or removes
      // no listeners.
      this.OnPropertiesChanged();
    }

    private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.OnPropertiesChanged();
    }

    ~RepositoryItemIconTextEdit()
    {
      this._iconItems.CollectionChanged -= this._iconItems_CollectionChanged;
    }

    public static void RegisterIconTextEdit()
    {
      // Adds an entry that links the IconTextEdit name to the control type and this item type in
      // the DevExpress editor registry.
      EditorRegistrationInfo.Default.Editors.Add(
        new EditorClassInfo(
          IconTextEditName,
          typeof(IconTextEditControl),
          typeof(RepositoryItemIconTextEdit),
          typeof(TextEditViewInfo),
          new TextEditPainter(),
          true
        )
      );
    }

    /// <summary>
    /// Copies the icon event handlers from the source item, so editors cloned from this item, such
    /// as grid in-place editors, raise the same events. The icon items and their size are copied
    /// as well.
    /// </summary>
    public override void Assign(RepositoryItem item)
    {
      base.Assign(item);
      // The cast throws if the source is not an icon text edit item.
      RepositoryItemIconTextEdit source = (RepositoryItemIconTextEdit)item;
      // AddHandler combines delegates, so handlers already on this item remain and the source's
      // handlers are added to them.
      this.Events.AddHandler(_iconClick, source.Events[_iconClick]);
      this.Events.AddHandler(_iconMouseMove, source.Events[_iconMouseMove]);
      this.Events.AddHandler(_iconMouseEnter, source.Events[_iconMouseEnter]);
      this.Events.AddHandler(_iconMouseLeave, source.Events[_iconMouseLeave]);
      this._iconItems.IconSize = source.IconItems.IconSize;
      this._iconItems.Clear();
      // The same IconItem objects are added, not copies, so both items share each icon's image,
      // alignment, IconRect and IsEntered.
      foreach (var icon in source.IconItems)
        this._iconItems.Add(icon);
    }

    /// <summary>
    /// Occurs when the icon image is clicked.
    /// </summary>
    public event IconItemClickEventHandler IconClick
    {
      add { base.Events.AddHandler(_iconClick, value); }
      remove { base.Events.RemoveHandler(_iconClick, value); }
    }

    protected internal virtual void RaiseIconClick(IconItemMouseEventArgs e)
    {
      // The lookup yields null when no handler was ever added, and in that case nothing is raised.
      IconItemClickEventHandler iconClick = (IconItemClickEventHandler)base.Events[_iconClick];
      if (iconClick != null)
        iconClick(this.GetEventSender(), e);
    }

    /// <summary>
    /// Occurs when the cursor moves over the icon image.
    /// </summary>
    public event IconItemMouseMoveEventHandler IconMouseMove
    {
      add { base.Events.AddHandler(_iconMouseMove, value); }
      remove { base.Events.RemoveHandler(_iconMouseMove, value); }
    }

    protected internal virtual void RaiseIconMouseMove(IconItemMouseEventArgs e)
    {
      IconItemMouseMoveEventHandler iconMouseMove = (IconItemMouseMoveEventHandler)base.Events[_iconMouseMove];
      if (iconMouseMove != null)
        iconMouseMove(this.GetEventSender(), e);
    }

    /// <summary>
    /// Occurs when the cursor enters in the mask of an editor and comes over the icon image.
    /// </summary>
    public event IconItemMouseEnterEventHandler IconMouseEnter
    {
      add { base.Events.AddHandler(_iconMouseEnter, value); }
      remove { base.Events.RemoveHandler(_iconMouseEnter, value); }
    }

    protected internal virtual void RaiseIconMouseEnter(IconItemEventArgs e)
    {
      IconItemMouseEnterEventHandler iconMouseEnter = (IconItemMouseEnterEventHandler)base.Events[_iconMouseEnter];
      if (iconMouseEnter != null)
        iconMouseEnter(this.GetEventSender(), e);
    }

    /// <summary>
    /// Occurs when the cursor leaves the mask of an editor, currently placed over the icon image.
    /// </summary>
    public event IconItemMouseLeaveEventHandler IconMouseLeave
    {
      add { base.Events.AddHandler(_iconMouseLeave, value); }
      remove { base.Events.RemoveHandler(_iconMouseLeave, value); }
    }

    protected internal virtual void RaiseIconMouseLeave(IconItemEventArgs e)
    {
      IconItemMouseLeaveEventHandler iconMouseLeave = (IconItemMouseLeaveEventHandler)base.Events[_iconMouseLeave];
      if (iconMouseLeave != null)
        iconMouseLeave(this.GetEventSender(), e);
    }

    /// <summary>
    /// Returning the icon view info here makes editors built from this item use the icon layout.
    /// </summary>
    public override BaseEditViewInfo CreateViewInfo()
    {
      return new IconTextEditViewInfo(this);
    }

    public override BaseEditPainter CreatePainter()
    {
      return new IconTextEditPainter();
    }
  }
}
