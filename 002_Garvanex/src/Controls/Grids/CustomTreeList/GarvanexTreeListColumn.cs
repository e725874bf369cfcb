/*
 * Tree list column with filtering and auto filtering turned off. Its caption is shown in upper
 * case unless ForceUpperCaseCaption is explicitly false.
 */
namespace Garvanex.Controls.Grids.CustomTreeList {
    using System;
    using System.ComponentModel;
    using DevExpress.Utils;
    using DevExpress.XtraTreeList.Columns;
    using Infrastructure.Bindings;

    public class GarvanexTreeListColumn : TreeListColumn {
        private bool? _forceUpperCaseCaption;

        public GarvanexTreeListColumn() {
            OptionsFilter.AllowFilter = false;
            OptionsFilter.AllowAutoFilter = false;
        }

        public override string Caption {
            get {
                if (base.Caption == null)
                    return base.Caption;
                // Only an explicit false keeps the stored casing. Both null and true upper-case
                // the caption, so "Name" reads "NAME".
                if (ForceUpperCaseCaption.HasValue && !ForceUpperCaseCaption.Value)
                    return base.Caption;
                return base.Caption.ToUpper();
            }
            set { base.Caption = value; }
        }

        [DefaultValue(null)]
        public bool? ForceUpperCaseCaption {
            get { return _forceUpperCaseCaption; }
            set {
                // Changed is raised only when SetField reports a new value, so assigning the same
                // value sends no change notification.
                if (PropertyChangedNotifier.SetField(ref _forceUpperCaseCaption, value))
                    base.Changed();
            }
        }
    }
}
