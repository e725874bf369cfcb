/*
 * Hosts a read-only, single-select grid of IResource rows with four columns (type icon, type name,
 * id and title) and filters those rows against a search string. The constructor builds the columns
 * through a GridViewBinder and hooks two grid events: one fills the unbound icon and id cells, the
 * other turns a double click on a row into the ItemDoubleClick event. Search stores the criteria
 * in the binder, and the binder's row-visibility callback, GetIsRowVisible, tests each resource's
 * title, id and type name against the binder's search words. Key presses can be forwarded to the
 * inner grid through the input-performer methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls;
using Garvanex.Shell.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using CentralServer;

namespace Garvanex.Shell.Views.Common
{
    public partial class ResourceGridControl : DevExpress.XtraEditors.XtraUserControl, ISearchable, IInputEventPerformer
    {
        #region Members

        private readonly GridViewBinder _gridViewBinder;
        private readonly GridViewHandler _gridViewHandler;
        private readonly GridColumnBinder _idColumn;
        private readonly GridColumnBinder _imageColumn;

        #endregion
        #region Constructors
        public ResourceGridControl()
        {
            InitializeComponent();
            // DefaultUi runs before the binder and handler wrap the view, so the column setup and
            // the Readonly/MultiSelect chain below are applied on top of the default look.
            GridView.DefaultUi();

            _gridViewBinder = new GridViewBinder(GridView);
            _gridViewHandler = new GridViewHandler(GridView);

            //Image column
            _imageColumn = _gridViewBinder.NewColumn(GridColumnType.SimpleHtmlText, null, 30, DevExpress.Data.UnboundColumnType.Integer)
                .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                .SetFixedWidth()
                .Search(false)
                .Do(
                    x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName((IResource o) => o.Type)
                    );

            //Id column
            _idColumn = _gridViewBinder.NewColumn<int>(GridColumnType.Number, Properties.Resources.ResourceGridControl_UnboundColumnId_Caption, 75, DevExpress.Data.UnboundColumnType.Integer)
                .FormatWith(Globals.Formatters.IdFormatter)
                .Do(x => { x.GridColumn.Visible = Settings.Default.ShowIds; });

            //Type column
            _gridViewBinder
                .AddColumn(_imageColumn)
                .AddColumn((c) => { return c.NewColumn<IResource, ResourceType>(GridColumnType.Number, Properties.Resources.ResourceGridControl_TypeColumn_Caption, 200, x => x.Type).FormatWith(x => ServerModelHelpers.GetCsObjectInfo((CentralServer.CSObjectTypes)x).Name).AlignText(DevExpress.Utils.HorzAlignment.Near); })
                .AddColumn(_idColumn)
                .AddColumn((c) => { return c.NewColumn<IResource, string>(GridColumnType.Number, Properties.Resources.ResourceGridControl_TitleColumn_Caption, 200, x => x.Title).CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText); })
                .SetRowVisibility(GetIsRowVisible);

            GridView.Readonly()
                .MultiSelect(false)
                .CapitalizeColumnCaptions()
                .ColumnAutoWidth(true);

            GridView.CustomUnboundColumnData += _gridView_CustomUnboundColumnData;
            GridView.DoubleClick += _gridView_DoubleClick;

        }
        #endregion
        #region Providers

        public GridViewBinder GridViewBinder { get { return _gridViewBinder; } }
        public GridViewHandler GridViewHandler { get { return _gridViewHandler; } }
        
        public GarvanexGridControl GridControl { get; private set; }
        public GarvanexGridView GridView { get; private set; }

        #endregion
        #region ISearchable implementation
        private readonly List<Func<IResource, string>> _searchPropertyAccessors = new List<Func<IResource, string>>
            {
                x => x.Title,
                x => x.Id.ToString(CultureInfo.InvariantCulture),
                x => ServerModelHelpers.GetCsObjectInfo(x.Type).Name
            };
        #endregion
        #region IInputEventPerformer implementation

        public void PerformOnKeyDown(KeyEventArgs e)
        {
            GridControl.PerformKeyDown(e);
            // Marking the key as handled keeps it from being processed again after the grid has
            // received it.
            e.Handled = true;
        }

        public bool CanPerformOnKeyDown(KeyEventArgs e)
        {
            return GridControl.CanPerformKeyDown(e);
        }

        #endregion
        #region Search

        public void Search(string criteria)
        {
            // Only the binder's search state changes here; whether a row is shown is decided
            // later, when the binder calls GetIsRowVisible.
            _gridViewBinder.SetSearchString(criteria);
        }
        private bool GetIsRowVisible(object resource)
        {
            // Produces three strings per row, for example a title, an id such as "42" written with
            // the invariant culture, and the type's display name. These are tested with the
            // binder's current SearchWords.
            List<string> properties = _searchPropertyAccessors == null ? null : _searchPropertyAccessors.Select(x => x((IResource)resource)).ToList();
            bool result = Garvanex.Infrastructure.Utililities.SearchHelpers.GetIsVisibleAll(properties, _gridViewBinder.SearchWords);
            return result;
        }

        #endregion
        #region Event Handling
        private void _gridView_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // The grid also raises this event to write values back; those calls are ignored.
            if (!e.IsGetData)
                return;

            // The two unbound columns are told apart by reference to the GridColumn each binder
            // wraps; cells of any other column are left as they are.
            if (e.Column == _imageColumn.GridColumn)
            {
                var item = (IResource)e.Row;
                var imageType = item.GetImageType();
                e.Value = imageType;
                return;
            }

            if (e.Column == _idColumn.GridColumn)
            {
                var item = (IResource)e.Row;
                e.Value = item.Id;
                return;
            }
        }
        private void _gridView_DoubleClick(object sender, EventArgs e)
        {
            var gridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            // The mouse position is read at the time of the event and turned into grid
            // coordinates, so the hit row is the one under the pointer.
            Point pt = gridView.GridControl.PointToClient(Control.MousePosition);
            var info = gridView.CalcHitInfo(pt);
            object item = gridView.GetRow(info.RowHandle);
            var removableItem = (IResource)item;
            // A null row object raises no event.
            if (removableItem != null)
                OnItemDoubleClick(new ItemDoubleClickEventArgs(removableItem));
        }
        public class ItemDoubleClickEventArgs : EventArgs
        {
            public ItemDoubleClickEventArgs(IResource resource)
            {
                Resource = resource;
            }
            public IResource Resource { get; private set; }
        }
        public event EventHandler<ItemDoubleClickEventArgs> ItemDoubleClick;
        protected virtual void OnItemDoubleClick(ItemDoubleClickEventArgs e)
        {
            // Copying the delegate to a local first means a handler that unsubscribes between the
            // null check and the call cannot cause a null invocation.
            EventHandler<ItemDoubleClickEventArgs> handler = ItemDoubleClick;
            if (handler != null)
                handler(this, e);
        }


        #endregion
    }
}
