// Stand-in for the DevExpress WinForms suite: the navigation bar (DevExpress.XtraNavBar): groups and links that can be clicked, with its view infos and skin painters as plain members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane }
    public enum NavBarDragDrop { Default = 0, None = 1, AllowDrag = 2, AllowDrop = 4, AllowOuterDrop = 8 }
    public enum LinkSelectionModeType { None, OneInGroup, OneInControl, OneInGroupAndAllowAutoSelect }

    /// <summary>
    /// A navigation pane: the links of the active group listed from the top, the group buttons at the bottom.
    /// Clicking a link selects it and raises LinkPressed and LinkClicked; clicking a group button makes it active.
    /// </summary>
    public class NavBarControl : Control, ISupportInitialize
    {
        private readonly NavGroupCollection _groups;
        private readonly NavItemCollection _items;
        private readonly NavBarViewInfoRegistratorCollection _availableViews = new NavBarViewInfoRegistratorCollection();
        private readonly List<KeyValuePair<Rectangle, object>> _hitAreas = new List<KeyValuePair<Rectangle, object>>();
        private NavBarGroup _activeGroup;
        private BaseViewInfoRegistrator _view;
        private NavBarViewInfo _viewInfo;
        private BaseNavLinkPainter _linkPainter;
        private object _hot;
        private int _initCount;

        public NavBarControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            _groups = new NavGroupCollection(this);
            _items = new NavItemCollection(this);
            Appearance = new NavBarAppearances();
            OptionsNavPane = new NavPaneOptions();
            RegisterSkinViews();
            Size = new Size(150, 300);
        }

        public event EventHandler<NavBarLinkEventArgs> LinkClicked;
        public event EventHandler<NavBarLinkEventArgs> LinkPressed;
        public event EventHandler<NavBarGroupEventArgs> ActiveGroupChanged;
        public event EventHandler<CustomDrawNavBarElementEventArgs> CustomDrawLink;
        public event EventHandler<CustomDrawNavBarElementEventArgs> CustomDrawGroupCaption;

        public NavGroupCollection Groups { get { return _groups; } }

        public NavItemCollection Items { get { return _items; } }

        public NavBarAppearances Appearance { get; private set; }

        /// <summary>
        /// These options are only stored; this stub draws no overflow panel, splitter or expand
        /// button, which DevExpress shows or hides according to them.
        /// </summary>
        public NavPaneOptions OptionsNavPane { get; private set; }

        public LinkSelectionModeType LinkSelectionMode { get; set; }

        /// <summary>
        /// Only stored: this stub paints the same pane whatever the value, whereas in DevExpress
        /// the paint style kind picks the view the control is drawn with.
        /// </summary>
        public NavBarViewKind PaintStyleKind { get; set; }

        /// <summary>
        /// Only stored: this stub has no drag and drop at all, whereas in DevExpress these flags
        /// turn dragging and dropping of links on and off.
        /// </summary>
        public NavBarDragDrop DragDropFlags { get; set; }

        public bool AllowGlyphSkinning { get; set; }

        public NavBarViewInfoRegistratorCollection AvailableNavBarViews { get { return _availableViews; } }

        public BaseViewInfoRegistrator View
        {
            get { return _view ?? _availableViews.FirstOrDefault(); }
            set
            {
                _view = value;
                _viewInfo = null;
                _linkPainter = null;
                Invalidate();
            }
        }

        protected NavBarViewInfo ViewInfo
        {
            get
            {
                if (_viewInfo == null)
                {
                    BaseViewInfoRegistrator view = View;
                    _viewInfo = view != null ? view.CreateViewInfo(this) : new NavBarViewInfo(this);
                }
                return _viewInfo;
            }
        }

        protected BaseNavLinkPainter LinkPainter
        {
            get
            {
                if (_linkPainter == null)
                {
                    BaseViewInfoRegistrator view = View;
                    _linkPainter = view != null ? view.CreateLinkPainter(this) : new BaseNavLinkPainter(this);
                }
                return _linkPainter;
            }
        }

        public NavBarGroup ActiveGroup
        {
            get
            {
                if (_activeGroup == null || !_groups.Contains(_activeGroup)) _activeGroup = _groups.FirstOrDefault(g => g.Visible);
                return _activeGroup;
            }
            set
            {
                if (_activeGroup == value) return;
                _activeGroup = value;
                OnLayoutChanged();
                ActiveGroupChanged?.Invoke(this, new NavBarGroupEventArgs(value));
            }
        }

        public bool IsLoading { get { return _initCount > 0; } }

        protected virtual void RegisterSkinViews()
        {
            _availableViews.Add(new StandardSkinNavigationPaneViewInfoRegistrator("Default"));
        }

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0) _initCount--;
            if (_initCount == 0) OnLayoutChanged();
        }

        public void BeginUpdate()
        {
            _initCount++;
        }

        public void EndUpdate()
        {
            EndInit();
        }

        internal void OnLayoutChanged()
        {
            if (_initCount > 0) return;
            Invalidate();
        }

        internal void SelectLink(NavBarItemLink link, bool raise)
        {
            if (link == null || !link.Enabled) return;
            if (LinkSelectionMode == LinkSelectionModeType.OneInControl)
            {
                foreach (NavBarGroup group in _groups)
                {
                    if (group != link.Group) group.SelectedLinkCore = null;
                }
            }
            if (link.Group != null) link.Group.SelectedLinkCore = link;
            Invalidate();
            if (!raise) return;
            // Both events are raised here from the same mouse click, LinkPressed first. In
            // DevExpress, LinkPressed comes when the mouse button goes down, and LinkClicked comes
            // after it is released over the link.
            LinkPressed?.Invoke(this, new NavBarLinkEventArgs(link));
            LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
        }

        private int LinkHeight { get { return Math.Max(22, Font.Height + 10); } }

        private int GroupButtonHeight { get { return Math.Max(28, Font.Height + 14); } }

        /// <summary>Lays out the active group's header and links and the group buttons, remembering what each area holds.</summary>
        private void Arrange()
        {
            _hitAreas.Clear();
            Rectangle client = ClientRectangle;
            List<NavBarGroup> buttons = _groups.Where(g => g.Visible && g.NavigationPaneVisible).ToList();
            int bottom = client.Bottom - buttons.Count * GroupButtonHeight;
            for (int i = 0; i < buttons.Count; i++)
            {
                _hitAreas.Add(new KeyValuePair<Rectangle, object>(new Rectangle(client.X, bottom + i * GroupButtonHeight, client.Width, GroupButtonHeight), buttons[i]));
            }
            NavBarGroup active = ActiveGroup;
            if (active == null) return;
            int y = client.Y + GroupButtonHeight;
            foreach (NavBarItemLink link in active.VisibleItemLinks)
            {
                if (y + LinkHeight > bottom) break;
                _hitAreas.Add(new KeyValuePair<Rectangle, object>(new Rectangle(client.X, y, client.Width, LinkHeight), link));
                y += LinkHeight;
            }
        }

        private object ObjectAt(Point point)
        {
            Arrange();
            foreach (var area in _hitAreas)
            {
                if (area.Key.Contains(point)) return area.Value;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Arrange();
            var cache = new GraphicsCache(e.Graphics);
            e.Graphics.Clear(BackColor.A == 255 ? BackColor : SystemColors.Control);
            NavBarGroup active = ActiveGroup;
            if (active != null)
            {
                var header = new Rectangle(0, 0, Width, GroupButtonHeight);
                var headerAppearance = new AppearanceObject();
                headerAppearance.Assign(active.Appearance);
                var headerInfo = new NavGroupInfoArgs(cache, active, header);
                var headerArgs = new CustomDrawNavBarElementEventArgs(headerInfo, headerAppearance);
                CustomDrawGroupCaption?.Invoke(this, headerArgs);
                if (!headerArgs.Handled)
                {
                    e.Graphics.FillRectangle(SystemBrushes.ControlDark, header);
                    Color fore = headerAppearance.Options.UseForeColor ? headerAppearance.ForeColor : SystemColors.ControlLightLight;
                    TextRenderer.DrawText(e.Graphics, active.Caption, new Font(Font, FontStyle.Bold), new Rectangle(8, 0, Width - 16, header.Height), fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
            foreach (var area in _hitAreas)
            {
                var link = area.Value as NavBarItemLink;
                if (link != null) DrawLink(e.Graphics, cache, link, area.Key);
                var group = area.Value as NavBarGroup;
                if (group != null) DrawGroupButton(e.Graphics, group, area.Key);
            }
        }

        private void DrawLink(Graphics g, GraphicsCache cache, NavBarItemLink link, Rectangle bounds)
        {
            bool selected = link.Group != null && link.Group.SelectedLink == link;
            ObjectState state = !link.Enabled ? ObjectState.Disabled : selected ? ObjectState.Selected : _hot == link ? ObjectState.Hot : ObjectState.Normal;
            var appearance = new AppearanceObject();
            appearance.Assign(Appearance.Item);
            var info = new NavLinkInfoArgs(cache, link, bounds, state);
            var args = new CustomDrawNavBarElementEventArgs(info, appearance);
            CustomDrawLink?.Invoke(this, args);
            if (args.Handled) return;
            Color back = selected ? SystemColors.Highlight : state == ObjectState.Hot ? SystemColors.ControlLight : (appearance.Options.UseBackColor ? appearance.BackColor : BackColor);
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, bounds);
            int x = bounds.X + 8;
            Image image = link.Item.SmallImage;
            if (image != null)
            {
                g.DrawImage(image, new Rectangle(x, bounds.Y + (bounds.Height - 16) / 2, 16, 16));
                x += 22;
            }
            Color fore = !link.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : appearance.Options.UseForeColor ? appearance.ForeColor : ForeColor;
            Font font = appearance.Options.UseFont && appearance.Font != null ? appearance.Font : Font;
            var textBounds = new Rectangle(x, bounds.Y, bounds.Right - x - 4, bounds.Height);
            TextRenderer.DrawText(g, link.Caption, font, textBounds, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private void DrawGroupButton(Graphics g, NavBarGroup group, Rectangle bounds)
        {
            bool active = group == ActiveGroup;
            g.FillRectangle(active ? SystemBrushes.ControlLight : SystemBrushes.Control, bounds);
            g.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
            int x = bounds.X + 8;
            if (group.SmallImage != null)
            {
                g.DrawImage(group.SmallImage, new Rectangle(x, bounds.Y + (bounds.Height - 16) / 2, 16, 16));
                x += 22;
            }
            Color fore = group.Appearance.Options.UseForeColor ? group.Appearance.ForeColor : ForeColor;
            TextRenderer.DrawText(g, group.Caption, active ? new Font(Font, FontStyle.Bold) : Font, new Rectangle(x, bounds.Y, bounds.Right - x - 4, bounds.Height), fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            object hot = ObjectAt(e.Location);
            if (hot != _hot)
            {
                _hot = hot;
                Cursor = hot is NavBarItemLink && ((NavBarItemLink)hot).Enabled ? Cursors.Hand : Cursors.Default;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hot = null;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            ViewInfo.CalcHitInfo(e.Location);
            object target = ObjectAt(e.Location);
            var link = target as NavBarItemLink;
            if (link != null)
            {
                SelectLink(link, true);
                return;
            }
            var group = target as NavBarGroup;
            if (group != null)
            {
                ActiveGroup = group;
                if (LinkSelectionMode == LinkSelectionModeType.OneInGroupAndAllowAutoSelect && group.SelectedLink == null)
                {
                    NavBarItemLink first = group.VisibleItemLinks.FirstOrDefault(l => l.Enabled);
                    if (first != null) SelectLink(first, true);
                }
            }
        }

        /// <summary>The link or group under a point.</summary>
        internal object HitTest(Point point)
        {
            return ObjectAt(point);
        }
    }

    /// <summary>Appearances of a navigation bar's parts.</summary>
    public class NavBarAppearances
    {
        public NavBarAppearances()
        {
            Item = new AppearanceObject();
            GroupHeader = new AppearanceObject();
            Background = new AppearanceObject();
        }

        public AppearanceObject Item { get; private set; }
        public AppearanceObject GroupHeader { get; private set; }
        public AppearanceObject Background { get; private set; }
    }

    public class NavPaneOptions
    {
        public bool ShowOverflowButton { get; set; } = true;
        public bool ShowOverflowPanel { get; set; } = true;
        public bool ShowSplitter { get; set; } = true;
        public bool ShowExpandButton { get; set; } = true;
        public int ExpandedWidth { get; set; }
    }

    /// <summary>A common base of groups and items: caption, image, visibility and appearance.</summary>
    public class NavElement : Component
    {
        private string _caption = string.Empty;
        private bool _visible = true;
        private Image _smallImage;
        private readonly List<AppearanceObject> _appearances = new List<AppearanceObject>();

        public NavElement()
        {
            Appearance = CreateAppearance("Appearance");
        }

        public NavBarControl NavBar { get; internal set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Hint { get; set; }

        public AppearanceObject Appearance { get; private set; }

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value ?? string.Empty;
                RaiseItemChanged();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                RaiseItemChanged();
            }
        }

        public Image SmallImage
        {
            get { return _smallImage; }
            set
            {
                _smallImage = value;
                RaiseItemChanged();
            }
        }

        protected AppearanceObject CreateAppearance(string name)
        {
            var appearance = new AppearanceObject { Name = name };
            appearance.Changed += (s, e) => RaiseItemChanged();
            _appearances.Add(appearance);
            return appearance;
        }

        protected void DestroyAppearance(AppearanceObject appearance)
        {
            if (appearance == null) return;
            _appearances.Remove(appearance);
            appearance.Dispose();
        }

        protected virtual void DestroyAppearances()
        {
            DestroyAppearance(Appearance);
        }

        protected virtual void RaiseItemChanged()
        {
            if (NavBar != null) NavBar.OnLayoutChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) DestroyAppearances();
            base.Dispose(disposing);
        }
    }

    /// <summary>A group of links.</summary>
    public class NavBarGroup : NavElement
    {
        private NavBarItemLink _selectedLink;

        public NavBarGroup()
        {
            ItemLinks = new NavLinkCollection(this);
            NavigationPaneVisible = true;
        }

        public NavBarGroup(string caption)
            : this()
        {
            Caption = caption;
        }

        public NavLinkCollection ItemLinks { get; private set; }

        public bool NavigationPaneVisible { get; set; }

        public List<NavBarItemLink> VisibleItemLinks
        {
            get { return ItemLinks.Where(l => l.Visible && l.Item.Visible).ToList(); }
        }

        public NavBarItemLink SelectedLink
        {
            get { return _selectedLink; }
            set
            {
                if (_selectedLink == value) return;
                if (value != null && NavBar != null) NavBar.SelectLink(value, false);
                else SelectedLinkCore = value;
            }
        }

        internal NavBarItemLink SelectedLinkCore
        {
            set
            {
                _selectedLink = value;
                RaiseItemChanged();
            }
        }

        /// <summary>
        /// Always false in this stub, whereas DevExpress derives it from the group's style and
        /// gives true when the group shows its links as icons.
        /// </summary>
        public bool GetShowAsIconsView()
        {
            return false;
        }
    }

    /// <summary>An item that groups show as links.</summary>
    public class NavBarItem : NavElement
    {
        private bool _enabled = true;

        public NavBarItem()
        {
            Links = new List<NavBarItemLink>();
        }

        public NavBarItem(string caption)
            : this()
        {
            Caption = caption;
        }

        public List<NavBarItemLink> Links { get; private set; }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                RaiseItemChanged();
            }
        }

        public Size GetPrefferedImageSize(Size defaultSize)
        {
            return SmallImage != null ? SmallImage.Size : defaultSize;
        }

    }

    /// <summary>An item's place in a group.</summary>
    public class NavBarItemLink
    {
        private bool _visible = true;

        public NavBarItemLink(NavBarItem item)
        {
            Item = item;
        }

        public NavBarItem Item { get; private set; }

        public NavBarGroup Group { get; internal set; }

        public NavBarControl NavBar { get { return Group != null ? Group.NavBar : Item.NavBar; } }

        public string Caption { get { return Item.Caption; } }

        public bool Enabled { get { return Item.Enabled; } }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (NavBar != null) NavBar.OnLayoutChanged();
            }
        }
    }

    public class NavLinkCollection : IEnumerable<NavBarItemLink>
    {
        private readonly NavBarGroup _group;
        private readonly List<NavBarItemLink> _links = new List<NavBarItemLink>();

        public NavLinkCollection(NavBarGroup group)
        {
            _group = group;
        }

        public int Count { get { return _links.Count; } }

        public NavBarItemLink this[int index] { get { return _links[index]; } }

        public NavBarItemLink Add(NavBarItem item)
        {
            var link = new NavBarItemLink(item) { Group = _group };
            _links.Add(link);
            item.Links.Add(link);
            if (_group.NavBar != null) _group.NavBar.OnLayoutChanged();
            return link;
        }

        public void AddRange(NavBarItemLink[] links)
        {
            foreach (NavBarItemLink link in links)
            {
                link.Group = _group;
                _links.Add(link);
                if (!link.Item.Links.Contains(link)) link.Item.Links.Add(link);
            }
        }

        public void Remove(NavBarItemLink link)
        {
            _links.Remove(link);
            link.Item.Links.Remove(link);
        }

        public void Clear()
        {
            foreach (NavBarItemLink link in _links) link.Item.Links.Remove(link);
            _links.Clear();
        }

        public IEnumerator<NavBarItemLink> GetEnumerator()
        {
            return _links.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class NavGroupCollection : IEnumerable<NavBarGroup>
    {
        private readonly NavBarControl _navBar;
        private readonly List<NavBarGroup> _groups = new List<NavBarGroup>();

        public NavGroupCollection(NavBarControl navBar)
        {
            _navBar = navBar;
        }

        public int Count { get { return _groups.Count; } }

        public NavBarGroup this[int index] { get { return _groups[index]; } }

        public NavBarGroup Add()
        {
            var group = new NavBarGroup();
            Add(group);
            return group;
        }

        public NavBarGroup Add(NavBarGroup group)
        {
            group.NavBar = _navBar;
            _groups.Add(group);
            _navBar.OnLayoutChanged();
            return group;
        }

        public void AddRange(NavBarGroup[] groups)
        {
            foreach (NavBarGroup group in groups) Add(group);
        }

        public bool Contains(NavBarGroup group)
        {
            return _groups.Contains(group);
        }

        public void Remove(NavBarGroup group)
        {
            _groups.Remove(group);
            _navBar.OnLayoutChanged();
        }

        public void Clear()
        {
            _groups.Clear();
            _navBar.OnLayoutChanged();
        }

        public IEnumerator<NavBarGroup> GetEnumerator()
        {
            return _groups.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class NavItemCollection : IEnumerable<NavBarItem>
    {
        private readonly NavBarControl _navBar;
        private readonly List<NavBarItem> _items = new List<NavBarItem>();

        public NavItemCollection(NavBarControl navBar)
        {
            _navBar = navBar;
        }

        public int Count { get { return _items.Count; } }

        public NavBarItem this[int index] { get { return _items[index]; } }

        public NavBarItem Add(NavBarItem item)
        {
            item.NavBar = _navBar;
            _items.Add(item);
            return item;
        }

        public void AddRange(NavBarItem[] items)
        {
            foreach (NavBarItem item in items) Add(item);
        }

        public void Remove(NavBarItem item)
        {
            _items.Remove(item);
            foreach (NavBarGroup group in _navBar.Groups)
            {
                foreach (NavBarItemLink link in group.ItemLinks.Where(l => l.Item == item).ToList()) group.ItemLinks.Remove(link);
            }
        }

        public void Clear()
        {
            foreach (NavBarGroup group in _navBar.Groups) group.ItemLinks.Clear();
            _items.Clear();
        }

        public IEnumerator<NavBarItem> GetEnumerator()
        {
            return _items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class NavBarViewInfoRegistratorCollection : List<BaseViewInfoRegistrator>
    {
    }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; private set; }
    }

    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup group)
        {
            Group = group;
        }

        public NavBarGroup Group { get; private set; }
    }

    public class CustomDrawNavBarElementEventArgs : EventArgs
    {
        public CustomDrawNavBarElementEventArgs(ObjectInfoArgs objectInfo, AppearanceObject appearance)
        {
            ObjectInfo = objectInfo;
            Appearance = appearance;
        }

        public ObjectInfoArgs ObjectInfo { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public GraphicsCache Cache { get { return ObjectInfo.Cache; } }
        public Graphics Graphics { get { return ObjectInfo.Graphics; } }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public enum IndentType { Left, Top, Right, Bottom }

    /// <summary>Creates the view info and painters of one look of the navigation bar.</summary>
    public class BaseViewInfoRegistrator
    {
        public virtual string ViewName { get { return "Default"; } }

        public virtual NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new NavBarViewInfo(navBar);
        }

        public virtual BaseNavLinkPainter CreateLinkPainter(NavBarControl navBar)
        {
            return new BaseNavLinkPainter(navBar);
        }

        public virtual BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar)
        {
            return new BaseNavGroupPainter(navBar);
        }
    }

    public class StandardSkinNavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator
    {
        private readonly string _skinName;

        public StandardSkinNavigationPaneViewInfoRegistrator(string skinName)
        {
            _skinName = skinName;
        }

        public override string ViewName { get { return _skinName; } }

        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new SkinNavigationPaneViewInfo(navBar);
        }

        public override BaseNavLinkPainter CreateLinkPainter(NavBarControl navBar)
        {
            return new SkinNavigationPaneLinkPainter(navBar);
        }

        public override BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar)
        {
            return new SkinNavigationPaneGroupPainter(navBar);
        }
    }

    /// <summary>The computed layout of a navigation bar: group infos, the header and the last hit.</summary>
    public class NavBarViewInfo
    {
        public NavBarViewInfo(NavBarControl navBar)
        {
            NavBar = navBar;
            Groups = new List<NavGroupInfoArgs>();
            HeaderInfo = new ObjectInfoArgs();
            BorderPainter = new ObjectPainter();
            PaintAppearance = new NavBarAppearances();
        }

        public NavBarControl NavBar { get; private set; }

        public List<NavGroupInfoArgs> Groups { get; private set; }

        public ObjectInfoArgs HeaderInfo { get; private set; }

        public ObjectPainter BorderPainter { get; private set; }

        public NavBarAppearances PaintAppearance { get; private set; }

        public int ClientLinkOffsetY { get { return 0; } }

        protected bool ValidHotTracks { get { return true; } }

        public NavBarGroup GetExpandedGroup()
        {
            return NavBar.ActiveGroup;
        }

        /// <summary>
        /// Always 0, because this stub never scrolls a group's links. DevExpress does scroll them
        /// and returns the index of the first link in view.
        /// </summary>
        public int GetGroupTopVisibleLinkIndex(NavBarGroup group)
        {
            return 0;
        }

        protected virtual int CalcGroupsViewInfo(Rectangle bounds)
        {
            Groups.Clear();
            foreach (NavBarGroup group in NavBar.Groups)
            {
                Groups.Add(new NavGroupInfoArgs(null, group, bounds));
            }
            return bounds.Height;
        }

        protected virtual Rectangle CalcClientRectangle(Rectangle bounds)
        {
            return bounds;
        }

        public virtual NavBarHitInfo CreateHitInfo()
        {
            return new NavBarHitInfo(NavBar);
        }

        public virtual NavBarHitInfo CalcHitInfo(Point p)
        {
            NavBarHitInfo hitInfo = CreateHitInfo();
            hitInfo.CalcHitInfo(p, ValidHotTracks);
            return hitInfo;
        }
    }

    public class SkinNavigationPaneViewInfo : NavBarViewInfo
    {
        public SkinNavigationPaneViewInfo(NavBarControl navBar)
            : base(navBar)
        {
        }
    }

    /// <summary>What lies under a point of a navigation bar.</summary>
    public class NavBarHitInfo
    {
        public NavBarHitInfo(NavBarControl navBar)
        {
            NavBar = navBar;
        }

        public NavBarControl NavBar { get; private set; }

        public NavBarItemLink Link { get; protected set; }

        public NavBarGroup Group { get; protected set; }

        public virtual void CalcHitInfo(Point p, bool validHotTracks)
        {
            object target = NavBar.HitTest(p);
            Link = target as NavBarItemLink;
            Group = Link != null ? Link.Group : target as NavBarGroup;
            if (Link != null)
            {
                var info = new NavGroupInfoArgs(null, Link.Group, NavBar.ClientRectangle);
                foreach (NavBarItemLink link in Link.Group.VisibleItemLinks)
                {
                    info.ClientInfo.Links.Add(new NavLinkInfoArgs(null, link, Rectangle.Empty, ObjectState.Normal));
                }
                CalcGroupLinksHitInfo(info, p);
            }
        }

        protected virtual void CalcGroupLinksHitInfo(NavGroupInfoArgs e, Point p)
        {
        }

        protected bool ContainsPoint(Rectangle rectangle, Point p)
        {
            return rectangle.Contains(p);
        }
    }

    public class NavBarNavigationPaneHitInfo : NavBarHitInfo
    {
        public NavBarNavigationPaneHitInfo(NavBarControl navBar)
            : base(navBar)
        {
        }
    }

    /// <summary>A group's header and client area.</summary>
    public class NavGroupInfoArgs : ObjectInfoArgs
    {
        public NavGroupInfoArgs(GraphicsCache cache, NavBarGroup group, Rectangle bounds)
            : base(cache, bounds, ObjectState.Normal)
        {
            Group = group;
            ClientInfo = new NavGroupClientInfoArgs(group);
        }

        public NavBarGroup Group { get; private set; }

        public NavGroupClientInfoArgs ClientInfo { get; private set; }

        public List<NavLinkInfoArgs> Links { get { return ClientInfo.Links; } }
    }

    /// <summary>A group's client area and the links laid out in it.</summary>
    public class NavGroupClientInfoArgs : ObjectInfoArgs
    {
        public NavGroupClientInfoArgs(NavBarGroup group)
        {
            Group = group;
            Links = new List<NavLinkInfoArgs>();
        }

        public NavBarGroup Group { get; private set; }

        public List<NavLinkInfoArgs> Links { get; private set; }

        public Rectangle ClientBounds { get; set; }

        public Rectangle ClientInnerBounds { get; set; }

        public bool InForm { get; set; }

        public void Reset()
        {
            Links.Clear();
            ClientBounds = Rectangle.Empty;
            ClientInnerBounds = Rectangle.Empty;
        }
    }

    /// <summary>A link's parts: image, caption and hit area.</summary>
    public class NavLinkInfoArgs : ObjectInfoArgs
    {
        private Graphics _graphics;

        public NavLinkInfoArgs(GraphicsCache cache, NavBarItemLink link, Rectangle bounds, ObjectState state)
            : base(cache, bounds, state)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; private set; }

        public new Graphics Graphics
        {
            get { return _graphics ?? base.Graphics; }
            set { _graphics = value; }
        }

        public Rectangle ImageRectangle { get; set; }

        public Rectangle CaptionRectangle { get; set; }

        public Rectangle RealCaptionRectangle { get; set; }

        public Rectangle HitRectangle { get; set; }

        public new virtual void Assign(ObjectInfoArgs info)
        {
            base.Assign(info);
            var args = info as NavLinkInfoArgs;
            if (args == null) return;
            Link = args.Link;
            ImageRectangle = args.ImageRectangle;
            CaptionRectangle = args.CaptionRectangle;
            RealCaptionRectangle = args.RealCaptionRectangle;
            HitRectangle = args.HitRectangle;
        }

        public override void OffsetContent(int x, int y)
        {
            base.OffsetContent(x, y);
            ImageRectangle = Offset(ImageRectangle, x, y);
            CaptionRectangle = Offset(CaptionRectangle, x, y);
            RealCaptionRectangle = Offset(RealCaptionRectangle, x, y);
            HitRectangle = Offset(HitRectangle, x, y);
        }

        private static Rectangle Offset(Rectangle r, int x, int y)
        {
            r.Offset(x, y);
            return r;
        }
    }

    /// <summary>Lays out and draws links; the control draws its links itself, so these are the parts the project's painter uses.</summary>
    public class BaseNavLinkPainter : ObjectPainter
    {
        public BaseNavLinkPainter(NavBarControl navBar)
        {
            NavBar = navBar;
        }

        public NavBarControl NavBar { get; private set; }

        public virtual Rectangle CalcObjectBounds(ObjectInfoArgs e)
        {
            return CalcSmallBounds(e, e.Bounds);
        }

        protected virtual Rectangle CalcSmallBounds(ObjectInfoArgs e, Rectangle r)
        {
            var args = e as NavLinkInfoArgs;
            Size text = CalcBestTextSize(e, r.Width);
            r.Height = Math.Max(text.Height + 4, 16);
            if (args != null)
            {
                args.CaptionRectangle = r;
                args.RealCaptionRectangle = r;
                args.HitRectangle = r;
                args.Bounds = r;
            }
            return r;
        }

        protected bool IsItemExists(NavLinkInfoArgs e)
        {
            return e != null && e.Link != null && e.Link.Item != null;
        }

        protected Size CalcImageSize(ObjectInfoArgs e)
        {
            var args = e as NavLinkInfoArgs;
            return IsItemExists(args) && args.Link.Item.SmallImage != null ? new Size(16, 16) : Size.Empty;
        }

        protected int GetImageIndent(ObjectInfoArgs e)
        {
            return 2;
        }

        protected int CalcLinkIndentWithoutImage(int x, NavLinkInfoArgs e)
        {
            return 4;
        }

        protected Size CalcBestTextSize(ObjectInfoArgs e, int width)
        {
            var args = e as NavLinkInfoArgs;
            string caption = IsItemExists(args) ? args.Link.Caption : string.Empty;
            Font font = NavBar.Appearance.Item.Options.UseFont && NavBar.Appearance.Item.Font != null ? NavBar.Appearance.Item.Font : NavBar.Font;
            Size size = TextRenderer.MeasureText(caption, font, new Size(Math.Max(1, width), int.MaxValue), TextFormatFlags.SingleLine);
            return new Size(Math.Min(size.Width, Math.Max(0, width)), size.Height);
        }

        protected NavBarItemLink GetLink(ObjectInfoArgs e)
        {
            var args = e as NavLinkInfoArgs;
            return args != null ? args.Link : null;
        }

        protected AppearanceObject GetLinkAppearance(ObjectInfoArgs e, ObjectState state)
        {
            var appearance = new AppearanceObject();
            appearance.Assign(NavBar.Appearance.Item);
            if (state == ObjectState.Disabled) appearance.ForeColor = SystemColors.GrayText;
            return appearance;
        }

        protected CustomDrawNavBarElementEventArgs CreateDrawArgs(ObjectInfoArgs e)
        {
            return new CustomDrawNavBarElementEventArgs(e, GetLinkAppearance(e, e.State));
        }

        /// <summary>
        /// Empty in this stub, so the painter raises no custom draw event, unlike DevExpress, where
        /// this raises the control's CustomDrawLink for the link.
        /// </summary>
        protected void RaiseDrawLink(CustomDrawNavBarElementEventArgs e)
        {
        }

        /// <summary>
        /// This and the next two methods draw nothing in this stub. In DevExpress they paint the
        /// link's background, its image and caption, and its selection.
        /// </summary>
        protected void DrawLinkBackground(NavLinkInfoArgs e)
        {
        }

        protected void DrawLinkCore(NavLinkInfoArgs e, CustomDrawNavBarElementEventArgs custom)
        {
        }

        protected void DrawLinkSelection(NavLinkInfoArgs e)
        {
        }
    }

    public class SkinNavigationPaneLinkPainter : BaseNavLinkPainter
    {
        public SkinNavigationPaneLinkPainter(NavBarControl navBar)
            : base(navBar)
        {
        }
    }

    /// <summary>Lays out a group; its client painter lays out the group's links.</summary>
    public class BaseNavGroupPainter : ObjectPainter
    {
        public BaseNavGroupPainter(NavBarControl navBar)
        {
            NavBar = navBar;
        }

        public NavBarControl NavBar { get; private set; }

        protected virtual BaseNavGroupClientPainter CreateGroupClientPainter()
        {
            return new BaseNavGroupClientPainter(this);
        }
    }

    public class SkinNavigationPaneGroupPainter : BaseNavGroupPainter
    {
        public SkinNavigationPaneGroupPainter(NavBarControl navBar)
            : base(navBar)
        {
        }
    }

    public class BaseNavGroupClientPainter : ObjectPainter
    {
        public BaseNavGroupClientPainter(BaseNavGroupPainter groupPainter)
        {
            GroupPainter = groupPainter;
        }

        public BaseNavGroupPainter GroupPainter { get; private set; }

        public virtual Rectangle CalcObjectBounds(ObjectInfoArgs e)
        {
            return e.Bounds;
        }

        protected void CalcClientBounds(NavGroupClientInfoArgs e)
        {
            e.ClientBounds = e.Bounds;
        }

        protected void CalcClientInnerBounds(NavGroupClientInfoArgs e)
        {
            Rectangle inner = e.ClientBounds;
            inner.Inflate(-2, -2);
            e.ClientInnerBounds = inner;
        }

        protected int CalcLinkInterval(bool iconsView)
        {
            return iconsView ? 0 : 2;
        }

        protected int CalcClientIndent(NavGroupClientInfoArgs e, IndentType indent)
        {
            return 2;
        }

        protected int CalcGroupClientHeightByClientSize(Size clientSize)
        {
            return clientSize.Height + 4;
        }
    }

    public class SkinNavigationPaneGroupClientPainter : BaseNavGroupClientPainter
    {
        public SkinNavigationPaneGroupClientPainter(BaseNavGroupPainter groupPainter)
            : base(groupPainter)
        {
        }
    }
}

namespace DevExpress.XtraNavBar.Painter
{
    internal static class NamespaceMarker
    {
    }
}
