using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace Garvanex.Controls.Grids.CustomGrid {
    /// <summary>
    /// Supplies the view, view info, handler and painter under one view name; each factory casts
    /// the incoming view to GarvanexGridView, so it throws InvalidCastException for any other view
    /// type.
    /// </summary>
    public class CustomGridViewInfoRegistrator : GridInfoRegistrator {
        public override string ViewName {
            // This name is the key the grid uses to match views to this registrator, so it must
            // stay unique among registered views.
            get { return "GarvanexGridView"; }
        }

        public override BaseView CreateView(GridControl grid) {
            return new GarvanexGridView(grid);
        }

        public override BaseViewInfo CreateViewInfo(BaseView view) {
            return new CustomGridViewInfo((GarvanexGridView) view);
        }

        public override BaseViewHandler CreateHandler(BaseView view) {
            return new CustomGridHandler((GarvanexGridView) view);
        }

        public override BaseViewPainter CreatePainter(BaseView view) {
            return new CustomGridPainter((GarvanexGridView) view);
        }
    }
}
