/*
 * Base class for overlay items. It adds an item type that only subclasses can set, plus a
 * title-visibility flag, and its copy constructor passes both to copies. It also provides handle
 * methods that do nothing until a subclass overrides them.
 */
using System.Windows;
using Point2 = System.Windows.Point;

namespace Garvanex.D2D.VideoOverlay
{
    public abstract class VideoOverlayItem : SceneItem
    {
        #region Construction

        protected VideoOverlayItem()
        {
        }

        protected VideoOverlayItem(VideoOverlayItem other)
            : base(other)
        {
            IsTitleVisible = other.IsTitleVisible;
            VideoOverlayItemType = other.VideoOverlayItemType;
        }

        #endregion

        public VideoOverlayItemType VideoOverlayItemType { get; protected set; }

        public bool IsTitleVisible { get; set; }


        #region implemented Item-Members

        /// <summary>
        /// None means no handle is under the point; items without handles keep this.
        /// </summary>
        public virtual HandleType GetHandleTypeByPoint(ISceneData sceneData, Point2 point)
        {
            return HandleType.None;
        }

        /// <summary>
        /// No-op by default, so dragging a handle on an item without an override changes nothing.
        /// </summary>
        public virtual void SetHandleLoction(ISceneData sceneData, HandleType handleType, Point2 point)
        { }

        #endregion
    }// class VideoOverlayItem
}// namespace Garvanex.D2D.VideoOverlay
