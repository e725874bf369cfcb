using System.Drawing;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// отрисовщик панели, учитывающий смещение картинки
    /// </summary>
    public class GarvanexPanelSkinGroupObjectPainter : SkinGroupObjectPainter
    {
        /// <summary>
        /// Initializes a new instance of the SkinGroupPainter class
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="provider"></param>
        /// <param name="groupPanelSkinElementName"></param>
        public GarvanexPanelSkinGroupObjectPainter(IPanelControlOwner owner, ISkinProvider provider, string groupPanelSkinElementName) : base(owner, provider, groupPanelSkinElementName)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the SkinGroupPainter class
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="provider"></param>
        public GarvanexPanelSkinGroupObjectPainter(IPanelControlOwner owner, ISkinProvider provider) : base(owner, provider)
        {
            
        }

        public override Rectangle CalcContentImageRectangle(GroupObjectInfoArgs info)
        {
            var basicResult = base.CalcContentImageRectangle(info);
            // Requires info to be GarvanexPanelGroupObjectInfoArgs, otherwise the cast throws.
            // GarvanexPanel always supplies that type.
            var garvanexPanelInfo = (GarvanexPanelGroupObjectInfoArgs) info;

            // The offset shifts the image without resizing it. A base rectangle at (10,10) with an
            // offset of (5,-2) is drawn at (15,8).
            basicResult.X += garvanexPanelInfo.ContentImageOffset.X; 
            basicResult.Y += garvanexPanelInfo.ContentImageOffset.Y; 

            return basicResult;
        }
    }
}
