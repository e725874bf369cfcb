/*
 * A split container whose splitter is never thinner than a designer-set MinSplitterSize. The
 * container swaps in its own view info, and that view info takes the larger of MinSplitterSize and
 * the size the skin painter needs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexSplitContainer : SplitContainerControl
    {
        private int _minSplitterSize = 0;
        
        [Category("Appearance"), DefaultValue(0), Description("The minimum size (width or height) of splitter. Default value is 0.")]
        public int MinSplitterSize
        {
           get { return _minSplitterSize; }
           set {
                _minSplitterSize = value;
                this.OnPropertiesChanged();
                // Raises the properties-changed notification and re-lays out, so a new minimum
                // shows at once.
                this.PerformLayout();
           }
        }

        protected override DevExpress.XtraEditors.Drawing.SplitContainerViewInfo CreateContainerInfo()
        {
            return new GarvanexSplitContainerViewInfo(this); 
        }
    }

    public class GarvanexSplitContainerViewInfo : DevExpress.XtraEditors.Drawing.SplitContainerViewInfo {

       
        public GarvanexSplitContainerViewInfo(GarvanexSplitContainer container):
           base(container) { }

        protected override int GetSplitterSize() {
            // Graphics is borrowed for measuring and released in finally, even if CalcSize throws.
            GInfo.AddGraphics(null);
            try {
                int size = CalcSize(GInfo.Graphics);
                return size;
            }
            finally {
                GInfo.ReleaseGraphics();
            }
        }

        protected virtual int CalcSize(Graphics g) {
             // E.g. a MinSplitterSize of 8 with a painter minimum of 5 gives 8; with the default
             // 0, the painter size wins.
             return Math.Max(((GarvanexSplitContainer)Container).MinSplitterSize, Helper.GetSize(ObjectPainter.CalcObjectMinBounds(g, Splitter.Painter, Splitter.Info).Size));
        }
    }
}
