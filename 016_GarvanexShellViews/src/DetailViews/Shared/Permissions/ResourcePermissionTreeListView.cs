/*
 * Shows a checkbox tree of permissions that is built from bound items through their Verb and
 * ParentVerb fields. Each node is a PermissionTreeListNode, whose CheckState setter copies the
 * checked state into the item's IsSelected. After the user checks a node, all its ancestors and
 * descendants are checked as well. Unchecking a node clears only its descendants. Unchecked nodes
 * are drawn checked when their item is selected, and checked but disabled when it is inherited.
 * Every reload expands the whole tree.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public partial class ResourcePermissionTreeListView : GarvanexXtraUserControl
    {
        #region Fields

        private IContainer components;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _commandFlowLayout;
        private Garvanex.Controls.UserControls.GarvanexLine garvanexLine1;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _clearButton;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2 _treeView;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _permissionColumn;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _inheritedFromColumn;

        #endregion

        #region Constructors

        public ResourcePermissionTreeListView()
        {
            InitializeComponent();

            // The display text comes from the shared formatter object rather than from a format
            // string, so FormatString is cleared.
            _permissionColumn.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            _permissionColumn.Format.Format = Globals.Formatters.EnumDisplayNameFormatter;
            _permissionColumn.Format.FormatString = null;
            _permissionColumn.ColumnEdit = new RepositoryItemTextEdit();

            _inheritedFromColumn.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            _inheritedFromColumn.Format.Format = Globals.Formatters.ResourceDisplayNameListFormatter;
            _inheritedFromColumn.Format.FormatString = null;
            _inheritedFromColumn.ColumnEdit = new RepositoryItemTextEdit();

            // This runs after InitializeComponent, so the captions that step assigned are the ones
            // being changed here.
            _treeView.CapitalizeColumnCaptions();

            // These replace the "Id"/"ParentId" values set in InitializeComponent, because the
            // constructor runs after it; the hierarchy is then built from Verb and ParentVerb.
            _treeView.KeyFieldName = "Verb";
            _treeView.ParentFieldName = "ParentVerb";
            // Nodes must be PermissionTreeListNode, because the handlers below cast or filter to
            // that type and the node keeps its item in sync.
            _treeView.CreateCustomNode += _treeView_CreateCustomNode;
            _treeView.CustomDrawNodeCheckBox += _treeView_CustomDrawNodeCheckBox;
            _treeView.AfterCheckNode += _treeView_AfterCheckNode;
            _treeView.NodesReloaded += _treeView_NodesReloaded;

            _treeView.IsHotTrackEnabled = true;
            _treeView.ShowCheckboxInHeader = true;
            _treeView.OptionsView.ShowButtons = true;
            _treeView.OptionsView.ShowIndicator = false;
            _treeView.OptionsView.ShowRoot = true;
            _treeView.Padding = new Padding(5);
            _treeView.AutoRestoreNodesData = false;
            // Built-in propagation is off because _treeView_AfterCheckNode does its own asymmetric
            // propagation.
            _treeView.OptionsBehavior.AllowRecursiveNodeChecking = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Hidden from the designer and its serialization; the owner reaches the button through
        /// this property to wire its click.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexSimpleButton ClearButton
        {
            get
            {
                return _clearButton;
            }
        }

        public object DataSource
        {
            get { return _treeView.DataSource; }

            set
            {
                // Assigning the same object again is skipped, so the tree is not rebound and
                // re-expanded needlessly.
                if (Equals(_treeView.DataSource, value)) {
                    return;
                }

                _treeView.DataSource = value;
            }
        }

        public bool IsInheritedColumnVisible
        {
            get
            {
                return _inheritedFromColumn.Visible;
            }

            set
            {
                _inheritedFromColumn.Visible = value;
            }
        }

        #endregion Properties

        #region Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        private void _treeView_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Batches the recursive check changes into one repaint; finally guarantees EndUpdate
            // even if a setter throws.
            _treeView.BeginUpdate();
            try {
                // For example, checking C under B under A checks C, B and A, then C's subtree;
                // unchecking C leaves A and B checked and clears only C's subtree.
                if (e.Node.Checked) {
                    CheckParents(e.Node);
                }

                UpdateNodes(e.Node.Nodes.OfType<PermissionTreeListNode>(), e.Node.Checked);
            }
            finally {
                _treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Walks from the node itself up to the root. Nodes that are already checked are unchanged,
        /// because the custom setter returns early on an equal state.
        /// </summary>
        private void CheckParents(TreeListNode node)
        {
            for (; node != null; node = node.ParentNode)
            {
                node.Checked = true;
            }
        }

        private void _treeView_CreateCustomNode(object sender, CreateCustomNodeEventArgs e)
        {
            e.Node = new PermissionTreeListNode(e.NodeID, e.Owner);
        }

        /// <summary>
        /// Only the look of unchecked nodes changes here; checked nodes keep the default drawing.
        /// </summary>
        private void _treeView_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            var node = e.Node as PermissionTreeListNode;
            if (node == null)
            {
                return;
            }

            var args = (CheckObjectInfoArgs)e.ObjectArgs;
            if (node.Checked)
            {
                return;
            }

            // The node can be unchecked while its item is selected, because IsSelected is copied
            // into the node only in its constructor.
            if (node.PermissionGridItem.IsSelected)
            {
                args.CheckState = CheckState.Checked;

                return;
            }

            // An inherited permission looks granted but disabled, showing it comes from elsewhere
            // rather than from this node's own selection.
            if (node.PermissionGridItem.IsInherited)
            {
                args.CheckState = CheckState.Checked;
                args.State = DevExpress.Utils.Drawing.ObjectState.Disabled;
            }
        }
        private void _treeView_NodesReloaded(object sender, EventArgs e)
        {
            _treeView.ExpandAll();
        }

        private void InitializeComponent()
        {
            this._commandFlowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._clearButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._treeView = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2();
            this._permissionColumn = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._inheritedFromColumn = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._commandFlowLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._treeView)).BeginInit();
            this.SuspendLayout();
            // 
            // _commandFlowLayout
            // 
            this._commandFlowLayout.AutoSize = true;
            this._commandFlowLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._commandFlowLayout.Controls.Add(this._clearButton);
            this._commandFlowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ContentPanel;
            this._commandFlowLayout.Dock = DockStyle.Bottom;
            this._commandFlowLayout.Location = new System.Drawing.Point(0, 340);
            this._commandFlowLayout.Margin = new Padding(0);
            this._commandFlowLayout.Name = "_commandFlowLayout";
            this._commandFlowLayout.Padding = new Padding(10, 5, 10, 5);
            this._commandFlowLayout.Size = new System.Drawing.Size(432, 50);
            this._commandFlowLayout.TabIndex = 11;
            this._commandFlowLayout.Visible = false;
            // 
            // _clearButton
            // 
            this._clearButton.AutoSize = true;
            this._clearButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._clearButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ServerCommand;
            this._clearButton.Location = new System.Drawing.Point(15, 10);
            this._clearButton.Margin = new Padding(5);
            this._clearButton.MinimumSize = new System.Drawing.Size(0, 30);
            this._clearButton.Name = "_clearButton";
            this._clearButton.Padding = new Padding(10, 0, 10, 0);
            this._clearButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._clearButton.Size = new System.Drawing.Size(62, 30);
            this._clearButton.TabIndex = 0;
            this._clearButton.Text = "Clear";
            // 
            // garvanexLine1
            // 
            this.garvanexLine1.AutoSize = true;
            this.garvanexLine1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.garvanexLine1.Dock = DockStyle.Bottom;
            this.garvanexLine1.LineWidth = 1;
            this.garvanexLine1.Location = new System.Drawing.Point(0, 339);
            this.garvanexLine1.Name = "garvanexLine1";
            this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this.garvanexLine1.Size = new System.Drawing.Size(432, 1);
            this.garvanexLine1.TabIndex = 12;
            this.garvanexLine1.Visible = false;
            // 
            // _treeView
            // 
            this._treeView.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this._treeView.Appearance.Empty.Options.UseBackColor = true;
            this._treeView.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
            this._treeView.Appearance.Row.Options.UseBackColor = true;
            this._treeView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._treeView.Columns.AddRange(new TreeListColumn[] {
            this._permissionColumn,
            this._inheritedFromColumn});
            this._treeView.Dock = DockStyle.Fill;
            this._treeView.HotTrackBackColor = System.Drawing.Color.FromArgb(251, 253, 251);
            this._treeView.KeyFieldName = "Id";
            this._treeView.Location = new System.Drawing.Point(0, 0);
            this._treeView.Name = "_treeView";
            this._treeView.OptionsView.ShowCheckBoxes = true;
            this._treeView.ParentFieldName = "ParentId";
            this._treeView.PreviewFieldName = "Preview";
            this._treeView.RowHeight = 32;
            this._treeView.Size = new System.Drawing.Size(432, 339);
            this._treeView.TabIndex = 13;
            // 
            // _permissionColumn
            // 
            this._permissionColumn.AppearanceCell.Options.UseTextOptions = true;
            this._permissionColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._permissionColumn.AppearanceHeader.Options.UseTextOptions = true;
            this._permissionColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._permissionColumn.Caption = "PERMISSION";
            this._permissionColumn.FieldName = "Verb";
            this._permissionColumn.MinWidth = 32;
            this._permissionColumn.Name = "_permissionColumn";
            this._permissionColumn.OptionsColumn.AllowEdit = false;
            this._permissionColumn.OptionsColumn.AllowMove = false;
            this._permissionColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this._permissionColumn.Visible = true;
            this._permissionColumn.VisibleIndex = 0;
            this._permissionColumn.Width = 200;
            // 
            // _inheritedFromColumn
            // 
            this._inheritedFromColumn.AppearanceCell.Options.UseTextOptions = true;
            this._inheritedFromColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._inheritedFromColumn.AppearanceHeader.Options.UseTextOptions = true;
            this._inheritedFromColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._inheritedFromColumn.Caption = "INHERITED FROM";
            this._inheritedFromColumn.FieldName = "InheritedFrom";
            this._inheritedFromColumn.Name = "_inheritedFromColumn";
            this._inheritedFromColumn.OptionsColumn.AllowMove = false;
            this._inheritedFromColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this._inheritedFromColumn.Visible = true;
            this._inheritedFromColumn.VisibleIndex = 1;
            this._inheritedFromColumn.Width = 100;
            // 
            // ResourcePermissionTreeListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._treeView);
            this.Controls.Add(this.garvanexLine1);
            this.Controls.Add(this._commandFlowLayout);
            this.Margin = new Padding(0);
            this.Name = "ResourcePermissionTreeListView";
            this.Size = new System.Drawing.Size(432, 390);
            this._commandFlowLayout.ResumeLayout(false);
            this._commandFlowLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._treeView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Depth-first, so every descendant gets the same state; only the first level is filtered
        /// to PermissionTreeListNode by the caller.
        /// </summary>
        private void UpdateNodes(IEnumerable<TreeListNode> nodes, bool isChecked)
        {
            foreach (var node in nodes)
            {
                node.Checked = isChecked;

                UpdateNodes(node.Nodes, isChecked);
            }
        }

        #endregion Methods
    }
}
