/*
 * Defines a single-select grid for picking device models. It has an unbound 16-wide first column,
 * then vendor and title text columns, each 200 wide, that sort with the shared default string
 * comparer. ModelSelectorView inherits all of this unchanged and adds no members. Both classes get
 * their columns from the constructor, so every instance is set up the same way.
 */
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Data;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Common
{
    public class ModelSelectorViewBase : GridSelectorViewBase<DeviceModelWrapper>
    {
        public ModelSelectorViewBase()
        {

            // Columns appear in the order they are added. The first one has no property selector,
            // so its cell values are not read from a DeviceModelWrapper property.
            GridViewBinder
                .AddColumn(c => c
                                    .NewColumn(GridColumnType.Text, Resources.ModelSelectorViewBase_UnboundColumnType_Caption, 16,
                                               DevExpress.Data.UnboundColumnType.Object))
                .AddColumn(c => c
                                    .NewColumn<DeviceModelWrapper, string>(GridColumnType.Text,
                                                                           Resources.ModelSelectorViewBase_VendorColumn_Caption, 200,
                                                                           x => x.Vendor)
                                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c
                                    .NewColumn<DeviceModelWrapper, string>(GridColumnType.Text,
                                                                           Resources.ModelSelectorViewBase_TitleColumn_Caption, 200,
                                                                           x => x.Title)
                                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer));

            // Captions are capitalized after every column has been added.
            _gridView.SingleSelect().CapitalizeColumnCaptions();
        }
    }

    public class ModelSelectorView : ModelSelectorViewBase
    {
    }
}
