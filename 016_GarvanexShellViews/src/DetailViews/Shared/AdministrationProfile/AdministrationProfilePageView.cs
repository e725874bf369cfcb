/*
 * A detail page that shows permissions as a checkable DevExpress tree, with one node per category
 * and the category's permissions beneath it. On binding, the view model's Permissions list is
 * wrapped in NodeSourceBindingList, which turns it into flat NodeSource rows linked by Id and
 * ParentId. The tree builds a PermissionNode for each row, and that node's CheckState setter
 * writes the user's check back to the view model through NodeSource.IsSelected. When checkboxes
 * are drawn, nodes left unchecked are shown as checked if the permission is set or inherited, and
 * inherited ones are shown disabled. The rows are rebuilt only when the source list raises a
 * Reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile
{
    public class AdministrationProfilePageView : DetailPageView
    {
        [System.ComponentModel.DefaultValue(true)]
        public bool IsHeaderVisible
        {
            get { return Header.Visible; }
            set { Header.Visible = value; }
        }

        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _container;
        private Garvanex.Controls.UserControls.GarvanexHeading2 _tableHeading;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2 _treeView;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _permissionColumn;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _inheritedFromColumn;

        /// <summary>
        /// Column formats and tree options are set after InitializeComponent so they override the
        /// designer values, and the CreateCustomNode handler is wired here, before any DataSource
        /// is assigned during binding, so every node the tree creates is a PermissionNode.
        /// </summary>
        public AdministrationProfilePageView()
        {
            InitializeComponent();

            ViewModelType = typeof(IAdministrationProfilePageViewModel);

            // A custom format with the shared formatter renders the enum in the Permission column
            // by its display name; FormatString is cleared so no format string is passed to it.
            _permissionColumn.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            _permissionColumn.Format.Format = Globals.Formatters.EnumDisplayNameFormatter;
            _permissionColumn.Format.FormatString = null;
            _permissionColumn.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();

            _inheritedFromColumn.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            _inheritedFromColumn.Format.Format = Globals.Formatters.ResourceDisplayNameListFormatter;
            _inheritedFromColumn.Format.FormatString = null;
            _inheritedFromColumn.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();

            _treeView.CapitalizeColumnCaptions();
            // These names match the NodeSource properties: a permission row's ParentId is its
            // category enum, which is also the Id of that category's row.
            _treeView.KeyFieldName = "Id";
            _treeView.ParentFieldName = "ParentId";
            _treeView.CreateCustomNode += _treeView_CreateCustomNode;
            _treeView.CustomDrawNodeCheckBox += _treeView_CustomDrawNodeCheckBox;
            // With recursive checking, checking a category also checks its children;
            // PermissionNode's CheckState setter depends on Indeterminate reaching only category
            // nodes.
            _treeView.OptionsBehavior.AllowRecursiveNodeChecking = true;
            _treeView.NodesReloaded += _treeView_NodesReloaded;
            _treeView.IsHotTrackEnabled = true;
            _treeView.ShowCheckboxInHeader = true;
            _treeView.OptionsView.ShowButtons = true;
            _treeView.OptionsView.ShowIndicator = false;
            _treeView.OptionsView.ShowRoot = true;
            _treeView.Padding = new Padding(5);
            _treeView.AutoRestoreNodesData = false;

            ViewModelBinding += AdministrationProfilePageView_ViewModelBinding;
            ViewModelUnbinding += AdministrationProfilePageView_ViewModelUnbinding;

            // The column starts out visible; after binding, the view model's
            // SupportsPermissionInheritance drives it.
            IsInheritedFromVisible = true;
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool IsInheritedFromVisible
        {
            get { return _inheritedFromColumn.Visible; }
            set { _inheritedFromColumn.Visible = value; }
        }

        /// <summary>
        /// Replaces the default node type so each node carries the NodeSource row it was built
        /// from.
        /// </summary>
        private void _treeView_CreateCustomNode(object sender, CreateCustomNodeEventArgs e)
        {
            e.Node = new PermissionNode(e.NodeID, e.Owner);
        }

        /// <summary>
        /// Changes only how the checkbox is drawn, never the node's real CheckState. Example: an
        /// inherited permission the user has not checked is drawn checked and disabled, showing
        /// that it is granted elsewhere.
        /// </summary>
        private void _treeView_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            PermissionNode node = e.Node as PermissionNode;
            if (node == null)
                return;

            CheckObjectInfoArgs args = (CheckObjectInfoArgs)e.ObjectArgs;

            // Checked nodes keep their normal look; only unchecked ones are redrawn from the
            // underlying row.
            if (!node.Checked)
            {
                if (node.NodeSource.IsSelected)
                    args.CheckState = CheckState.Checked;
                else if (node.NodeSource.IsInherited)
                {
                    args.CheckState = CheckState.Checked;
                    args.State = DevExpress.Utils.Drawing.ObjectState.Disabled;
                }
            }
        }

        /// <summary>
        /// Expands every category after a reload so all permissions are visible at once.
        /// </summary>
        private void _treeView_NodesReloaded(object sender, EventArgs e)
        {
            _treeView.ExpandAll();
        }

        private void AdministrationProfilePageView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = (IAdministrationProfilePageViewModel)ViewModel;

            // A new wrapper is built on each binding over the view model's live Permissions list.
            _treeView.DataSource = new NodeSourceBindingList(viewModel.Permissions);

            ControlBindings.AddBinding(this, x => x.IsInheritedFromVisible, viewModel, x => x.SupportsPermissionInheritance,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Clears the bindings and detaches the tree's data before the view model goes away.
        /// </summary>
        private void AdministrationProfilePageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
            _treeView.DataSource = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdministrationProfilePageView));
            _container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            _treeView = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2();
            _permissionColumn = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            _inheritedFromColumn = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            _tableHeading = new Garvanex.Controls.UserControls.GarvanexHeading2();
            _container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_treeView).BeginInit();
            SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(Header, "Header");
            resources.ApplyResources(Header.ControlPanel, "Header.Panel");
            // 
            // _container
            // 
            _container.ControlDockStyle = DockStyle.Fill;
            _container.Controls.Add(_treeView);
            _container.Controls.Add(_tableHeading);
            resources.ApplyResources(_container, "_container");
            _container.Name = "_container";
            _container.TabStop = false;
            // 
            // _treeView
            // 
            _treeView.Appearance.Empty.BackColor = (System.Drawing.Color)resources.GetObject("_treeView.Appearance.Empty.BackColor");
            _treeView.Appearance.Empty.Options.UseBackColor = true;
            _treeView.Appearance.Row.BackColor = (System.Drawing.Color)resources.GetObject("_treeView.Appearance.Row.BackColor");
            _treeView.Appearance.Row.Options.UseBackColor = true;
            _treeView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _treeView.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { _permissionColumn, _inheritedFromColumn });
            resources.ApplyResources(_treeView, "_treeView");
            _treeView.HotTrackBackColor = System.Drawing.Color.FromArgb(251, 253, 251);
            _treeView.KeyFieldName = "Id";
            _treeView.Name = "_treeView";
            _treeView.OptionsView.ShowCheckBoxes = true;
            _treeView.ParentFieldName = "ParentId";
            _treeView.PreviewFieldName = "Preview";
            // 
            // _permissionColumn
            // 
            _permissionColumn.AppearanceCell.Options.UseTextOptions = true;
            _permissionColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            _permissionColumn.AppearanceHeader.Options.UseTextOptions = true;
            _permissionColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(_permissionColumn, "_permissionColumn");
            _permissionColumn.FieldName = "Permission";
            _permissionColumn.Name = "_permissionColumn";
            _permissionColumn.OptionsColumn.AllowEdit = false;
            _permissionColumn.OptionsColumn.AllowMove = false;
            _permissionColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // _inheritedFromColumn
            // 
            _inheritedFromColumn.AppearanceCell.Options.UseTextOptions = true;
            _inheritedFromColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            _inheritedFromColumn.AppearanceHeader.Options.UseTextOptions = true;
            _inheritedFromColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(_inheritedFromColumn, "_inheritedFromColumn");
            _inheritedFromColumn.FieldName = "InheritedFrom";
            _inheritedFromColumn.Name = "_inheritedFromColumn";
            _inheritedFromColumn.OptionsColumn.AllowMove = false;
            _inheritedFromColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // _tableHeading
            // 
            resources.ApplyResources(_tableHeading, "_tableHeading");
            _tableHeading.Name = "_tableHeading";
            // 
            // AdministrationProfilePageView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_container);
            Name = "AdministrationProfilePageView";
            Controls.SetChildIndex(Header, 0);
            Controls.SetChildIndex(_container, 0);
            _container.ResumeLayout(false);
            _container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_treeView).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Flattens the view model's permission list into rows for the tree: one CategorySource per
        /// distinct Category, followed by one PermissionSource per permission.
        /// </summary>
        private class NodeSourceBindingList : BindingList<NodeSource>
        {
            private readonly BindingList<AdministrationPermissionViewModel> _permissions;

            public NodeSourceBindingList(BindingList<AdministrationPermissionViewModel> permissions)
            {
                _permissions = permissions;
                // Only a Reset on the source list rebuilds the rows; item-level changes such as
                // ItemAdded or ItemChanged are not forwarded.
                _permissions.ListChanged += _permissions_ListChanged;
                Refresh();
            }

            private void _permissions_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
            {
                switch (e.ListChangedType)
                {
                    case System.ComponentModel.ListChangedType.Reset:
                        Refresh();
                        break;
                }
            }

            private void Refresh()
            {
                // List-change events are suspended around Clear and the Adds, so the tree does not
                // react to each row added one by one.
                using (this.SuspendListChangedEvents(true))
                {
                    Clear();

                    // Example: permissions A and B in category X and C in category Y produce rows
                    // [X, Y, A, B, C], with the category rows placed first.
                    var categories = _permissions.Select(x => x.Category)
                        .Distinct();
                    var permissions = categories
                        .Select(NodeSource.CreateCategorySource)
                        .ToList();
                    permissions.AddRange(_permissions.Select(NodeSource.CreatePermissionSource));

                    foreach (var p in permissions)
                        Add(p);
                }
            }
        }

        /// <summary>
        /// The row shape the tree binds to. Its property names match the tree's key and parent
        /// fields and the columns' FieldName values.
        /// </summary>
        private abstract class NodeSource
        {
            /// <summary>
            /// Set only by CreatePermissionSource; category rows leave it null.
            /// </summary>
            public object ParentId { get; protected set; }

            public abstract object Id { get; }
            public abstract object InheritedFrom { get; }
            public virtual bool IsInherited { get { return false; } }
            public abstract bool IsCategory { get; }
            /// <summary>
            /// For categories this is a plain stored value; PermissionSource overrides it to read
            /// and write the view model's IsSet.
            /// </summary>
            public virtual bool IsSelected { get; set; }
            public abstract Enum Permission { get; }

            protected NodeSource()
            {
            }

            /// <summary>
            /// The category arrives as object and is cast to Enum in the CategorySource
            /// constructor, so a category that is not an enum throws InvalidCastException there.
            /// </summary>
            public static NodeSource CreateCategorySource(object category)
            {
                return new CategorySource(category);
            }

            public static NodeSource CreatePermissionSource(AdministrationPermissionViewModel permission)
            {
                var p = new PermissionSource(permission);
                // Links the permission row to the category row whose Id is this same category
                // value.
                p.ParentId = permission.Category;
                return p;
            }

            /// <summary>
            /// Uses the category enum as both Id and Permission, so the Permission column shows the
            /// category name through the same enum formatter.
            /// </summary>
            private class CategorySource : NodeSource
            {
                private readonly Enum _category;

                public CategorySource(object category)
                {
                    this._category = (Enum)category;
                }

                public override object Id
                {
                    get { return _category; }
                }

                public override object InheritedFrom
                {
                    get { return null; }
                }

                public override bool IsCategory
                {
                    get { return true; }
                }

                public override Enum Permission
                {
                    get { return _category; }
                }
            }

            /// <summary>
            /// Delegates every value to the wrapped view model, so tree reads and check changes go
            /// straight to it.
            /// </summary>
            private class PermissionSource : NodeSource
            {
                public readonly AdministrationPermissionViewModel PermissionViewModel;

                public PermissionSource(AdministrationPermissionViewModel p)
                {
                    PermissionViewModel = p;
                }

                public override object Id
                {
                    get { return PermissionViewModel.Permission; }
                }

                public override object InheritedFrom
                {
                    get { return PermissionViewModel.InheritedFrom; }
                }

                public override bool IsCategory
                {
                    get { return false; }
                }

                public override bool IsInherited
                {
                    get { return PermissionViewModel.IsInherited; }
                }

                public override bool IsSelected
                {
                    get { return PermissionViewModel.IsSet; }
                    set { PermissionViewModel.IsSet = value; }
                }

                public override Enum Permission
                {
                    get { return PermissionViewModel.Permission; }
                }
            }
        }

        /// <summary>
        /// Tree node paired with its NodeSource row; it keeps the node's check state and the row's
        /// IsSelected in step.
        /// </summary>
        private sealed class PermissionNode : TreeListNode
        {
            private readonly NodeSource _nodeSource;

            public PermissionNode(int id, TreeListNodes owner) : base(id, owner)
            {
                // The node's data record is fetched while the node is being constructed and is
                // expected to be a NodeSource.
                _nodeSource = (NodeSource)owner.TreeList.GetDataRecordByNode(this);

                // The initial check state comes from the row; setting it goes through the
                // overridden setter below, which writes the same value back to IsSelected.
                TreeList.SetNodeCheckState(this, _nodeSource.IsSelected ? CheckState.Checked : CheckState.Unchecked,
                    true);
            }

            public override CheckState CheckState
            {
                get
                {
                    return base.CheckState;
                }
                set
                {
                    // Only categories may be partly checked; a permission node asked to become
                    // Indeterminate is treated as Checked instead.
                    if (value == CheckState.Indeterminate && !_nodeSource.IsCategory)
                        value = CheckState.Checked;

                    // Returning when the state is unchanged avoids a needless write back to the
                    // view model.
                    if (base.CheckState == value)
                        return;

                    base.CheckState = value;
                    // Checked reflects the state just stored, so only Checked sets IsSelected and
                    // Unchecked clears it.
                    _nodeSource.IsSelected = Checked;
                }
            }

            public NodeSource NodeSource
            {
                get
                {
                    return _nodeSource;
                }
            }
        }
    }
}
