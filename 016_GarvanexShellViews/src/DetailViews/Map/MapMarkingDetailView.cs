/*
 * Hosts an image map editor as a detail page and connects it to MapMarkingDetailViewModel. The
 * constructor builds the editor, takes its controller and hooks controller and resource events.
 * OnLoad then binds the view model, hands its scene to the controller, loads the background image
 * into render resources and fits the view. When the host initialises resources, bitmaps for the
 * controller's scene and the stored background image are loaded into them. The first touch on the
 * map marks the view model touched, and view model image or state changes reload the background or
 * refresh the controller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Map;
using Garvanex.D2D;
using static Garvanex.D2D.BetterWfHost;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.ImageMap;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Maps;

namespace Garvanex.Shell.Views.DetailViews.Map
{
    public partial class MapMarkingDetailView : DetailPageView
    {
        private readonly ImageMapMapEditorController _controller;
        private BinaryData _backgroundBinaryData;
        private MapMarkingDetailViewModel _viewModel;

        public MapMarkingDetailView()
        {
            InitializeComponent();

            _mapEditor.Initialize(Globals.ImageMapDataFactory, new Garvanex.D2D.Maps.ImageMap.MapEditorFactory());
            // The cast throws InvalidCastException if the editor's controller is not an
            // ImageMapMapEditorController.
            _controller = (ImageMapMapEditorController)_mapEditor.MapWfHost.Controller;

            _controller.Touched += Controller_Touched;
            _controller.ItemsCollectionUpdated += Controller_ItemsCollectionUpdated;

            _mapEditor.MapWfHost.InitializingResources += MapWfHost_InitializingResources;
            _mapEditor.ResourcesUpdated += ResourcesUpdated;

            // Each marker type is made visible only when its matching feature is in
            // Globals.Features.
            _mapEditor.Items[MapItemType.CameraMarker].Visible = Globals.Features.Contains(Feature.CameraEvents);
            _mapEditor.Items[MapItemType.EventMarker].Visible = Globals.Features.Contains(Feature.MapEvents);
            _mapEditor.Items[MapItemType.PtzMarker].Visible = Globals.Features.Contains(Feature.Ptz);
            _mapEditor.Items[MapItemType.GpioEvent].Visible = Globals.Features.Contains(Feature.GpioEvents);

        }

        public override object ViewModel
        {
            get
            {
                return _viewModel;
            }

            set
            {
                // Assigning any other view model type throws InvalidCastException. BindViewModel
                // dereferences _viewModel, so it must be set before the control loads.
                _viewModel = (MapMarkingDetailViewModel)value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // In design mode both base OnLoad and binding are skipped.
            if (DesignMode)
            {
                return;
            }

            base.OnLoad(e);

            BindViewModel();
        }

        
        private void BindViewModel()
        {
            _viewModel.ImageChanged += ViewModel_ImageChanged;
            _viewModel.StateChanged += ViewModel_StateChanged;
            
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = _viewModel});
            // MapWfHost_InitializingResources reads the controller's Data, so the scene is handed
            // over before resources are rebuilt and before Fit.
            _controller.SetData(_viewModel.ImageMapScene);
            UpdateResources(true);
            _controller.Fit();
        }

        private void Controller_ItemsCollectionUpdated(object sender, EventArgs e)
        {
            UpdateResources(false);
        }

        private void Controller_Touched(object sender, EventArgs e)
        {
            // Unsubscribing means only the first touch after construction calls SetTouched.
            _controller.Touched -= Controller_Touched;
            _viewModel.SetTouched();
        }

        private void MapWfHost_InitializingResources(object sender, InitializingResourcesEventArgs e)
        {
            // Bitmaps are gathered from a clone of the controller's current scene together with
            // the stored background image, if there is one.
            ImageMapData scene = (ImageMapData)((Controller<ImageMapData>)_controller).Data.Clone();
            // With no background the list passed on is null, not empty.
            var list = _backgroundBinaryData != null ? new[] {_backgroundBinaryData}.ToList() : null;
            var bitmaps = Garvanex.Maps.Utils.GetBitmapSources(scene, (MapResources) e.Resources, list, UiGlobals.BitmapCache);
            ((MapResources) e.Resources).UpdateBitmaps(e.RenderTarget, bitmaps);
        }

        private void ResourcesUpdated(object sender, EventArgs e)
        {
            UpdateResources(false);
        }

        /// <summary>
        /// When true, the stored background is rebuilt from ImageData; this happens on bind and on
        /// image change. When false, host resources are reinitialised with the existing background,
        /// as after item collection or editor resource changes. For example, ImageData with
        /// LongLength 0 leaves _backgroundBinaryData null.
        /// </summary>
        private void UpdateResources(bool updatebackground)
        {
            if (updatebackground)
            {
                _backgroundBinaryData = _viewModel.ImageData.LongLength > 0
                                            ? new BinaryData {Data = _viewModel.ImageData, Name = "BackgroundImage"}
                                            : null;
            }

            _mapEditor.MapWfHost.InitializeResources();
        }

        private void ViewModel_ImageChanged(object sender, EventArgs e)
        {
            UpdateResources(true);

            // The view model resizes the scene before raising ImageChanged, so Fit works against
            // the new dimensions.
            _controller.Fit();
        }

        private void ViewModel_StateChanged(object sender, EventArgs e)
        {
            // A state change only asks the controller to update; resources are not rebuilt.
            _mapEditor.MapWfHost.Controller.Update();
        }
    }
}
