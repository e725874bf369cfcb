/*
 * Keeps a DevExpress navigation bar in step with two observable lists of group and item view
 * models, and tracks which item is selected. Bind rebuilds every NavBarGroup and item from the
 * lists, attaches each item to the group it names, and subscribes to each view model's
 * PropertyChanged so that later edits are copied onto the matching control object; Unbind removes
 * those subscriptions. A rebuild runs when the handle is created, when either list changes after
 * that, when ShowGroupsInFooter changes, or on ResumeBind(true), unless SuspendBind is in force.
 * Selection flows both ways. The SelectedItem setter drives the control through SelectItem, and
 * clicks or group switches on the control set SelectedItem; the _isSelectingItem flag keeps the
 * manager's own changes from echoing back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Properties;
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar;

namespace Garvanex.Controls.NavBar
{
    /// <summary>
    /// управляет выбором элемента в навигации
    /// </summary>
    public class GarvanexNavBarManager : PropertyChangedNotifier
    {
        readonly GarvanexNavBarControl _navBar;
		readonly ObservableCollection<INavBarGroup> _groups = new ObservableCollection<INavBarGroup>();
        readonly ObservableCollection<INavBarItem> _items = new ObservableCollection<INavBarItem>();
        /// <summary>
        /// Holds one entry per PropertyChanged subscription made by Bind, so Unbind can detach
        /// exactly those handlers before the next rebuild or when the handle is destroyed.
        /// </summary>
        readonly List<ObjectEvent> _handelrs = new List<ObjectEvent>( );
        /// <summary>
        /// While this is true, Bind returns at once; SuspendBind sets it and ResumeBind clears it.
        /// </summary>
        bool _isBindSuspended;
        /// <summary>
        /// Set while the manager itself moves the control's selection. LinkPressed and
        /// ActiveGroupChanged raised by those moves are then ignored instead of being fed back into
        /// SelectedItem.
        /// </summary>
        bool _isSelectingItem;
        private bool _isShowGroupsInFooter;
        INavBarItem _selectedItem;

        #region события

        /// <summary>
        /// Происходит перед выбором нового элемента
        /// </summary>
        public event EventHandler<NavBarItemChangingEventArgs>  SelectedItemChanging;

        #endregion
                #region конструктор

        /// <summary>
        /// инициализирует экземпляр
        /// </summary>
        /// <param name="navBar"></param>
        public GarvanexNavBarManager(GarvanexNavBarControl navBar)
        {
            _navBar = navBar;
            _navBar.ActiveGroupChanged += CustomNavBarControl_ActiveGroupChanged;
            _navBar.LinkPressed += CustomNavBarControl_LinkPressed;
            _navBar.HandleCreated += CustomNavBarControl_HandleCreated;
            _navBar.HandleDestroyed += CustomNavBarControl_HandleDestroyed;
            _groups.CollectionChanged += _groups_CollectionChanged;
            _items.CollectionChanged += _items_CollectionChanged;
            // The field starts as false, so this assignment counts as a change and calls Bind.
            // Bind does not wait for a handle, but both lists are empty here, so it only clears
            // the control's items and groups.
            ShowGroupsInFooter = true;
        }

        #endregion
                #region public

        /// <summary>
        /// выбранный элемент
        /// </summary>
        [UsedImplicitly]
        public INavBarItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Subscribers see the old and new item and may set Cancel to veto the change. The
                // event fires before anything else is checked, even when the new value equals the
                // current one.
                NavBarItemChangingEventArgs args = new NavBarItemChangingEventArgs { OldValue = _selectedItem, NewValue = value, };
                OnSelectedItemChanging(args);

                if( args.Cancel )
                    return;

                // A non-null item that SelectItem cannot place on the control, because its group
                // or link is not found, is rejected and the old item is kept. Null skips this
                // step, so clearing the selection leaves the control's own selected link as it
                // was.
                if( value != null && !SelectItem( value ) )
                    return;

                // When SetField returns false, neither notification below is raised.
                if( !SetField(ref _selectedItem, value) )
                    return;

                OnPropertyChanged(()=>SelectedItem);
                // Value is derived from the selected item, so it is announced together with it.
                OnPropertyChanged(()=>Value);
            }
        }

        /// <summary>
        /// значение выбранного элемента
        /// </summary>
        [UsedImplicitly]
        public object Value
        {
            get
            {
                if( _selectedItem == null )
                    return null;
                return _selectedItem.Value;
            }
            set
            {
                // Looks up the NavigationItems entry whose Value equals the new value.
                // SingleOrDefault throws if two items share that value, and a value with no match
                // gives null, which clears the selection.
                if( !Equals(value, Value) )
                    SelectedItem = value == null
                                     ? null
                                     : _items.SingleOrDefault(x => Equals(x.Value, value));
            }
        }
		

        /// <summary>
        /// Коллекция видимых элементов в навигации
        /// </summary>
        public Collection<INavBarItem> NavigationItems
        {
		    get
		    {
			    return _items;
		    }
        }


        /// <summary>
        /// Коллекция групп в навигации
        /// </summary>
        public Collection<INavBarGroup> NavigationGroups
        {
		    get
		    {
			    return _groups;
		    }
        }

        /// <summary>
        /// Отвязывает навигацию
        /// </summary>
        void Unbind()
        {
            foreach( var handler in _handelrs )
                handler.NotifyPropertyChanged.PropertyChanged -= handler.PropertyChangedEventHandler;
            _handelrs.Clear();
        }


        /// <summary>
        /// перерасчитывает макет при заполнении коллекции объектов или свойств
        /// </summary>
        private void Bind()
        {
            // A suspended rebuild is dropped, not queued, so ResumeBind(true) is needed to catch
            // up.
            if( _isBindSuspended )
                return;

        	// Detaches the handlers from the previous build first, so view models that stay in the
        	// lists are not subscribed twice.
        	Unbind();

            using( _navBar.NoLayout(true) )
            {
                _navBar.Items.Clear();
                _navBar.Groups.Clear();

                // Maps each group view model to the control group built for it, so items can be
                // attached through their Group reference. Adding the same view model twice to
                // NavigationGroups makes Add throw.
                Dictionary<INavBarGroup, NavBarGroup> groups = new Dictionary<INavBarGroup, NavBarGroup>();
                foreach( var item in _groups )
                {
                    NavBarGroup group = new NavBarGroup
                    {
                            Tag = item,
                            NavigationPaneVisible = _isShowGroupsInFooter,
                    };
                    _navBar.Groups.Add(group);
                    UpdateGroup(group, item);
                    groups.Add(item, group);

                    // The lambda captures this iteration's group, so a later property change on
                    // the view model updates only that NavBarGroup.
                    PropertyChangedEventHandler handler =
                            (sender, args) =>
                            UpdateGroup( group, (INavBarGroup)sender );
                    item.PropertyChanged += handler;
                    _handelrs.Add(new ObjectEvent(item, handler) );
                }

                foreach( var item in _items )
                {
                    GarvanexNavBarItem naviItem = new GarvanexNavBarItem
                    {
                            Tag = item,
                    };
                    _navBar.Items.Add(naviItem);
                    // The item's Group must be one of NavigationGroups. A group missing from that
                    // list makes the dictionary lookup throw, and so does a null Group.
                    NavBarGroup group = groups[item.Group];
                    group.ItemLinks.Add(naviItem);
                    UpdateItem(naviItem, item);

                    PropertyChangedEventHandler handler =
                            (sender, args) =>
                            UpdateItem( naviItem, (INavBarItem)sender );
                    item.PropertyChanged += handler;
                    _handelrs.Add(new ObjectEvent(item, handler) );
                }
                // Gives each group a default link, the first one that is visible and enabled,
                // while the flag keeps the resulting control events from changing SelectedItem.
                _isSelectingItem = true;
                foreach( NavBarGroup group in _navBar.Groups )
                {
                    var item = group.ItemLinks.FirstOrDefault(x => x.Item.Visible && x.Item.Enabled);
                    if( item != null )
                        group.SelectedLink = item;
                }
                _isSelectingItem = false;
                // The field is cleared directly rather than through the setter. No
                // SelectedItemChanging or PropertyChanged is raised after a rebuild, even though
                // the previous selection is dropped.
                _selectedItem = null;
            }
        }

        private void UpdateGroup(NavBarGroup group, INavBarGroup source)
        {
            group.Caption = source.Text;
            group.SmallImage = source.Image;
            group.Visible = source.IsVisible;
            // A null ForeColor resets the color and turns UseForeColor off, so the default
            // appearance color applies.
            group.Appearance.ForeColor = source.ForeColor ?? Color.Empty;
            group.Appearance.Options.UseForeColor = source.ForeColor != null;
        }

        private void UpdateItem(GarvanexNavBarItem item, INavBarItem source)
        {
            // A changed item has its text wrapped in the resource format string; otherwise the
            // text is used as is.
            item.Caption = source.IsChanged ? string.Format(Resources.Strings_ChangedCaptionFormat, source.Text) : source.Text;
            item.SmallImage = source.Image;
            item.Visible = source.IsVisible;
            item.Enabled = source.IsEnabled;
            item.ShowNotification = source.IsNotificationVisible;
            item.Notification = source.Notification;

            // Captured so the manager's current selection can be put back on the control once this
            // item's properties are applied.
            INavBarItem item2 = SelectedItem;

            // Every link of the item follows the view model's visibility, not only the item
            // itself.
            foreach (NavBarItemLink link in item.Links)
            {
                link.Visible = source.IsVisible;
            }

            // A disabled item always uses UiGlobals.DisabledTextColor and ignores the view model's
            // ForeColor.
            if (item.Enabled)
            {
                item.Appearance.ForeColor = source.ForeColor ?? Color.Empty;
                item.Appearance.Options.UseForeColor = source.ForeColor != null;
            }
            else
            {
                item.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                item.Appearance.Options.UseForeColor = true;
            }

            // Only the control's selection is reapplied; the manager's selection stays as it is
            // and no SelectedItemChanging or PropertyChanged is raised for the same item.
            if (item2 != null)
                SelectItem(item2);
        }

        #endregion
                #region внутренние методы

        /// <summary>
        /// Handle destruction removes the subscriptions and handle creation rebuilds everything.
        /// The view models therefore hold no handlers from this manager while the control has no
        /// handle.
        /// </summary>
        private void CustomNavBarControl_HandleDestroyed(object sender, EventArgs e)
        {
            Unbind( );
        }

        private void CustomNavBarControl_HandleCreated(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// отключает автоматический перерасчет параметров, до установки false 
        /// </summary>
        public void SuspendBind()
        {
            _isBindSuspended = true;
        }

        /// <summary>
        /// устанавливает режим перерасчета в false, если bind равен true, то перерасчитывает макет
        /// </summary>
        public void ResumeBind(bool bind)
        {
            // Suspension is cleared even when bind is false, and changes made while suspended stay
            // off the control until the next rebuild.
            _isBindSuspended = false;
            if( bind )
                Bind();
        }

        private void CustomNavBarControl_LinkPressed(object sender, NavBarLinkEventArgs e)
        {
            if( _isSelectingItem )
                return;

            // HitInfo is refreshed only on link presses. It is null unless the bar's view info is
            // the Garvanex navigation-pane type.
            var viewInfo = _navBar.ViewInfo as GarvanexSkinNavigationPaneViewInfo;
            HitInfo = viewInfo != null ? viewInfo.HitInfo : null;
            // Goes through the setter, so SelectedItemChanging subscribers can cancel the press.
            SelectedItem = (INavBarItem)e.Link.Item.Tag;
        }

        /// <summary>
        /// возвращает свойства навигации под курсором мыши
        /// </summary>
        public GarvanexNavBarNavigationPaneHitInfo HitInfo { get; private set; }

        private void CustomNavBarControl_ActiveGroupChanged(object sender, NavBarGroupEventArgs e)
        {
            if( _isSelectingItem )
                return;

            if( e.Group == null )
                return;

            // Uses the link the newly active group already has selected. A group with no selected
            // link leaves SelectedItem unchanged.
            NavBarItemLink link = e.Group.SelectedLink;
            if( link == null )
                return;

            SelectedItem = (INavBarItem)link.Item.Tag;
        }

        private void _items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // List changes made before the handle exists are not applied here; the rebuild on
            // HandleCreated picks them all up.
            if( _navBar.IsHandleCreated )
                Bind();
        }
		
        private void _groups_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if( _navBar.IsHandleCreated )
                Bind();
        }

        /// <summary>
        /// Выбирает элемент в панели навигации
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool SelectItem(INavBarItem item)
        {
            try
            {
                _isSelectingItem = true;
                // Finds the control group tagged with the item's group by reference comparison;
                // SingleOrDefault throws if two groups carry the same tag. The property is then
                // read back to test whether a group was found.
                _navBar.ActiveGroup = _navBar.Groups.SingleOrDefault(x => x.Tag == item.Group);
                if( _navBar.ActiveGroup == null )
                    return false;
                // Selects the link tagged with this item by reference; the result is judged by
                // reading SelectedLink back.
                _navBar.ActiveGroup.SelectedLink = _navBar.ActiveGroup.ItemLinks.SingleOrDefault(x => x.Item.Tag == item);
                
                //видимость/активность элемента в навигации не меняется, в списке могут быть 
                // группы без выбранного элемента. 
                //это задача вызывающего кода
                return _navBar.ActiveGroup.SelectedLink!=null;
            }
            finally
            {
                // Reset in finally so that an exception from the lookups cannot leave the control
                // events ignored for good.
                _isSelectingItem = false;
            }
        }

        #endregion

                #region шторка

        /// <summary>
        /// Отображать группы на скрытой части NavBar
        /// </summary>
        [UsedImplicitly]
        public bool ShowGroupsInFooter
        {
            get
            {
                return _isShowGroupsInFooter;
            }
            set
            {
                // Each NavBarGroup takes this flag only when it is created, so a change needs a
                // full rebuild to reach existing groups.
                if( _isShowGroupsInFooter != value )
                {
                    _isShowGroupsInFooter = value;
                    Bind();
                }
            }
        }

        #endregion
                #region service

        /// <summary>
        /// Pairs a view model with the exact handler Bind attached to it, so Unbind can detach that
        /// same delegate instance.
        /// </summary>
        private class ObjectEvent
        {
            public ObjectEvent(INotifyPropertyChanged @object, PropertyChangedEventHandler handler)
            {
                NotifyPropertyChanged = @object;
                PropertyChangedEventHandler = handler;
            }

            public INotifyPropertyChanged NotifyPropertyChanged { get; private set; }

            public PropertyChangedEventHandler PropertyChangedEventHandler { get; private set; }
        }

        private void OnSelectedItemChanging(NavBarItemChangingEventArgs e)
        {
            // Copied to a local before the null check, so a handler removed between the check and
            // the call cannot cause a call on null.
            EventHandler<NavBarItemChangingEventArgs> handler = SelectedItemChanging;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
