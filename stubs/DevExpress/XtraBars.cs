// Stand-in for the DevExpress WinForms suite: bars and popup menus (DevExpress.XtraBars): a bar manager whose popup menus show their items and raise ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>Holds the bar items of a form and the popup menus attached to its controls.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, PopupMenu> _contextMenus = new Dictionary<Control, PopupMenu>();

        public BarManager()
        {
            DockControls = new List<BarDockControl>();
            Items = new BarItems();
        }

        public BarManager(IContainer container)
            : this()
        {
            if (container != null) container.Add(this);
        }

        public List<BarDockControl> DockControls { get; private set; }

        public BarItems Items { get; private set; }

        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Shows the menu when the control is right-clicked.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control == null) return;
            if (_contextMenus.ContainsKey(control))
            {
                _contextMenus.Remove(control);
                control.MouseUp -= Control_MouseUp;
            }
            if (menu == null) return;
            _contextMenus[control] = menu;
            control.MouseUp += Control_MouseUp;
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var control = (Control)sender;
            PopupMenu menu;
            if (_contextMenus.TryGetValue(control, out menu)) menu.ShowPopup(control.PointToScreen(e.Location));
        }
    }

    /// <summary>The strip along a form's edge where bars dock; with no bars it takes no room.</summary>
    public class BarDockControl : Control
    {
    }

    public class BarItems : List<BarItem>
    {
    }

    /// <summary>A command that menus show as an entry.</summary>
    public class BarItem : Component
    {
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public string Caption { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        internal void OnClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    /// <summary>A popup menu of bar items, shown as a context menu strip.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public PopupMenu()
        {
            LinksPersistInfo = new List<LinkPersistInfo>();
        }

        public PopupMenu(IContainer container)
            : this()
        {
            if (container != null) container.Add(this);
        }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }

        internal void ShowPopup(Point screenPoint)
        {
            var strip = new ContextMenuStrip();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                BarItem item = link.Item;
                var menuItem = new ToolStripMenuItem(item.Caption);
                menuItem.Click += (s, e) => item.OnClick();
                strip.Items.Add(menuItem);
            }
            strip.Closed += (s, e) => ((ContextMenuStrip)s).BeginInvoke(new Action(((ContextMenuStrip)s).Dispose));
            strip.Show(screenPoint);
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>A gallery of items; the project only derives from it.</summary>
    public class GalleryControl : Control
    {
    }
}

namespace DevExpress.XtraBars.Alerter
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraBars.Docking
{
    internal static class NamespaceMarker
    {
    }
}
