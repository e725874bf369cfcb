/*
 * Grid selector for external user groups. The constructor adds one auto-typed Title column, 200
 * wide, filled from each group's Title, and limits the grid to selecting one row at a time.
 */
using System;
using CentralServer;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Data;
using Garvanex.Shell.Properties;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Views.Common;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Shell.Views.DetailViews.UserGroupLdap {

    public class ExternalUserGroupGridSelectorView : GridSelectorViewBase<CentralServer.ExternalUserGroup> {

        public ExternalUserGroupGridSelectorView() {
            GridViewBinder.AddColumn(c => c.NewColumn<ExternalUserGroup, String>(GridColumnType.Auto, "Title", 200, x => x.Title));
            _gridView.SingleSelect();
        }
    }
}
