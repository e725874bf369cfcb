/*
 * View info for the custom repository item that reports row height from the hosted DrawControl's
 * height, or the editor's minimum height when the item has no ControlType.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.CustomRepositoryItem
{
    public class CustomControlViewInfo : BaseEditViewInfo, IHeightAdaptable
    {
        public CustomControlViewInfo(RepositoryItem item): 
            base(item)
        {
        }

        #region IHeightAdaptable
        int IHeightAdaptable.CalcHeight(GraphicsCache cache, int width)
        {
            var props = (CustomRepositoryItem) Item;
            if (props.ControlType == null)
            {
                return CalcMinHeight(cache.Graphics);
            }
            return props.DrawControl.Height;
        }
        #endregion IHeightAdaptable
    }
}
