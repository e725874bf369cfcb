/*
 * Hosts a map editor with a strip of draggable labels, one per item type except Background, which
 * are built in the constructor. Dragging a label onto the map creates an item through the data
 * factory and places it at the drop point. Initialize must run once before use, because it
 * connects the map host's controller and attaches every UI handler. On each controller Updated,
 * the property grid shows the first selected item's UI properties, or the map data when nothing is
 * selected, and grid edits are pushed back to the controller. Updated events from the shown
 * properties object are re-raised as ResourcesUpdated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid.Events;

namespace Garvanex.Controls.Map
{
    public partial class GarvanexImageMapEditor : Controls.GarvanexXtraUserControl
    {
        /// <summary>
        /// Set only in Initialize, and every handler that uses it is attached there too, so none of
        /// them runs before it exists.
        /// </summary>
        private IMapEditorController _mapController;
        /// <summary>
        /// Properties object now shown in the grid, kept so its Updated subscription can be removed
        /// when the grid switches to another object.
        /// </summary>
        private IUiProperties _uiProperties;
        /// <summary>
        /// Drag cursors, one for each allowed item type that has a bitmap.
        /// </summary>
        private readonly IDictionary<MapItemType, Cursor> _cursors = new Dictionary<MapItemType, Cursor>();

        public GarvanexImageMapEditor()
        {
            InitializeComponent();
            Items = new Dictionary<MapItemType, LabelControl>();
            CreateButtons();
            // This must follow CreateButtons, since GetAllowedItemTypes reads Items; types without
            // a bitmap get no cursor and drag with the default cursors.
            foreach (var itemType in GetAllowedItemTypes())
            {
                Bitmap bitmap = GetBitmapForItem(itemType);
                if (bitmap != null)
                {
                    var bitmapIcon = new BitmapIcon(bitmap);
                    ControlBindings.Register(bitmapIcon);
                    var cursor = new Cursor(bitmapIcon.Icon.Handle);
                    ControlBindings.Register(cursor);
                    _cursors[itemType] = cursor;
                }
            }
        }

        /// <summary>
        /// A second call throws because MapDataFactory is already set, but a null dataFactory
        /// leaves it null, so a later call would not throw. The controller is read from the host
        /// only after the host is initialized with objectFactory.
        /// </summary>
        public void Initialize(IMapDataFactory dataFactory, IFactory objectFactory)
        {
            if (MapDataFactory != null)
            {
                throw new Exception("Already initialized");
            }
            MapDataFactory = dataFactory;
            _map.MapWfHost.Initiaize(objectFactory);
            _mapController = (IMapEditorController)_map.MapWfHost.Controller;
            _mapController.Updated += _mapController_Updated;
            _topPanel.AllowDrop = true;
            _map.AllowDrop = true;
            _map.DragDrop += _map_DragDrop;
            _map.DragEnter += _map_DragEnter;
            _map.DragLeave += _map_DragLeave;
            _map.DragOver += _map_DragOver;
            _resetButton.Click += _resetButton_Click;
            _fitButton.Click += _fitButton_Click;
            _propertyGrid.CellValueChanged += _propertyGrid_CellValueChanged;
            _propertyGrid.ValidatingEditor += OnValidatingEditor;
            _delete.Click += _delete_Click;
        }

        public BetterWfHost MapWfHost
        {
            get { return _map.MapWfHost; }
        }

        /// <summary>
        /// Removes all selected items; the button is enabled only when the last Updated saw at
        /// least one selection.
        /// </summary>
        private void _delete_Click(object sender, EventArgs e)
        {
            _mapController.RemoveSelectedItems();
        }

        protected void OnValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
        }

        /// <summary>
        /// Marks the controller changed and requests a redraw while its lock is held; the using
        /// block releases the lock even if either call throws.
        /// </summary>
        private void _propertyGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            using (_mapController.Lock())
            {
                _mapController.Touch();
                _mapController.RequestUpdate();
            }
        }

        /// <summary>
        /// If the grid already shows properties owned by the chosen object, it only refreshes.
        /// Otherwise it asks the object for a new properties object, with the controller as sender,
        /// and moves the Updated subscription to it. For example, with two items selected the first
        /// is shown, and clearing the selection switches the grid to the map data.
        /// </summary>
        private void _mapController_Updated(object sender, EventArgs e)
        {
            var lastSelected = _mapController.SelectedItems.Count > 0
                                   ? (IUiPropertiesProvider) _mapController.SelectedItems[0]
                                   : _mapController.MapData;
            // A null first selection also falls back to the map data.
            if (lastSelected == null)
                lastSelected = _mapController.MapData;
            IUiPropertiesProvider item = lastSelected;
            if (_propertyGrid.SelectedObject != null &&
                ((IUiProperties) _propertyGrid.SelectedObject).Owner == item)
            {
                _propertyGrid.Refresh();
            }
            else
            {
                IUiProperties props = item.GetUiProperties(sender);
                _propertyGrid.SelectedObject = props;
                _propertyGrid.BestFit();
                if (_uiProperties != null)
                {
                    _uiProperties.Updated -= UiPropertiesUpdated;
                }
                _uiProperties = props;
                _uiProperties.Updated += UiPropertiesUpdated;
            }
            _delete.Enabled = _mapController.SelectedItems.Count > 0;
        }

        private void UiPropertiesUpdated(object sender, EventArgs args)
        {
            OnResourcesUpdated();
        }

        public event EventHandler ResourcesUpdated;

        private void _fitButton_Click(object sender, EventArgs e)
        {
            _mapController.Fit();
        }

        private void _resetButton_Click(object sender, EventArgs e)
        {
            _mapController.Reset();
        }

        /// <summary>
        /// Copy is offered only when the payload names an allowed type and the point, converted
        /// from screen to map client coordinates, passes the controller's HitTest. For any other
        /// payload, Effect is left unchanged.
        /// </summary>
        private void _map_DragOver(object sender, DragEventArgs e)
        {
            MapItemType mapItemType;
            if (TryGetMapItemType(e.Data, out mapItemType))
            {
                if (GetAllowedItemTypes().Contains(mapItemType))
                {
                    Point point = _map.PointToClient(new Point(e.X, e.Y));
                    if (_mapController.HitTest(point))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only text that exactly matches a defined member name; Enum.IsDefined is
        /// case-sensitive, so "Camera" passes and "camera" fails. On failure the out value is
        /// Background, which has no label and so is never allowed.
        /// </summary>
        private bool TryGetMapItemType(IDataObject dataObject, out MapItemType mapItemType)
        {
            if (dataObject.GetDataPresent(DataFormats.Text))
            {
                var name = (string) dataObject.GetData(DataFormats.Text);
                if (Enum.IsDefined(typeof (MapItemType), name))
                {
                    mapItemType = (MapItemType) Enum.Parse(typeof (MapItemType), name);
                    return true;
                }
            }
            mapItemType = MapItemType.Background;
            return false;
        }

        private void _map_DragLeave(object sender, EventArgs e)
        {
        }

        private void _map_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void _map_DragDrop(object sender, DragEventArgs e)
        {
            MapItemType mapItemType;
            if (TryGetMapItemType(e.Data, out mapItemType))
            {
                // The type is checked again at drop time because the allowed set follows the
                // labels' current Visible and Enabled state.
                if (GetAllowedItemTypes().Contains(mapItemType))
                {
                    MapItem mapItem = MapDataFactory.CreateMapItem(_mapController.MapData, mapItemType);
                    // The factory may return null, in which case nothing is added.
                    if (mapItem != null)
                    {
                        Point point = _map.PointToClient(new Point(e.X, e.Y));
                        _mapController.AddItem(mapItem, point);
                    }
                }
            }
        }

        /// <summary>
        /// Also serves as the already-initialized flag for Initialize; it is hidden from the
        /// designer, so only code sets it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMapDataFactory MapDataFactory { get; set; }

        /// <summary>
        /// While a label is dragged, shows that type's cursor if one was built; otherwise the
        /// default drag cursors stay.
        /// </summary>
        private void label_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            var label = (LabelControl) sender;
            var type = (MapItemType) label.Tag;
            Cursor cursor;
            if (_cursors.TryGetValue(type, out cursor))
            {
                Cursor.Current = cursor;
                e.UseDefaultCursors = false;
            }
        }

        private void label_MouseDown(object sender, MouseEventArgs e)
        {
            var label = (LabelControl) sender;
            // The payload is the type's name as text, which is the form TryGetMapItemType parses
            // back.
            label.DoDragDrop((string) label.Tag.ToString(), DragDropEffects.Copy);
        }

        /// <summary>
        /// Labels are added to the top flow panel in enum order. Each label's Tag holds its type,
        /// which the mouse-down and feedback handlers read back.
        /// </summary>
        private void CreateButtons()
        {
            IEnumerable<MapItemType> values = Enum.GetValues(typeof (MapItemType)).Cast<MapItemType>();
            foreach (MapItemType itemType in values)
            {
                if (itemType != MapItemType.Background)
                {
                    GarvanexLabel button = new GarvanexLabel();
                    button.Appearance.Image = GetBitmapForItem(itemType);
                    button.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelLabelStyle2;
                    button.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Default;
                    button.ImageAlignToText = ImageAlignToText.LeftCenter;
                    button.Margin = new Padding(5);
                    button.MinimumSize = new Size(0, 30);
                    button.Name = "_add_" + itemType;
                    button.AutoSizeMode = LabelAutoSizeMode.Default;
                    button.Tag = itemType;
                    button.Size = button.CalcBestSize();
                    Ui.ScaleToContainer(button, this);
                    Ui.ApplyControlStyle(button);
                    garvanexFlowLayoutPanel1.Controls.Add(button);
                    button.MouseDown += label_MouseDown;
                    button.GiveFeedback += label_GiveFeedback;
                    Items.Add(itemType, button);
                }
            }
        }

        /// <summary>
        /// Returns the keys whose label reports Visible and Enabled at this moment, so hiding or
        /// disabling a label removes that type from drag and drop.
        /// </summary>
        public IList<MapItemType> GetAllowedItemTypes()
        {
            return Items.Where(x => x.Value.Visible && x.Value.Enabled).Select(x => x.Key).ToList();
        }

        public IDictionary<MapItemType, LabelControl> Items { get; private set; }

        /// <summary>
        /// Background and any type not listed here return null, so their labels get no image and no
        /// drag cursor.
        /// </summary>
        private Bitmap GetBitmapForItem(MapItemType mapItemType)
        {
            switch (mapItemType)
            {
                case MapItemType.Camera:
                    return Images.icon_16_devices;
                case MapItemType.MapLink:
                    return Images.icon_16_maps;
                case MapItemType.UserButton:
                    return Images.icon_16_user_button;
                case MapItemType.SharedLayout:
                    return Images.icon_16_layouts;
                case MapItemType.Door:
                    return Images.icon_16_door;
            }
            return null;
        }

        /// <summary>
        /// The handler is copied to a local first, so the null check and the call use the same
        /// delegate.
        /// </summary>
        protected virtual void OnResourcesUpdated()
        {
            EventHandler handler = ResourcesUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
