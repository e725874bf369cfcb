// Stand-in for the DevExpress WinForms suite: DevExpress.Utils.Menu (popup menus shown as context menu strips).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public enum MenuViewType { Default, Menu, Toolbar, RibbonMiniToolbar, Standard }

    public interface IDXMenuManager
    {
    }

    public interface IDXDropDownControl
    {
        void Show(IDXMenuManager manager, Control control, Point pos);
        void Hide();
        bool Visible { get; }
    }

    public class DXMenuItem : IDisposable
    {
        public DXMenuItem() : this(string.Empty) { }
        public DXMenuItem(string caption) : this(caption, null) { }
        public DXMenuItem(string caption, EventHandler click) : this(caption, click, null) { }
        public DXMenuItem(string caption, EventHandler click, Image image)
        {
            Caption = caption;
            Image = image;
            if (click != null) Click += click;
        }

        public event EventHandler Click;

        public string Caption { get; set; }
        public Image Image { get; set; }
        public Image ImageDisabled { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Shortcut Shortcut { get; set; }
        public DXMenuItemCollection Collection { get; internal set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DXMenuItemPriority Priority { get; set; }

        public virtual void GenerateClickEvent()
        {
            OnClick();
        }

        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        internal virtual ToolStripItem CreateStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            if (Shortcut != Shortcut.None) item.ShortcutKeys = (Keys)Shortcut;
            item.Click += (s, e) => OnClick();
            return item;
        }

        public virtual void Dispose()
        {
            Collection?.Remove(this);
        }
    }

    public enum DXMenuItemPriority { Normal, Low, High }

    public class DXMenuCheckItem : DXMenuItem
    {
        private bool _checked;

        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { _checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image)
        {
            _checked = check;
            if (checkedChanged != null) CheckedChanged += checkedChanged;
        }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }

        internal override ToolStripItem CreateStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateStripItem();
            item.Checked = _checked;
            return item;
        }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() : this(string.Empty) { }
        public DXSubMenuItem(string caption) : base(caption)
        {
            Items = new DXMenuItemCollection();
        }

        public event EventHandler BeforePopup;

        public DXMenuItemCollection Items { get; }

        protected internal void RaiseBeforePopup()
        {
            BeforePopup?.Invoke(this, EventArgs.Empty);
        }

        internal override ToolStripItem CreateStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            // BeforePopup fires here while the parent strip is being built, before the submenu
            // opens, unlike the library, which raises it as the submenu is about to show. Items
            // added to Items after this point do not appear in that strip.
            RaiseBeforePopup();
            DXPopupMenu.AddItems(item.DropDownItems, Items);
            return item;
        }

        public override void Dispose()
        {
            Items.Clear();
            base.Dispose();
        }
    }

    public class DXPopupMenu : DXSubMenuItem, IDXDropDownControl
    {
        private ContextMenuStrip _strip;

        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup)
        {
            if (beforePopup != null) BeforePopup += beforePopup;
        }

        public event EventHandler CloseUp;

        public MenuViewType MenuViewType { get; set; }
        public bool IsRightToLeft { get; set; }
        public object OwnerControl { get; private set; }
        public bool Visible { get { return _strip != null && _strip.Visible; } }

        /// <summary>
        /// The manager argument is ignored, and the items are shown as a plain WinForms
        /// ContextMenuStrip, so MenuViewType, IsRightToLeft and item appearances have no effect;
        /// the library draws its own menu through the given or default menu manager.
        /// </summary>
        public void Show(IDXMenuManager manager, Control control, Point pos)
        {
            Hide();
            if (control == null) return;
            OwnerControl = control;
            RaiseBeforePopup();
            _strip = new ContextMenuStrip();
            AddItems(_strip.Items, Items);
            // The closed strip is left to the collector: an item's click may open a modal dialog
            // whose message loop still refers to the strip, and a disposed strip breaks that loop.
            _strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            _strip.Show(control, pos);
        }

        public void Show(Control control, Point pos)
        {
            Show(null, control, pos);
        }

        public void Hide()
        {
            if (_strip != null && _strip.Visible) _strip.Close();
            _strip = null;
        }

        internal static void AddItems(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (DXMenuItem item in items)
            {
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(item.CreateStripItem());
            }
        }
    }

    public class DXMenuItemCollection : CollectionBase
    {
        public DXMenuItem this[int index] { get { return (DXMenuItem)List[index]; } }

        public int Add(DXMenuItem item) { return List.Add(item); }
        public void Insert(int index, DXMenuItem item) { List.Insert(index, item); }
        public void Remove(DXMenuItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(DXMenuItem item) { return List.Contains(item); }
        public int IndexOf(DXMenuItem item) { return List.IndexOf(item); }

        protected override void OnInsertComplete(int index, object value) { ((DXMenuItem)value).Collection = this; }
        protected override void OnRemoveComplete(int index, object value) { ((DXMenuItem)value).Collection = null; }
    }
}

namespace DevExpress.Utils.Menu
{
    public class SkinMenuManager : IDXMenuManager
    {
        public SkinMenuManager(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { LookAndFeel = lookAndFeel; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
    }
}
