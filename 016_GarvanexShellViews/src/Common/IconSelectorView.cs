/*
 * Lists every icon tag of the selector as a row with a 30-pixel image and the name of its image
 * kind, both worked out from the tag by IconSelectorViewModel.GetImageType.
 */
using System.Drawing;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// The built-in icons in a grid: each icon and its name.
    /// </summary>
    public class IconSelectorView : GridSelectorViewBase<string>
    {
        public IconSelectorView()
        {
            // The text column shows the enum name of the kind, not the raw tag such as "_3".
            GridViewBinder
                .AddColumn(c => c.NewColumn<string, Image>(GridColumnType.Image, null, 30,
                    DevExpress.Data.UnboundColumnType.Object, x => UiGlobals.ImageStore16[IconSelectorViewModel.GetImageType(x)]))
                .AddColumn(c => c.NewColumn<string, string>(GridColumnType.Text, Properties.Resources.GridColumn_Caption_Empty, 200,
                    DevExpress.Data.UnboundColumnType.String, x => IconSelectorViewModel.GetImageType(x).ToString()));
        }
    }
}
