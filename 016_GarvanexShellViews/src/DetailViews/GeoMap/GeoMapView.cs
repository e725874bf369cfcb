/*
 * Registers the GeoMap's Details page and sets a GeoMapViewModel as the view's model.
 */
using System;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.GeoMap
{
    public partial class GeoMapView : CsObjectView
    {
        #region Public Constructors

        public GeoMapView()
        {
            InitializeComponent();
            ViewInfos.Add(
                PageViewType.Details,
                new ViewInfo
                {
                    Text = Properties.Resources.MapView_Text,
                    Image = ImageHelper.GetImage16(ImageType.Dashboard),
                    Activator = () => new ViewWrapper()
                    {
                        View = new MapDetailView()
                        {
                            ViewModel = new MapDetailViewModel(),
                            Margin = new System.Windows.Forms.Padding(0),
                        },
                        Caption = Garvanex.Shell.Properties.Resources.MapView_Caption,
                    }
                });

            var viewModel = new GeoMapViewModel();
            ViewModel = viewModel;
        }
        #endregion
    }
}
