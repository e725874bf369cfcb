using System.Windows.Forms;

using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions {
    partial class ResourcePermissionTreeListView {
        #region Methods

        private sealed class PermissionTreeListNode : TreeListNode {
            private readonly PermissionGridItem _permissionGridItem;

            public PermissionTreeListNode(int id, TreeListNodes owner)
                : base(id, owner)
            {
                _permissionGridItem = (PermissionGridItem)owner.TreeList.GetDataRecordByNode(this);
                CheckState = _permissionGridItem.IsSelected ? CheckState.Checked : CheckState.Unchecked;
            }

            public PermissionGridItem PermissionGridItem
            {
                get
                {
                    return _permissionGridItem;
                }
            }

            public override CheckState CheckState
            {
                get
                {
                    return base.CheckState;
                }
                set
                {
                    if (value == CheckState.Indeterminate) {
                        value = CheckState.Checked;
                    }

                    if (base.CheckState == value) {
                        return;
                    }

                    base.CheckState = value;

                    _permissionGridItem.IsSelected = Checked;
                }
            }
        }
        #endregion
    }
}
