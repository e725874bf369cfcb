/*
 * Fills the test grid with one row per PosData entry.
 */
using System.Collections.Generic;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Grids;
using CentralServer;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Maps;
using System.Collections;
using System.Windows.Forms;
using Garvanex.Controls.Editors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit.API.Native;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class TestViewModel : GridViewModel<LineGridItem>
    {
        public void SetData(IList<PosData> data)
        {
            // List change events are held back while the list is cleared and refilled, and resume
            // when the using block ends.
            using (Items.SuspendListChangedEvents())
            {
                Items.Clear();

                for (int i = 0; i < data.Count; i++)
                {
                    // Each row receives its zero-based position in the input list.
                    var item = new LineGridItem(data[i], i);
                    Items.Add(item);
                }
            }
        }
    }
}
