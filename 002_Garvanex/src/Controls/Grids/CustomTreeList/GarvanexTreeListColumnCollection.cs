using DevExpress.XtraTreeList.Columns;

namespace Garvanex.Controls.Grids.CustomTreeList {
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;

    public class GarvanexTreeListColumnCollection : TreeListColumnCollection {
        public GarvanexTreeListColumnCollection(DevExpress.XtraTreeList.TreeList owner) : base(owner) {
        }

        /// <summary>
        /// Makes every column created through the collection a GarvanexTreeListColumn, so the
        /// caption casing applies.
        /// </summary>
        protected override TreeListColumn CreateColumn() {
            return new GarvanexTreeListColumn();
        }
    }
}
