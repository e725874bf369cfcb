using System.Collections.Generic;
using Garvanex.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Grids;
using CentralServer;
using Garvanex.Resources;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Maps;
using Garvanex.Maps.Data;
using System.Collections;
using System.Windows.Forms;
using Garvanex.Controls.Editors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit.API.Native;
using Garvanex.Controls.Core;
using Garvanex.Shell.Views.DetailViews.MapEditor.Buttons;
using Garvanex.Controls.RichText;
using Garvanex.Infrastructure.Bindings.Validation;
using Garvanex.Helpers.PathTreeNodeHelpers;
using Garvanex.Diagnostics;
using Garvanex.Controls.Commands;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class TestViewModel : GridViewModel<LineGridItem>
    {
        /// <summary>
        /// Replaces every row with one per data entry, passing its position i. An empty list leaves
        /// the grid empty.
        /// </summary>
        public void SetData(IList<PosData> data)
        {
            // List-change events are held back so the grid refreshes once, not on every Clear and
            // Add.
            using (Items.SuspendListChangedEvents())
            {
                Items.Clear();

                for (int i = 0; i < data.Count; i++)
                {
                    var item = new LineGridItem(data[i], i);
                    Items.Add(item);
                }
            }
        }
    }
}
