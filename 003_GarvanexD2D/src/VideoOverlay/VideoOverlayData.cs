using System.Collections.Generic;
using Garvanex.Description;
using Garvanex.EditorUtilities.Structs;
using Garvanex.Management;
using Garvanex.Preferences;
using Garvanex.Resources.Localization;
using Garvanex.PropertyGridEditor;
using Garvanex.DotNetUtilities.Extensions;
using Garvanex.Resources.XmlResources;
using Garvanex.Preferences.Grid.UndoSupport;
using Garvanex.Resources.Types;
using UndoRedo = Garvanex.Preferences.Grid.UndoSupport.UndoRedo;
using Garvanex.Infrastructure.Reflection;
using Garvanex.Infrastructure.Utililities;
using Garvanex.D2D;

namespace Garvanex.D2D.VideoOverlay
{
    /// <summary>
    /// Scene data holding the overlay items; it also provides the property grid view.
    /// </summary>
    public class VideoOverlayData : SceneData<VideoOverlayItem>, IUiPropertiesProvider
    {

        private VideoOverlayUiProperties _uiProperties;

        #region Construction

        public VideoOverlayData()
        {
        }

        /// <summary>
        /// The UI properties wrapper is not copied. A clone builds its own wrapper on first
        /// request.
        /// </summary>
        protected VideoOverlayData(VideoOverlayData other)
            : base(other)
        {
        }

        #endregion

        #region IUiPropertiesProvider stuff

        IUiProperties IUiPropertiesProvider.GetUiProperties(object context)
        {
            // Created lazily once and then reused, so the property grid always sees the same
            // wrapper for this data.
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
            return Items;
        }       
        #endregion

    }// class VideoOverlayData
}// namespace Garvanex.D2D.VideoOverlay
