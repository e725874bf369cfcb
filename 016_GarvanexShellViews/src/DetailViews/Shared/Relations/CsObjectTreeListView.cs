using System.ComponentModel;
using CentralServer;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Shell.Data;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// One configuration object as a tree row: under its parent when the parent is listed too.
    /// </summary>
    public class CsTreeGridItem
    {
        public CsTreeGridItem(ICSObject csObject, ICSObject parent)
        {
            CsObject = csObject;
            ID = GetKey(csObject);
            ParentID = parent != null ? GetKey(parent) : null;
        }

        [Browsable(false)]
        public ICSObject CsObject { get; private set; }

        [Browsable(false)]
        public string ID { get; private set; }

        [Browsable(false)]
        public string ParentID { get; private set; }

        public string Title
        {
            get
            {
                var resource = CsObject as IResource;
                return resource != null ? resource.Title : CsObject.ToString();
            }
        }

        public string Type
        {
            get { return ServerModelHelpers.GetCsObjectInfo(CsObject.ObjectType).Name; }
        }

        public int Id
        {
            get { return CsObject.Id; }
        }

        private static string GetKey(ICSObject csObject)
        {
            return csObject.ObjectType + ":" + csObject.Id;
        }
    }

    /// <summary>
    /// The rows of a tree of configuration objects.
    /// </summary>
    public class CsObjectsGridViewModel : GridViewModel<CsTreeGridItem>
    {
        public CsObjectsGridViewModel(BindingList<CsTreeGridItem> items)
            : base(items)
        {
        }
    }

    /// <summary>
    /// Tree of configuration objects with a header: title, type and id of each.
    /// </summary>
    public class CsObjectTreeListView : TreeListView
    {
        public CsObjectTreeListView()
        {
            // Rows are keyed by type and id, since ids of different types may be equal.
            _tree.KeyFieldName = "ID";
            _tree.ParentFieldName = "ParentID";
            var index = 0;
            foreach (var field in new[] { "Title", "Type", "Id" })
            {
                _tree.Columns.Add(new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn
                {
                    Caption = field.ToUpperInvariant(),
                    FieldName = field,
                    Visible = true,
                    VisibleIndex = index++
                });
            }
        }

        /// <summary>
        /// The header above the tree, as the designer sets it up.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexTableHeaderControl HeaderOptions
        {
            get { return TableHeader; }
        }
    }
}
