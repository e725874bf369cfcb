/*
 * A DevExpress TreeList subclass that applies a fixed default look, paints the hot-tracked,
 * selected or focused row with one computed background, and can draw a tri-state checkbox in the
 * first visible column header. Mouse move and wheel events set the hot-tracked node, and its
 * setter repaints the old and new rows. Cell style, indent, checkbox-area and image-area handlers
 * all take their color from GetNodeColor, so the highlight covers the whole row. While the header
 * checkbox is shown, every NodeChanged recomputes its state from all nodes. A mouse-up inside the
 * view info's check rectangle raises HeaderCheckboxClicked and then checks or unchecks every node.
 * Fluent methods at the end set options and return the control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;

namespace Garvanex.Controls.Grids.CustomTreeList
{
    /// <summary>
    /// Every node this control creates is announced through NodeCreated, and the view info and
    /// column collection are the Garvanex subclasses that the internal ViewInfo cast depends on.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexTreeList2 : TreeList
    {
        /// <summary>
        /// Raised from CreateNode after the base class has built the node, so handlers receive a
        /// constructed node.
        /// </summary>
        public class NodeCreatedEventArgs : EventArgs
        {
            public NodeCreatedEventArgs( TreeListNode node )
            {
                Node = node;
            }

            public TreeListNode Node { get; private set; }
        }

        /// <summary>
        /// CheckState starts as the header's current state, and whatever a handler leaves in it
        /// becomes the stored header state even when Handled is set. Handled skips the built-in
        /// check-all or uncheck-all step.
        /// </summary>
        public class HeaderCheckboxEventArgs : EventArgs
        {
            public HeaderCheckboxEventArgs( CheckState checkState ) { CheckState = checkState; }

            public CheckState CheckState { get; set; }
            public bool Handled { get; set; }
        }

        /// <summary>
        /// Setting Handled stops the base restore of the saved node data, so a handler can restore
        /// NodesData itself.
        /// </summary>
        public class RestoreNodesDataEventArgs : EventArgs
        {
            public RestoreNodesDataEventArgs( Hashtable nodesData ) { NodesData = nodesData; }

            public bool Handled { get; set; }
            public Hashtable NodesData { get; private set; }
        }

        private bool _alignCheckBoxWithRoot;
        private bool _allowRowClickToSelect;
        private RepositoryItemCheckEdit _checkEdit;
        /// <summary>
        /// Header checkbox state used for drawing and for deciding the header click action. It
        /// starts as Unchecked, the enum's zero value, until UpdateHeaderCheckEdit or a header
        /// click changes it.
        /// </summary>
        private CheckState _checkEditState;
        private Color _hotTrackBackColor;
        /// <summary>
        /// Node currently under the mouse, or null. It only changes while IsHotTrackEnabled is
        /// true.
        /// </summary>
        private TreeListNode _hotTrackRow;
        private bool _isHotTrackEnabled;
        private bool _showCheckboxInHeader;

        /// <summary>
        /// DefaultUi runs first, so the MultiSelect and AutoRestoreNodesData values set after it
        /// take precedence over anything it sets for them.
        /// </summary>
        public GarvanexTreeList2()
        {
            DefaultUi();
            OptionsSelection.MultiSelect = false;

            AutoRestoreNodesData = true;
            Appearance.PaintChanged += Appearance_PaintChanged;
            BackColorChanged += GarvanexTreeList2_BackColorChanged;
            MouseLeave += GarvanexTreeList2_MouseLeave;
            MouseMove += GarvanexTreeList2_MouseMove;
            MouseWheel += GarvanexTreeList2_MouseWheel;
            NodeCellStyle += GarvanexTreeList2_NodeCellStyle;
            CustomDrawNodeIndent += GarvanexTreeList2_CustomDrawNodeIndent;
            CustomDrawNodeCheckBox += GarvanexTreeList2_CustomDrawNodeCheckBox;
            CustomDrawNodeImages += GarvanexTreeList2_CustomDrawNodeImages;
            MouseUp += GarvanexTreeList2_MouseUp;
            MouseDown += GarvanexTreeList2_MouseDown;
            NodeChanged += GarvanexTreeList2_NodeChanged;
        }

        [DefaultValue( false )]
        [Category( "Behavior" )]
        public bool AlignCheckBoxWithRoot
        {
            get
            {
                return _alignCheckBoxWithRoot;
            }

            set
            {
                // The control repaints only when SetField reports a change, which avoids extra
                // repaints on repeated assignments.
                if ( !PropertyChangedNotifier.SetField( ref _alignCheckBoxWithRoot, value ) )
                    return;
                Invalidate();
            }
        }

        [Category( "Behavior" )]
        [DefaultValue( false )]
        public bool AllowRowClickToSelect
        {
            get
            {
                return _allowRowClickToSelect;
            }

            set
            {
                // The Click handler is detached while the old value is still true and attached
                // after the new value is stored. This keeps Click subscribed at most once.
                if ( value == _allowRowClickToSelect )
                    return;
                if ( _allowRowClickToSelect )
                    Click -= GarvanexTreeListView_Click;
                _allowRowClickToSelect = value;
                if ( _allowRowClickToSelect )
                    Click += GarvanexTreeListView_Click;
            }
        }

        [DefaultValue( true )]
        public bool AutoRestoreNodesData { get; set; }

        public new TreeListData Data
        {
            get
            {
                return base.Data;
            }
        }

        [Category( "Appearance" )]
        [UsedImplicitly]
        public Color HotTrackBackColor
        {
            get
            {
                return _hotTrackBackColor;
            }

            // The current hot row is repainted so the new color shows at once. While hot tracking
            // is off, the color is only stored.
            set
            {
                _hotTrackBackColor = value;
                if ( IsHotTrackEnabled )
                    RefreshNode( _hotTrackRow );
            }
        }

        /// <summary>
        /// Runtime-only state, so it is hidden from the property grid and never serialized by the
        /// designer.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public TreeListNode HotTrackRowHandle
        {
            get
            {
                return _hotTrackRow;
            }

            // Assignments are ignored while hot tracking is disabled. Both the previous row and
            // the new row are repainted, so the old row loses its highlight. The cursor becomes a
            // hand while a row is tracked.
            set
            {
                if ( !IsHotTrackEnabled )
                    return;
                if ( _hotTrackRow == value )
                    return;
                TreeListNode prevHotTrackRow = _hotTrackRow;
                _hotTrackRow = value;
                RefreshRowGently( prevHotTrackRow );
                RefreshRowGently( _hotTrackRow );
                Cursor = _hotTrackRow != null ? Cursors.Hand : Cursors.Default;
            }
        }

        [Category( "Behavior" )]
        [UsedImplicitly]
        [DefaultValue( false )]
        public bool IsHotTrackEnabled
        {
            get
            {
                return _isHotTrackEnabled;
            }

            set
            {
                if ( !PropertyChangedNotifier.SetField( ref _isHotTrackEnabled, value ) )
                    return;
                Invalidate();
            }
        }

        [DefaultValue( false )]
        [Category( "Appearance" )]
        public bool ShowCheckboxInHeader
        {
            get
            {
                return _showCheckboxInHeader;
            }

            set
            {
                if ( _showCheckboxInHeader == value )
                    return;
                if ( _showCheckboxInHeader )
                    CustomDrawColumnHeader -= treeList1_CustomDrawColumnHeader;
                _showCheckboxInHeader = value;
                if ( _showCheckboxInHeader )
                    CustomDrawColumnHeader += treeList1_CustomDrawColumnHeader;
                UpdateHeaderCheckEdit();
                Invalidate();
            }
        }

        /// <summary>
        /// Created once on first use and reused for every header checkbox paint.
        /// </summary>
        internal RepositoryItemCheckEdit CheckEdit
        {
            get
            {
                return _checkEdit ?? ( _checkEdit = new RepositoryItemCheckEdit() );
            }
        }

        internal new bool HasAllColumnsFixedRight
        {
            get
            {
                return base.HasAllColumnsFixedRight; 
            }
        }

        /// <summary>
        /// The cast holds because CreateViewInfo always returns a GarvanexTreeListViewInfo.
        /// </summary>
        [Browsable( false )]
        internal new GarvanexTreeListViewInfo ViewInfo
        {
            get
            {
                return (GarvanexTreeListViewInfo)base.ViewInfo;
            }
        }

        protected override TreeListColumnCollection CreateColumns()
        {
            return new GarvanexTreeListColumnCollection( this );
        }

        /// <summary>
        /// NodeCreated is raised for every node the base class creates, including nodes built from
        /// bound data.
        /// </summary>
        protected override TreeListNode CreateNode( int nodeID, TreeListNodes owner, object tag )
        {
            TreeListNode node = base.CreateNode( nodeID, owner, tag );
            OnNodeCreated( new NodeCreatedEventArgs( node ) );
            return node;
        }

        protected override TreeListViewInfo CreateViewInfo()
        {
            return new GarvanexTreeListViewInfo( this );
        }

        /// <summary> Helper method to draw checkbox controls.</summary>
        protected void DrawCheckBox( Graphics g, RepositoryItemCheckEdit edit, Rectangle r, CheckState checkState )
        {
            // A new view info and painter are built on each call. The check state is mapped to a
            // bool? edit value, layout is calculated inside r, the checkbox is painted, and then
            // the GraphicsCache created here is disposed.
            var vi = (CheckEditViewInfo)edit.CreateViewInfo();
            var painter = (CheckEditPainter)edit.CreatePainter();
            vi.EditValue = GetEditValue( checkState );
            vi.Bounds = r;
            vi.CalcViewInfo( g );
            var info = new ControlGraphicsInfoArgs( vi, new GraphicsCache( g ), r );
            painter.Draw( info );
            info.Cache.Dispose();
        }

        [UsedImplicitly]
        public event EventHandler<RestoreNodesDataEventArgs> BeforeRestoreNodesData;

        public event EventHandler<HeaderCheckboxEventArgs> HeaderCheckboxClicked;

        /// <summary>
        /// Returns false whenever hot tracking is off, even if the stored row matches.
        /// </summary>
        public bool IsDataRowHotTracked( TreeListNode rowHandle )
        {
            return IsHotTrackEnabled && HotTrackRowHandle == rowHandle;
        }

        public event EventHandler<NodeCreatedEventArgs> NodeCreated;

        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot cause a null invocation. OnHeaderCheckBoxClicked and
        /// OnNodeCreated follow the same pattern.
        /// </summary>
        protected virtual void OnBeforeRestoreNodesData( RestoreNodesDataEventArgs e )
        {
            EventHandler<RestoreNodesDataEventArgs> handler = BeforeRestoreNodesData;
            if ( handler != null )
                handler( this, e );
        }

        protected virtual void OnHeaderCheckBoxClicked( HeaderCheckboxEventArgs e )
        {
            EventHandler<HeaderCheckboxEventArgs> handler = HeaderCheckboxClicked;
            if ( handler != null )
                handler( this, e );
        }

        protected virtual void OnNodeCreated( NodeCreatedEventArgs e )
        {
            EventHandler<NodeCreatedEventArgs> handler = NodeCreated;
            if ( handler != null )
                handler( this, e );
        }

        /// <summary>
        /// When AutoRestoreNodesData is false, the restore is skipped entirely and
        /// BeforeRestoreNodesData is not raised. Otherwise, handlers run first and can cancel the
        /// base restore with Handled.
        /// </summary>
        protected override void RestoreNodesData( Hashtable nodesData )
        {
            if ( !AutoRestoreNodesData )
                return;
            var restoreNodesDataEventArgs = new RestoreNodesDataEventArgs( nodesData );
            OnBeforeRestoreNodesData( restoreNodesDataEventArgs );
            if ( restoreNodesDataEventArgs.Handled )
                return;
            base.RestoreNodesData( nodesData );
        }

        internal FilterMode GetActualTreeListFilterMode()
        {
            return base.GetActualTreeListFilterMode();
        }

        /// <summary>
        /// Reapplies the current BackColor to the control and to the Empty and Row appearances
        /// whenever appearance painting changes.
        /// </summary>
        private void Appearance_PaintChanged( object sender, EventArgs e )
        {
            SetTreeListViewBackColor( BackColor );
        }

        /// <summary>
        /// Keeps the empty area and the rows on the control's own BackColor. DefaultUi sets it to
        /// Transparent.
        /// </summary>
        private void GarvanexTreeList2_BackColorChanged( object sender, EventArgs e )
        {
            Appearance.Empty.BackColor = BackColor;
            Appearance.Row.BackColor = BackColor;
        }

        /// <summary>
        /// Fills the checkbox area with the node's highlight color so the row color continues under
        /// the checkbox. Handled is not set, so the built-in drawing still runs. Nodes with no
        /// highlight are left untouched.
        /// </summary>
        private void GarvanexTreeList2_CustomDrawNodeCheckBox( object sender, CustomDrawNodeCheckBoxEventArgs e )
        {
            Color nodeColor = GetNodeColor( e.Node );
            if ( nodeColor.IsEmpty )
                return;
            e.Graphics.FillRectangle(
                e.Cache.GetSolidBrush( nodeColor ),
                e.Bounds );
        }

        /// <summary>
        /// Same fill as the checkbox area, applied to the node image area.
        /// </summary>
        private void GarvanexTreeList2_CustomDrawNodeImages( object sender, CustomDrawNodeImagesEventArgs e )
        {
            Color nodeColor = GetNodeColor( e.Node );
            if ( nodeColor.IsEmpty )
                return;
            e.Graphics.FillRectangle( e.Cache.GetSolidBrush( nodeColor ), e.Bounds );
        }

        /// <summary>
        /// Indents use the same appearance update as cells, so the highlight reaches the tree lines
        /// too.
        /// </summary>
        private void GarvanexTreeList2_CustomDrawNodeIndent( object sender, CustomDrawNodeIndentEventArgs e )
        {
            UpdateAppearance( e.Node, e.Appearance );
        }

        /// <summary>
        /// In single-select mode, the node under the cursor is focused on mouse-down. The hit test
        /// uses the current cursor position converted to client coordinates rather than e.Location.
        /// </summary>
        private void GarvanexTreeList2_MouseDown( object sender, MouseEventArgs e )
        {
            var treeList = (TreeList)sender;
            TreeListHitInfo hitInfo = treeList.CalcHitInfo( treeList.PointToClient( MousePosition ) );
            if ( OptionsSelection.MultiSelect || hitInfo.Node == null )
                return;
            SetFocusedNode( hitInfo.Node );
        }

        private void GarvanexTreeList2_MouseLeave( object sender, EventArgs e )
        {
            HotTrackRowHandle = null;
        }

        /// <summary>
        /// Only checkbox, state image and cell hits set the hot-tracked node. Any other hit type
        /// clears it, so the highlight disappears over headers and empty space.
        /// </summary>
        private void GarvanexTreeList2_MouseMove( object sender, MouseEventArgs e )
        {
            var treeList = (TreeList)sender;
            var hitInfo = treeList.CalcHitInfo( new Point( e.X, e.Y ) );
            if ( hitInfo.HitInfoType == HitInfoType.CheckBox
                 || hitInfo.HitInfoType == HitInfoType.StateImage
                 || hitInfo.HitInfoType == HitInfoType.Cell )
            {
                HotTrackRowHandle = hitInfo.Node;
            }
            else
            {
                HotTrackRowHandle = null;
            }
        }

        /// <summary>
        /// Reacts only to releases inside the header check rectangle held by the view info. An
        /// empty rectangle contains no point, so nothing happens when the header checkbox is
        /// absent.
        /// </summary>
        private void GarvanexTreeList2_MouseUp( object sender, MouseEventArgs e )
        {
            if ( !ViewInfo.CheckRect.Contains( e.Location ) )
            {
                return;
            }

            ProcessHeaderCheckClick();
        }

        /// <summary>
        /// Uses the same hit logic as MouseMove, because scrolling moves rows under a stationary
        /// cursor and the tracked node must follow.
        /// </summary>
        private void GarvanexTreeList2_MouseWheel( object sender, MouseEventArgs e )
        {
            var treeList = (TreeList)sender;
            var hitInfo = treeList.CalcHitInfo(new Point(e.X, e.Y));
            if (hitInfo.HitInfoType == HitInfoType.CheckBox
                 || hitInfo.HitInfoType == HitInfoType.StateImage
                 || hitInfo.HitInfoType == HitInfoType.Cell)
            {
                HotTrackRowHandle = hitInfo.Node;
            }
            else
            {
                HotTrackRowHandle = null;
            }
        }

        private void GarvanexTreeList2_NodeCellStyle( object sender, GetCustomNodeCellStyleEventArgs e )
        {
            UpdateAppearance( e.Node, e.Appearance );
        }

        /// <summary>
        /// Repaints only when the recomputed header state differs from the stored one.
        /// </summary>
        private void GarvanexTreeList2_NodeChanged( object sender, NodeChangedEventArgs e )
        {
            if ( UpdateHeaderCheckEdit() )
                Invalidate();
        }

        /// <summary>
        /// This is attached only while AllowRowClickToSelect is true, and it reacts only to clicks
        /// that land on a row cell.
        /// </summary>
        private void GarvanexTreeListView_Click( object sender, EventArgs e )
        {
            var treeList = (TreeList)sender;
            var treeListHitInfo = treeList.CalcHitInfo( treeList.PointToClient( MousePosition ) );
            if ( treeListHitInfo == null || treeListHitInfo.HitInfoType != HitInfoType.Cell || treeListHitInfo.Node == null )
                return;
            // The next state comes from GetNextCheckState and honors AllowIndeterminateCheckState.
            // Whether children and parents follow is left to SetNodeCheckState through
            // AllowRecursiveNodeChecking.
            SetNodeCheckState( treeListHitInfo.Node, GetNextCheckState( treeListHitInfo.Node.CheckState, OptionsBehavior.AllowIndeterminateCheckState ),
                OptionsBehavior.AllowRecursiveNodeChecking );
        }

        /// <summary>
        /// Returns the state shared by every node in the collection and all of its descendants,
        /// Indeterminate if they differ, and null for an empty collection. For example, roots
        /// [Checked, Checked] where the second has children [Checked, Unchecked] give
        /// Indeterminate, because the children's common state differs from their parent's. Leaf
        /// nodes return null from their empty child list, so only their own state counts.
        /// </summary>
        private static CheckState? GetCommonState( IEnumerable<TreeListNode> nodes )
        {
            CheckState? state = null;
            foreach ( TreeListNode node in nodes )
            {
                var childState = GetCommonState( node.Nodes );
                if ( childState != null && node.CheckState != childState )
                    return CheckState.Indeterminate;

                if ( state == null )
                    state = node.CheckState;
                else if ( state != node.CheckState )
                    return CheckState.Indeterminate;
            }

            return state;
        }

        /// <summary>
        /// Maps check states to the nullable bool a CheckEdit expects, with Indeterminate becoming
        /// null. Any other value throws.
        /// </summary>
        private bool? GetEditValue( CheckState checkState )
        {
            switch ( checkState )
            {
                case CheckState.Unchecked:
                    return false;
                case CheckState.Checked:
                    return true;
                case CheckState.Indeterminate:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException( "checkState", checkState, null );
            }
        }

        /// <summary>
        /// With indeterminate allowed, the cycle is Unchecked, Indeterminate, Checked, Unchecked.
        /// Otherwise it alternates between Unchecked and Checked. Any other value throws.
        /// </summary>
        private CheckState GetNextCheckState( CheckState checkState, bool allowInterediate )
        {
            switch ( checkState )
            {
                case CheckState.Unchecked:
                    return !allowInterediate ? CheckState.Checked : CheckState.Indeterminate;
                case CheckState.Checked:
                    return CheckState.Unchecked;
                case CheckState.Indeterminate:
                    return CheckState.Checked;
                default:
                    throw new ArgumentOutOfRangeException( "checkState", checkState, null );
            }
        }

        /// <summary>
        /// nodeColor starts empty, so a selected node, or the focused node in single-select mode,
        /// takes SelectedRow.BackColor directly. A focused node then takes FocusedRow.BackColor, or
        /// a Blend with it at 0.3 darkened by 0.05 if already colored. Hot tracking applies only
        /// when that focused branch is not taken. A plain unselected, unfocused, untracked node
        /// returns Color.Empty, which every caller treats as no change. Any color found goes
        /// through RemoveAlpha before it is returned.
        /// </summary>
        private Color GetNodeColor( TreeListNode node )
        {
            var nodeColor = Color.Empty;
            if ( node.Selected || ( !OptionsSelection.MultiSelect && node.Focused ) )
                nodeColor = nodeColor.IsEmpty
                    ? Appearance.SelectedRow.BackColor
                    : nodeColor.Blend( Appearance.SelectedRow.BackColor, 0.3f ).ChangeColorBrightness( -0.05f );
            if ( node.Focused && OptionsSelection.EnableAppearanceFocusedRow )
                nodeColor = nodeColor.IsEmpty
                    ? Appearance.FocusedRow.BackColor
                    : nodeColor.Blend( Appearance.FocusedRow.BackColor, 0.3f ).ChangeColorBrightness( -0.05f );
            else
                if ( IsDataRowHotTracked( node ) )
                    nodeColor = nodeColor.IsEmpty
                        ? HotTrackBackColor
                        : nodeColor.Blend( HotTrackBackColor, 0.3f ).ChangeColorBrightness( -0.05f );
            if ( !nodeColor.IsEmpty )
                nodeColor = nodeColor.RemoveAlpha();
            return nodeColor;
        }

        /// <summary>
        /// The tree is frozen and NodeChanged is detached while nodes are mass-checked, so the
        /// header state is not recomputed for each node. The finally block recomputes it once,
        /// reattaches the handler and ends the update, even when a handler sets Handled. An
        /// Unchecked or Indeterminate header checks all nodes, and a Checked header unchecks all.
        /// </summary>
        private void ProcessHeaderCheckClick()
        {
            BeginUpdate();
            NodeChanged -= GarvanexTreeList2_NodeChanged;
            try
            {
                var e = new HeaderCheckboxEventArgs( _checkEditState );
                OnHeaderCheckBoxClicked( e );
                _checkEditState = e.CheckState;
                if ( e.Handled )
                    return;
                switch ( e.CheckState )
                {
                    case CheckState.Unchecked:
                    case CheckState.Indeterminate:
                        NodesIterator.DoLocalOperation( x => x.CheckAll(), Nodes );
                        break;
                    case CheckState.Checked:
                        NodesIterator.DoLocalOperation( x => x.UncheckAll(), Nodes );
                        break;
                }
            }
            finally
            {
                UpdateHeaderCheckEdit();
                NodeChanged += GarvanexTreeList2_NodeChanged;
                EndUpdate();
            }
        }

        private void RefreshRowGently( TreeListNode prevHotTrackRow )
        {
            RefreshNode( prevHotTrackRow );
        }

        /// <summary>
        /// Assigning BackColor also raises BackColorChanged, which writes the same color into the
        /// Empty and Row appearances.
        /// </summary>
        private void SetTreeListViewBackColor( Color color )
        {
            BackColor = color;
            Appearance.Empty.BackColor = color;
            Appearance.Row.BackColor = color;
        }

        /// <summary>
        /// Custom drawing applies only to the first visible column and only when a check rectangle
        /// exists. A caption that would start within 3 pixels of the checkbox's right edge is moved
        /// right and narrowed by the same amount. For example, a caption at X=2 with width 100 and
        /// a checkbox right edge of 18 becomes X=21 with width 81. The header is painted, the
        /// checkbox is drawn over it, and Handled suppresses the default header drawing.
        /// </summary>
        private void treeList1_CustomDrawColumnHeader( object sender, CustomDrawColumnHeaderEventArgs e )
        {
            if ( ViewInfo.CheckRect.IsEmpty )
                return;

            if ( e.Column == null || e.Column.VisibleIndex != 0 )
                return;

            var args = (ColumnInfo)e.ObjectArgs;

            Rectangle rc = args.CaptionRect;

            if ( rc.Left < ViewInfo.CheckRect.Right + 3 )
            {
                Rectangle newR = args.CaptionRect;
                newR.X = ViewInfo.CheckRect.Right + 3;
                newR.Width = newR.Width - ( newR.X - args.CaptionRect.X );
                args.CaptionRect = newR;
            }

            e.Painter.DrawObject( args );
            DrawCheckBox( e.Graphics, CheckEdit, ViewInfo.CheckRect, _checkEditState );
            e.Handled = true;
        }

        /// <summary>
        /// UseBackColor must be set as well, or the assigned BackColor would not override the
        /// default appearance.
        /// </summary>
        private void UpdateAppearance( TreeListNode node, AppearanceObject appearance )
        {
            var nodeColor = GetNodeColor( node );
            if ( nodeColor.IsEmpty )
                return;
            appearance.BackColor = nodeColor;
            appearance.Options.UseBackColor = true;
        }

        /// <summary>
        /// Returns true only when the stored header state actually changed, and returns false at
        /// once while the header checkbox is hidden. An empty tree has no common state, so it shows
        /// Indeterminate.
        /// </summary>
        private bool UpdateHeaderCheckEdit()
        {
            if ( !ShowCheckboxInHeader ) return false;
            CheckState state = GetCommonState( Nodes ) ?? CheckState.Indeterminate;
            if ( _checkEditState == state ) return false;
            _checkEditState = state;
            return true;
        }

        private bool UpdateNode( TreeListNode node, CheckState checkState, bool recursive )
        {
            if ( !UpdateNode( node, checkState ) )
                return false;
            if ( !recursive )
                return true;
            BeginUpdate();
            try
            {
                UpdateChildNodes( node, node.CheckState );
                UpdateParentNodes( node, node.CheckState );
                return true;
            }
            finally
            {
                EndUpdate();
            }
        }

        private bool UpdateNode( TreeListNode node, CheckState checkState )
        {
            var queryCheckNodeEventArgs = RaiseBeforeCheckNode( node, node.CheckState, checkState );
            if ( !queryCheckNodeEventArgs.CanCheck )
                return false;
            node.CheckState = checkState;
            RaiseAfterCheckNode( node );
            return true;
        }

        private void UpdateParentNodes( TreeListNode node, CheckState check )
        {
            if ( node.ParentNode == null )
                return;
            bool flag = false;
            for ( int index = 0; index < node.ParentNode.Nodes.Count; ++index )
            {
                CheckState checkState = node.ParentNode.Nodes[index].CheckState;
                if ( !check.Equals( checkState ) )
                {
                    flag = true;
                    break;
                }
            }
            CheckState check1 = flag ? CheckState.Indeterminate : check;
            if ( !UpdateNode( node.ParentNode, check1 ) )
                return;
            UpdateParentNodes( node.ParentNode, check );
        }

        private void UpdateChildNodes( TreeListNode node, CheckState check )
        {
            for ( int index = 0; index < node.Nodes.Count; ++index )
            {
                if ( UpdateNode( node.Nodes[index], check ) )
                    UpdateChildNodes( node.Nodes[index], check );
            }
        }

        #region Markables

        /// <summary>
        /// Fits column widths to their content and passes the current AutoWidth setting to
        /// BestFitColumns. The control is returned so calls can be chained.
        /// </summary>
        public GarvanexTreeList2 AutoFit()
        {
            BestFitColumns( OptionsView.AutoWidth );
            return this;
        }

        /// <summary>
        /// Converts each column caption to upper case in place.
        /// </summary>
        public void Capitalize()
        {
            foreach ( TreeListColumn column in Columns )
                column.Caption = column.Caption.ToUpper();
        }

        public GarvanexTreeList2 CapitalizeColumnCaptions()
        {
            Capitalize();
            return this;
        }

        public GarvanexTreeList2 ColumnAutoWidth( bool value = true )
        {
            OptionsView.AutoWidth = value;
            return this;
        }

        /// <summary> Applies default UI state of this control for Garvanex applications. Changing Ui styles? Change this, because it overrides basic styles.</summary>
        public GarvanexTreeList2 DefaultUi()
        {
            // Bound data must expose these field names for the tree to build its hierarchy and
            // previews.
            KeyFieldName = "Id";
            ParentFieldName = "ParentId";
            PreviewFieldName = "Preview";

            OptionsBehavior.AllowCopyToClipboard = false;
            OptionsBehavior.AutoPopulateColumns = false;
            OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            OptionsBehavior.Editable = false;
            OptionsBehavior.PopulateServiceColumns = true;
            OptionsBehavior.ReadOnly = true;

            OptionsCustomization.AllowBandMoving = false;
            OptionsCustomization.AllowBandResizing = true;
            OptionsCustomization.AllowColumnMoving = false;
            OptionsCustomization.AllowColumnResizing = true;
            OptionsCustomization.AllowQuickHideColumns = false;
            OptionsCustomization.ShowBandsInCustomizationForm = false;

            OptionsFilter.AllowFilterEditor = false;
            OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;

            OptionsLayout.AddNewColumns = false;

            OptionsMenu.EnableColumnMenu = false;
            OptionsMenu.EnableFooterMenu = false;
            OptionsMenu.ShowAutoFilterRowItem = false;

            OptionsNavigation.AutoMoveRowFocus = true;
            OptionsNavigation.UseTabKey = true;

            OptionsSelection.EnableAppearanceFocusedCell = false;

            OptionsView.AllowGlyphSkinning = true;
            OptionsView.AllowHtmlDrawHeaders = true;
            OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            OptionsView.ShowBandsMode = DefaultBoolean.False;
            OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            OptionsView.ShowHorzLines = false;
            OptionsView.ShowIndicator = false;
            OptionsView.ShowVertLines = false;
            OptionsSelection.EnableAppearanceFocusedRow = true;

            // The UI style is applied last, so any value it sets overrides the options assigned
            // above.
            BackColor = Color.Transparent;
            Ui.ApplyUiStyle( this, Ui.ControlStyles.TreeStyle );
            return this;
        }

        public GarvanexTreeList2 MultiSelect()
        {
            OptionsSelection.MultiSelect = true;
            return this;
        }

        /// <summary>
        /// Sets both Editable and ReadOnly so cells can neither open editors nor accept values.
        /// </summary>
        public GarvanexTreeList2 Readonly()
        {
            OptionsBehavior.Editable = false;
            OptionsBehavior.ReadOnly = true;
            return this;
        }

        public GarvanexTreeList2 SingleSelect()
        {
            OptionsSelection.MultiSelect = false;
            return this;
        }

        #endregion
    }
}
