/*
 * A concrete, parameterless selector view that adds nothing to CategorizedModelSelectorViewBase,
 * so its grid columns, grouping by category and group-row captions all come from the base
 * constructor.
 */
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

using Garvanex.Controls.Grids;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids;
using Garvanex.Controls.Grids.Heplers;


namespace Garvanex.Shell.Views.Common
{
    public class CategorizedModelSelectorView : CategorizedModelSelectorViewBase
    {
        // Constructors ---------------------------------------------------------
        public CategorizedModelSelectorView()
        { }
    }
}
