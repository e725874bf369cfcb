/*
 * Hosts a geomap editor for placing and editing map items and keeps it in step with a
 * GeoMapMarkingDetailViewModel. The constructor points the controller's OSM data at the server's
 * geomap URL, wires controller and host events, and shows item types only when their feature is
 * enabled. On load, BindViewModel hands the view model's scene to the controller. Each rebuild of
 * the host's resources reloads bitmaps, slippy map data and the attribution size from that scene.
 * The first touch on the map marks the view model as touched, which is what makes the page count
 * as changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Map;
using Garvanex.D2D;
using static Garvanex.D2D.BetterWfHost;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Data;
using Garvanex.Maps;
using SharpDX;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace Garvanex.Shell.Views.DetailViews.GeoMap
{
    public partial class GeoMapMarkingDetailView : DetailPageView
    {
        #region Fields

        private readonly GeoMapMapEditorController _controller;

        private GeoMapMarkingDetailViewModel _viewModel;
        #endregion

        #region Public Constructors

        public GeoMapMarkingDetailView()
        {
            InitializeComponent();

            _mapEditor.Initialize(Globals.GeoMapDataFactory, new MapEditorFactory());

            string geomapUrl = Globals.CurrentSession.DataManager.Do(x => x.GetGeoMapUrl());

            _controller = (GeoMapMapEditorController)_mapEditor.MapWfHost.Controller;
            _controller.OsmData.BaseUrl = geomapUrl;
            
            _controller.Touched += Controller_Touched;
            _controller.ItemsCollectionUpdated += Controller_ItemsCollectionUpdated;
            _controller.ItemClicked += ControllerItemClicked;
            _controller.ItemMouseOver += _controller_ItemMouseOver;

            _mapEditor.MapWfHost.InitializingResources += MapWfHost_InitializingResources;
            _mapEditor.ResourcesUpdated += ResourcesUpdated;

            // Each item type stays hidden unless its feature is enabled; map images, for example,
            // need Feature.MapImage.
            _mapEditor.Items[MapItemType.MapImage].Visible = Globals.Features.Contains(Feature.MapImage);
            _mapEditor.Items[MapItemType.MapLabelPoint].Visible = Globals.Features.Contains(Feature.MapItemCounterDependent);
            _mapEditor.Items[MapItemType.MapLabelArea].Visible = Globals.Features.Contains(Feature.CounterGroupOnMaps);
            _mapEditor.Items[MapItemType.PolygonGeoPoint].Visible = Globals.Features.Contains(Feature.ProjectPath);
        }
        #endregion

        #region Public Properties

        public override object ViewModel
        {
            get { return _viewModel; }
            // The cast throws if a view model of any other type is assigned.
            set { _viewModel = (GeoMapMarkingDetailViewModel)value; }
        }

        private void _controller_ItemMouseOver(object sender, GeoMapMapEditorController.ItemEventArgs e)
        {
            // The hand cursor marks attributions as clickable, matching ControllerItemClicked,
            // which opens their links.
            if (e.MapItem is Attribution)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion

        #region Methods

        private void ControllerItemClicked(object sender, GeoMapMapEditorController.ItemEventArgs e)
        {
            // Any exception while checking or opening the link is caught and dropped, so a failed
            // launch does not leave this event handler.
            try
            {
                var attribution = e.MapItem as Attribution;
                if (attribution == null)
                    return;
                if (string.IsNullOrWhiteSpace(attribution.Link))
                    return;
                Uri linkUri;
                // Only absolute http or https links go on; a relative path or another scheme such
                // as file returns without opening anything.
                if (!Uri.TryCreate(attribution.Link, UriKind.Absolute, out linkUri) || (linkUri.Scheme != Uri.UriSchemeHttp && linkUri.Scheme != Uri.UriSchemeHttps))
                    return;
                System.Diagnostics.Process.Start(attribution.Link);
            }
            catch (Exception ex)
            {
            }
        }

        private void Controller_ItemsCollectionUpdated(object sender, EventArgs e)
        {
            UpdateResources();
        }
        protected override void OnLoad(EventArgs e)
        {
            // In the designer, both the base load and view-model binding are skipped.
            if (DesignMode) return;

            base.OnLoad(e);
            BindViewModel();
        }

        private void BindViewModel()
        {
            _viewModel.StateChanged += ViewModel_StateChanged;
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = _viewModel });

            // SetData has to precede UpdateResources, because MapWfHost_InitializingResources
            // reads _controller.Data when resources are rebuilt.
            _controller.SetData(_viewModel.GeoGeoMapScene);
            _controller.Reset();

            UpdateResources();
        }

        private void UpdateResources()
        {
            _mapEditor.MapWfHost.InitializeResources();
        }

        private void ResourcesUpdated(object sender, EventArgs e)
        {
            UpdateResources();
        }

        private void Controller_Touched(object sender, EventArgs e)
        {
            // Unsubscribes at once, so only the first touch on this view reaches the view model.
            _controller.Touched -= Controller_Touched;

            _viewModel.SetTouched();
        }

        private void ViewModel_StateChanged(object sender, EventArgs e)
        {
            _mapEditor.MapWfHost.Controller.Update();
        }

        private void MapWfHost_InitializingResources(object sender, InitializingResourcesEventArgs e)
        {
            GeoMapData data = _controller.Data;

            // Bitmaps for the scene come through the shared bitmap cache and are then bound to the
            // event's render target.
            var bitmaps = Garvanex.Maps.Utils.GetBitmapSources(data, (MapResources)e.Resources, null, Garvanex.Controls.UiGlobals.BitmapCache);
            var resources = (MapResources)e.Resources;
            resources.UpdateBitmaps(e.RenderTarget, bitmaps);
            resources.SlippyMapData = _controller.OsmData;

            // The attribution item takes its size from the measured text layout, so it matches the
            // text as drawn.
            if (data.Attribution != null)
                data.Attribution.RealSize = new Size2F(resources.AttributionTextLayout.Metrics.Width, resources.AttributionTextLayout.Metrics.Height);
        }
        #endregion
    }
}
