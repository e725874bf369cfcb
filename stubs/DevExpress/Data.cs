// Stand-in for the DevExpress WinForms suite: DevExpress.Data (sort orders, unbound column types, filter criteria).
using System;
using System.Collections.Generic;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(System.ComponentModel.CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }
        public System.ComponentModel.CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Data.Filtering
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.Linq
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.Linq.Helpers
{
    internal static class NamespaceMarker
    {
    }
}
