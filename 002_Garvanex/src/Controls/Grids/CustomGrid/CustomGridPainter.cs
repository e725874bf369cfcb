using DevExpress.XtraGrid.Views.Grid.Drawing;

namespace Garvanex.Controls.Grids.CustomGrid
{
    /// <summary>
    /// Grid painter bound to GarvanexGridView; adds no drawing of its own.
    /// </summary>
    public class CustomGridPainter : GridPainter
    {
        public CustomGridPainter(GarvanexGridView view)
            : base(view)
        {
        }
    }
}
