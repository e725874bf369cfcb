/*
 * Layout calculation for GarvanexTreeList2. It places a header check box area in the first column
 * and shifts each row's indent and data area right by the tree's left padding. It also lays out
 * each row's button, check box and images itself. Hit tests inside the header check box area
 * return an empty result instead of the base hit test.
 */
namespace Garvanex.Controls.Grids.CustomTreeList {
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Internal;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.ViewInfo;

    public class GarvanexTreeListViewInfo : TreeListViewInfo {
        /// <summary>
        /// Header check box bounds, recomputed on every column layout. The value is Rectangle.Empty
        /// when no box is shown, so GetHitTest never matches it.
        /// </summary>
        public Rectangle CheckRect;
        readonly GarvanexTreeList2 _tree;

        public GarvanexTreeListViewInfo(GarvanexTreeList2 tree)
            : base((TreeList) tree) {
            _tree = tree;
        }

        public override void CalcColumnsInfo() {
            base.CalcColumnsInfo();
            // The area is cleared when there are no columns, when check boxes are off, or when the
            // tree hides the header check box.
            if (ColumnsInfo.Columns.Count == 0 || !_tree.OptionsView.ShowCheckBoxes || !_tree.ShowCheckboxInHeader) {
                CheckRect = Rectangle.Empty;
                return;
            }
            // At least one column exists here.
            var info = (ColumnInfo) ColumnsInfo.Columns[0];
            // Example: a left padding of 4 and a TreeLevelWidth of 18, with the root shown, place
            // the box 22 pixels right of the first column's left edge.
            int checkOffset = _tree.Padding.Left;
            if (_tree.AlignCheckBoxWithRoot && _tree.OptionsView.ShowRoot)
                checkOffset += _tree.TreeLevelWidth;

            CheckRect = new Rectangle(info.Bounds.Left + checkOffset, info.Bounds.Top, RC.CheckBoxSize.Width,
                info.Bounds.Height);
        }

        /// <summary>
        /// Points inside the header box get a fresh, empty hit test, so base hit testing such as
        /// column header hits is skipped there.
        /// </summary>
        public override TreeListHitTest GetHitTest(Point pt) {
            if (CheckRect.Contains(pt))
                return new TreeListHitTest();
            return base.GetHitTest(pt);
        }

        /// <summary>
        /// Replaces the base row indent calculation. The order of steps matters because each image
        /// box starts at the right edge of the one before it, beginning at the indent's right edge.
        /// </summary>
        protected override void CalcRowIndentInfo(RowInfo ri) {
            if (TreeList.OptionsView.ShowIndicator) {
                UpdateIndicatorInfo(ri.IndicatorInfo,
                    new Rectangle(ri.Bounds.Location, new Size(ViewRects.IndicatorWidth, ri.Bounds.Height)));
                ri.IndicatorInfo.ImageIndex = GetRowIndicatorImageIndex(ri);

                if (!TreeList.OptionsView.ShowColumns && IsFirstRowInList(ri))
                    ri.TopMostIndicator = true;
            }

            // When all columns are fixed to the right, the method returns after the indicator, and
            // no indent, button or image bounds are set.
            if (_tree.HasAllColumnsFixedRight)
                return;

            // The indent width adds the tree's left padding to the level width. For example, view
            // level 2, LevelWidth 18 and padding 4 give 40 pixels. Unless the indent is fixed, it
            // also shifts left by the horizontal scroll offset LeftCoord.
            ri.IndentInfo.Bounds = new Rectangle(ri.Bounds.Left + ri.IndicatorInfo.Bounds.Width -
                                                 (IsFixedIndent ? 0 : TreeList.LeftCoord), ri.Bounds.Top,
                GetViewLevel(ri.Level) * RC.LevelWidth + _tree.Padding.Left, ri.Bounds.Height);

            if (ri.Node.HasChildren && TreeList.OptionsView.ShowButtons && ri.Level - RootLevel > -1) {
                // A button is shown when the node has no child nodes loaded yet (count 0) or has a
                // child that is visible under the current filter, taking Smart filter mode into
                // account.
                if ((ri.Node.Nodes.Count > 0 &&
                     TreeListFilterHelper.HasVisibleChildren(ri.Node,
                         _tree.GetActualTreeListFilterMode() == FilterMode.Smart)) ||
                    ri.Node.Nodes.Count == 0) {
                    int center = ri.Bounds.Height/2;
                    // The button is centered horizontally in the cell for the node's level and
                    // vertically in the row.
                    ri.ButtonBounds = new Rectangle(ri.IndentInfo.Bounds.Left + (ri.Level - RootLevel)*RC.LevelWidth +
                                                    RC.LevelWidth/2 - RC.PlusMinusButtonSize.Width/2,
                        ri.IndentInfo.Bounds.Top + center - RC.PlusMinusButtonSize.Height/2,
                        RC.PlusMinusButtonSize.Width, RC.PlusMinusButtonSize.Height);
                }
            }
            // The auto filter row stops here, after the indicator, indent and button, and gets no
            // check box or images.
            if (IsAutoFilterRow(ri))
                return;
            int x = ri.IndentInfo.Bounds.Right;
            int height = ri.Bounds.Height;
            if (!RC.CheckBoxSize.IsEmpty) {
                ri.CheckBounds = new Rectangle(x, ri.IndentInfo.Bounds.Top,
                    RC.CheckBoxSize.Width, height);
                x += RC.CheckBoxSize.Width;
            }
            ri.SelectImageBounds = new Rectangle(x, ri.IndentInfo.Bounds.Top,
                RC.SelectImageSize.Width, height);
            x += RC.SelectImageSize.Width;
            CalcSelectImage(ri);
            ri.StateImageBounds = new Rectangle(x, ri.SelectImageBounds.Top,
                RC.StateImageSize.Width, height);
            CalcStateImage(ri);
            ri.IndentInfo.LevelWidth = RC.LevelWidth;
            ri.IndentInfo.TreeLineBrush = CalcTreeLineBrush(ri);
            CalcRowIndentItems(ri);
        }

        /// <summary>
        /// Data cells start after the same extra left padding that widens the indent.
        /// </summary>
        protected override Point GetDataBoundsLocation(TreeListNode node, int top) {
            var point = base.GetDataBoundsLocation(node, top);
            point.X += _tree.Padding.Left;
            return point;
        }

        /// <summary>
        /// True only when no rows have been added to RowsInfo yet.
        /// </summary>
        private bool IsFirstRowInList(RowInfo ri) {
            return RowsInfo.Rows.Count == 0;
        }
    }
}
