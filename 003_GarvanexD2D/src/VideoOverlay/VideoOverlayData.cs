/*
 * Holds the video overlay scene's items and supplies the property-grid view of the scene. The
 * properties object is created on first request and reused after that. Clone makes a new instance
 * through the base copy constructor.
 */
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;
using Garvanex.D2D;

namespace Garvanex.D2D.VideoOverlay
{
    public class VideoOverlayData : SceneData<VideoOverlayItem>, IUiPropertiesProvider
    {

        private VideoOverlayUiProperties _uiProperties;

        #region Construction

        public VideoOverlayData()
        {
        }

        protected VideoOverlayData(VideoOverlayData other)
            : base(other)
        {
        }

        #endregion

        #region IUiPropertiesProvider stuff

        IUiProperties IUiPropertiesProvider.GetUiProperties(object context)
        {
            // Created on first use and cached; the context is ignored. A clone starts with no
            // cached object and builds its own.
            return _uiProperties ?? (_uiProperties = new VideoOverlayUiProperties(this));
        }

        #endregion

        #region SceneData overrides

        public override object Clone()
        {
            return new VideoOverlayData(this);
        }

        public override IEnumerable<VideoOverlayItem> GetAllItems()
        {
            // Returns the base Items collection itself.
            return Items;
        }       
        #endregion

    }// class VideoOverlayData
}// namespace Garvanex.D2D.VideoOverlay
