/*
 * Provides a map editor control with three parts: a strip of draggable labels, one for each map
 * item type except Background, a map surface that accepts drops, and a property grid. The
 * constructor builds the labels and their drag cursors, and Initialize must then be called once to
 * attach the data factory and the map controller and to hook up every event. Dragging a label
 * sends the enum name as text. The map parses that name back, checks it against the allowed types
 * and has the factory create the item at the drop point. Controller updates pick what the grid
 * shows, grid edits are pushed back through Touch and RequestUpdate, and changes in the shown
 * properties raise ResourcesUpdated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid.Events;
using BorderStyles = DevExpress.XtraEditors.Controls.BorderStyles;

namespace Garvanex.Controls.Map
{
    public class GarvanexGeoMapEditor : GarvanexXtraUserControl
    {
        public GarvanexGeoMapEditor()
        {
            InitializeComponent();
            // Items must exist before CreateButtons fills it, because the loop below reads it
            // through GetAllowedItemTypes.
            Items = new Dictionary<MapItemType, LabelControl>();
            CreateButtons();

            // A type without a bitmap gets no cursor, so label_GiveFeedback keeps the default drag
            // cursor for it.
            foreach (var mapItemType in GetAllowedItemTypes())
            {
                var bitmap = GetBitmapForItem(mapItemType);
                if (bitmap != null)
                {
                    var bitmapIcon = new BitmapIcon(bitmap);
                    ControlBindings.Register(bitmapIcon);
                    var cursor = new Cursor(bitmapIcon.Icon.Handle);
                    ControlBindings.Register(cursor);
                    _cursors[mapItemType] = cursor;
                }
            }
        }

        /// <summary>
        /// Until this runs, _mapController is null and no drag, grid or delete handlers are
        /// attached. A second call throws because MapDataFactory is already set. The guard only
        /// checks that property, so a first call with a null factory would not block a later call.
        /// </summary>
        public void Initialize(IMapDataFactory dataFactory, IFactory objectFactory)
        {
            if (MapDataFactory != null)
            {
                throw new Exception("Already initialized");
            }

            MapDataFactory = dataFactory;
            _map.MapWfHost.Initiaize(objectFactory);
            // The cast throws InvalidCastException if the host's controller does not implement
            // IMapEditorController.
            _mapController = (IMapEditorController)_map.MapWfHost.Controller;

            _mapController.Updated += _mapController_Updated;

            _topPanel.AllowDrop = true;
            _map.AllowDrop = true;
            _map.DragDrop += _map_DragDrop;
            _map.DragEnter += _map_DragEnter;
            _map.DragLeave += _map_DragLeave;
            _map.DragOver += _map_DragOver;

            _propertyGrid.CellValueChanged += _propertyGrid_CellValueChanged;
            _propertyGrid.ValidatingEditor += OnValidatingEditor;
            _delete.Click += _delete_Click;
        }

        public BetterWfHost MapWfHost
        {
            get { return _map.MapWfHost; }
        }
        private IMapEditorController _mapController;

        void _delete_Click(object sender, EventArgs e)
        {
            _mapController.RemoveSelectedItems();
        }

        protected void OnValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            
        }

        void _propertyGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Touch and RequestUpdate both run while the controller's lock is held, and the lock
            // is released when the using block ends.
            using (_mapController.Lock())
            {
                _mapController.Touch();
                _mapController.RequestUpdate();
            }
        }

        /// <summary>
        /// The grid shows the first selected item, or the map data when nothing is selected. For
        /// example, with two items selected only the first is shown.
        /// </summary>
        void _mapController_Updated(object sender, EventArgs e)
        {
            IUiPropertiesProvider provider = null;
            if (_mapController.SelectedItems.Count > 0)
            {
                provider = _mapController.SelectedItems[0];
            }

            if (provider == null)
            {
                provider = _mapController.MapData;
            }
  
            // If the grid already shows properties owned by the same provider, it only repaints.
            // Otherwise it fetches a new properties object and moves the Updated subscription from
            // the old object to the new one, so only the shown object raises ResourcesUpdated.
            if (_propertyGrid.SelectedObject != null && ((IUiProperties)_propertyGrid.SelectedObject).Owner == provider)
            {
                _propertyGrid.Refresh();
            }
            else
            {
                var props = provider.GetUiProperties(sender);
                _propertyGrid.SelectedObject = props;
                _propertyGrid.BestFit();
                if (_uiProperties != null)
                {
                    _uiProperties.Updated -= UiPropertiesUpdated;
                }

                _uiProperties = props;
                _uiProperties.Updated += UiPropertiesUpdated;
            }

            // Delete is enabled only when at least one item is selected.
            _delete.Enabled = _mapController.SelectedItems.Count > 0;
        }

        void UiPropertiesUpdated(object sender, EventArgs args)
        {
            OnResourcesUpdated();
        }

        public event EventHandler ResourcesUpdated;

        private void _map_DragOver(object sender, DragEventArgs e)
        {
            MapItemType mapItemType;
            // Data that is not an allowed item type leaves e.Effect unchanged.
            if (
                TryGetMapItemType(e.Data, out mapItemType) && GetAllowedItemTypes().Contains(
                    mapItemType))
            {
                // The event reports screen coordinates, so they are converted to map client
                // coordinates before the hit test. Copy is offered only where HitTest accepts the
                // point.
                var point = _map.PointToClient(new Point(e.X, e.Y));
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

        /// <summary>
        /// Enum.IsDefined with a string compares member names exactly and is case-sensitive. So
        /// "Camera" parses, while "camera" and numeric text such as "1" do not.
        /// </summary>
        private bool TryGetMapItemType(IDataObject dataObject, out MapItemType mapItemType)
        {
            if (dataObject.GetDataPresent(DataFormats.Text))
            {
                var text = (string)dataObject.GetData(DataFormats.Text);
                if (Enum.IsDefined(typeof(MapItemType), text))
                {
                    mapItemType = (MapItemType)Enum.Parse(typeof(MapItemType), text);
                    return true;
                }
            }

            mapItemType = default(MapItemType);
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
            // The drop repeats the type check but not the HitTest. If the factory returns null,
            // nothing is added.
            if (TryGetMapItemType(e.Data, out mapItemType) && GetAllowedItemTypes().Contains(mapItemType))
            {
                var item = MapDataFactory.CreateMapItem(_mapController.MapData, mapItemType);
                if (item != null)
                {
                    var point = _map.PointToClient(new Point(e.X, e.Y));
                    _mapController.AddItem(item, point);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IMapDataFactory MapDataFactory { get; set; }

        /// <summary>
        /// Tag holds the MapItemType assigned in CreateButtons. Setting UseDefaultCursors to false
        /// keeps the item's icon cursor in place while the drag lasts.
        /// </summary>
        private void label_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            var labelControl = (LabelControl)sender;
            var mapItemType = (MapItemType)labelControl.Tag;
            Cursor cursor;
            if (_cursors.TryGetValue(mapItemType, out cursor))
            {
                Cursor.Current = cursor;
                e.UseDefaultCursors = false;
            }
        }

        private void label_MouseDown(object sender, MouseEventArgs e)
        {
            var sourceControl = (LabelControl)sender;
            // The payload is the enum name as text, which is the form TryGetMapItemType parses
            // back.
            sourceControl.DoDragDrop(sourceControl.Tag.ToString(), DragDropEffects.Copy);
        }

        private readonly IDictionary<MapItemType, Cursor> _cursors = new Dictionary<MapItemType, Cursor>();

        /// <summary>
        /// Each label is tagged with its MapItemType and stored in Items under that type.
        /// Background gets no label, so it can never be dragged or allowed.
        /// </summary>
        private void CreateButtons()
        {
            var types = Enum.GetValues(typeof(MapItemType)).Cast<MapItemType>();

            foreach (var mapItemType in types)
            {
                if (mapItemType != MapItemType.Background)
                {
                    var label = new GarvanexLabel();
                    label.Appearance.Image = GetBitmapForItem(mapItemType);
                    label.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelLabelStyle2;
                    label.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Default;
                    label.ImageAlignToText = ImageAlignToText.LeftCenter;
                    label.Margin = new Padding(5);
                    label.MinimumSize = new Size(0, 30);
                    label.Name = "_add_" + mapItemType;
                    label.AutoSizeMode = LabelAutoSizeMode.Default;
                    label.Tag = mapItemType;
                    // The size is computed after the image and style are set and before scaling to
                    // this container.
                    label.Size = label.CalcBestSize();
                    label.ScaleToContainer(this);
                    label.ApplyControlStyle();

                    garvanexFlowLayoutPanel1.Controls.Add(label);
                    label.MouseDown += label_MouseDown;
                    label.GiveFeedback += label_GiveFeedback;
                    Items.Add(mapItemType, label);
                }
            }
        }

        /// <summary>
        /// A new list is built on every call. Hiding or disabling a label in Items removes its type
        /// from drag-over and drop handling.
        /// </summary>
        public IList<MapItemType> GetAllowedItemTypes()
        {
            return Items.Where(x => x.Value.Visible && x.Value.Enabled).Select(x => x.Key).ToList();
        }

        public IDictionary<MapItemType, LabelControl> Items { get; private set; }

        /// <summary>
        /// Any type without a case returns null, which leaves its label without an image and
        /// without a drag cursor.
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
                default:
                    return null;
            }
        }

        /// <summary>
        /// The handler is copied to a local first, so a concurrent unsubscribe cannot null it
        /// between the check and the call.
        /// </summary>
        protected virtual void OnResourcesUpdated()
        {
            var handler = ResourcesUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarvanexGeoMapEditor));
            this._topPanel = new System.Windows.Forms.Panel();
            this._topTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._delete = new Garvanex.Controls.Controls.GarvanexIconButton();
            this.garvanexFlowLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._map = new Garvanex.Controls.Map.GarvanexMap();
            this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._splitter = new Garvanex.Controls.Controls.GarvanexSplitterControl();
            this._rightTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._propertyGrid = new Garvanex.Controls.Grids.CustomPropertyGrid.GarvanexPropertyGridControl();
            this._propertiesLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.garvanexLine2 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._topPanel.SuspendLayout();
            this._topTableLayout.SuspendLayout();
            this._rightTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).BeginInit();
            this._bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _topPanel
            // 
            this._topPanel.AutoSize = true;
            this._topPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topPanel.Controls.Add(this._topTableLayout);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(595, 50);
            this._topPanel.TabIndex = 3;
            // 
            // _topTableLayout
            // 
            this._topTableLayout.AutoSize = true;
            this._topTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topTableLayout.ColumnCount = 2;
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._topTableLayout.Controls.Add(this._delete, 1, 0);
            this._topTableLayout.Controls.Add(this.garvanexFlowLayoutPanel1, 0, 0);
            this._topTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle2;
            this._topTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._topTableLayout.Location = new System.Drawing.Point(0, 0);
            this._topTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._topTableLayout.Name = "_topTableLayout";
            this._topTableLayout.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._topTableLayout.RowCount = 1;
            this._topTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.Size = new System.Drawing.Size(595, 50);
            this._topTableLayout.TabIndex = 2;
            // 
            // _delete
            // 
            this._delete.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.DisabledImage")));
            this._delete.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.HoverImage")));
            this._delete.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.Image")));
            this._delete.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.PressedImage")));
            this._delete.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelButtonStyle2;
            this._delete.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            this._delete.DialogResult = System.Windows.Forms.DialogResult.None;
            this._delete.Image = global::Garvanex.Images.icon_16_delete;
            this._delete.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._delete.Inflate = 0;
            this._delete.IsRounded = false;
            this._delete.Location = new System.Drawing.Point(539, 10);
            this._delete.Margin = new System.Windows.Forms.Padding(5);
            this._delete.MinimumSize = new System.Drawing.Size(0, 30);
            this._delete.Name = "_delete";
            this._delete.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._delete.Size = new System.Drawing.Size(41, 30);
            this._delete.TabIndex = 2;
            // 
            // garvanexFlowLayoutPanel1
            // 
            this.garvanexFlowLayoutPanel1.AutoSize = true;
            this.garvanexFlowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.garvanexFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.garvanexFlowLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.garvanexFlowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.garvanexFlowLayoutPanel1.Name = "garvanexFlowLayoutPanel1";
            this.garvanexFlowLayoutPanel1.Size = new System.Drawing.Size(524, 40);
            this.garvanexFlowLayoutPanel1.TabIndex = 3;
            // 
            // _map
            // 
            this._map.Dock = System.Windows.Forms.DockStyle.Fill;
            this._map.IsScrollbarsVisible = false;
            this._map.Location = new System.Drawing.Point(0, 51);
            this._map.Margin = new System.Windows.Forms.Padding(0);
            this._map.Name = "_map";
            this._map.Size = new System.Drawing.Size(595, 495);
            this._map.TabIndex = 5;
            // 
            // garvanexLine1
            // 
            this.garvanexLine1.AutoSize = true;
            this.garvanexLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.garvanexLine1.LineWidth = 1;
            this.garvanexLine1.Location = new System.Drawing.Point(0, 50);
            this.garvanexLine1.Name = "garvanexLine1";
            this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this.garvanexLine1.Size = new System.Drawing.Size(595, 1);
            this.garvanexLine1.TabIndex = 7;
            // 
            // _splitter
            // 
            this._splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this._splitter.Location = new System.Drawing.Point(595, 0);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(1, 556);
            this._splitter.TabIndex = 2;
            this._splitter.TabStop = false;
            // 
            // _rightTableLayout
            // 
            this._rightTableLayout.ColumnCount = 1;
            this._rightTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._rightTableLayout.Controls.Add(this._propertyGrid, 0, 1);
            this._rightTableLayout.Controls.Add(this._propertiesLabel, 0, 0);
            this._rightTableLayout.Dock = System.Windows.Forms.DockStyle.Right;
            this._rightTableLayout.Location = new System.Drawing.Point(596, 0);
            this._rightTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._rightTableLayout.Name = "_rightTableLayout";
            this._rightTableLayout.RowCount = 2;
            this._rightTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._rightTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._rightTableLayout.Size = new System.Drawing.Size(306, 556);
            this._rightTableLayout.TabIndex = 6;
            // 
            // _propertyGrid
            // 
            this._propertyGrid.AutoGenerateRows = true;
            this._propertyGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGrid.Location = new System.Drawing.Point(0, 40);
            this._propertyGrid.Margin = new System.Windows.Forms.Padding(0);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this._propertyGrid.OptionsView.AutoScaleBands = true;
            this._propertyGrid.OptionsView.FixedLineWidth = 1;
            this._propertyGrid.OptionsView.MinRowAutoHeight = 30;
            this._propertyGrid.OptionsView.ShowHorzLines = false;
            this._propertyGrid.OptionsView.ShowRootCategories = false;
            this._propertyGrid.OptionsView.ShowVertLines = false;
            this._propertyGrid.Size = new System.Drawing.Size(306, 516);
            this._propertyGrid.TabIndex = 1;
            // 
            // _propertiesLabel
            // 
            this._propertiesLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelLabelStyle2;
            this._propertiesLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            this._propertiesLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._propertiesLabel.Location = new System.Drawing.Point(5, 5);
            this._propertiesLabel.Margin = new System.Windows.Forms.Padding(5);
            this._propertiesLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._propertiesLabel.Name = "_propertiesLabel";
            this._propertiesLabel.Size = new System.Drawing.Size(70, 30);
            this._propertiesLabel.TabIndex = 2;
            this._propertiesLabel.Text = "Properties";
            // 
            // _bottomPanel
            // 
            this._bottomPanel.AutoSize = true;
            this._bottomPanel.Controls.Add(this._bottomTableLayout);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPanel.Location = new System.Drawing.Point(0, 546);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(595, 10);
            this._bottomPanel.TabIndex = 9;
            this._bottomPanel.Visible = false;
            // 
            // _bottomTableLayout
            // 
            this._bottomTableLayout.AutoSize = true;
            this._bottomTableLayout.ColumnCount = 1;
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._bottomTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle2;
            this._bottomTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomTableLayout.Location = new System.Drawing.Point(0, 0);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            this._bottomTableLayout.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._bottomTableLayout.RowCount = 1;
            this._bottomTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._bottomTableLayout.Size = new System.Drawing.Size(595, 10);
            this._bottomTableLayout.TabIndex = 5;
            // 
            // garvanexLine2
            // 
            this.garvanexLine2.AutoSize = true;
            this.garvanexLine2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.garvanexLine2.LineWidth = 1;
            this.garvanexLine2.Location = new System.Drawing.Point(0, 545);
            this.garvanexLine2.Name = "garvanexLine2";
            this.garvanexLine2.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this.garvanexLine2.Size = new System.Drawing.Size(595, 1);
            this.garvanexLine2.TabIndex = 8;
            this.garvanexLine2.Visible = false;
            // 
            // GarvanexGeoMapEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.garvanexLine2);
            this.Controls.Add(this._map);
            this.Controls.Add(this._bottomPanel);
            this.Controls.Add(this.garvanexLine1);
            this.Controls.Add(this._topPanel);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._rightTableLayout);
            this.Name = "GarvanexGeoMapEditor";
            this.Size = new System.Drawing.Size(902, 556);
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._topTableLayout.ResumeLayout(false);
            this._topTableLayout.PerformLayout();
            this._rightTableLayout.ResumeLayout(false);
            this._rightTableLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).EndInit();
            this._bottomPanel.ResumeLayout(false);
            this._bottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// This is the properties object currently shown in the grid and subscribed to for Updated.
        /// It is null until the first controller update.
        /// </summary>
        private IUiProperties _uiProperties;
        private System.ComponentModel.IContainer components;
        private GarvanexPropertyGridControl _propertyGrid;
        private GarvanexSplitterControl _splitter;
        private Panel _topPanel;
        private GarvanexMap _map;
        private GarvanexTableLayoutPanel _rightTableLayout;
        private GarvanexTableLayoutPanel _topTableLayout;
        private UserControls.GarvanexLine garvanexLine1;
        private GarvanexLabel _propertiesLabel;
        /// <summary>
        /// This field is protected, unlike the other controls, so derived editors can reach the
        /// delete button.
        /// </summary>
        protected GarvanexIconButton _delete;
        private GarvanexFlowLayoutPanel garvanexFlowLayoutPanel1;
        private Panel _bottomPanel;
        private GarvanexTableLayoutPanel _bottomTableLayout;
        private UserControls.GarvanexLine garvanexLine2;
    }
}
