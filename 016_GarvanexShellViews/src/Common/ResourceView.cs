/*
 * Lists resources in a command grid with four columns in this order: image, title, id and type.
 */
using CentralServer;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Common
{
    public class ResourceView : CommandGridSelectorView<IResource>
    {
        public ResourceView()
        {
            // The image, id and type columns come from the base class. Only the title column is
            // built here, reading IResource.Title and sorting with the shared default string
            // comparer.
            GridViewBinder
                .AddColumn(_imageColumn)
                .AddColumn(c => c
                                    .NewColumn<IResource, string>(GridColumnType.Text,
                                                                  Resources.ResourceView_TitleColumn_Caption, 200,
                                                                  x => x.Title)
                                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(_idColumn)
                .AddColumn(_typeColumn);
        }
    }
}
