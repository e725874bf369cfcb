namespace Garvanex.Maps.ImageMap
{
    #region using Directives

    using System;
    using System.Drawing;

    #endregion

    /// <summary>
    /// Image map UI data.
    /// </summary>
    [Serializable]
    public class CsMapUiData
    {
        /// <summary>
        /// Gets or sets the relative location of the image within the map.
        /// x,y values are stored in the range 0 - 1.
        /// </summary>
        public PointF RelativeImageLocation { get; set; }

        /// <summary>
        /// Gets or sets the relative size of the image within the map.
        /// w,h values are stored in the range 0 - 1.
        /// </summary>
        public SizeF RelativeImageSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the map area in pixels.
        /// </summary>
        public SizeF Size { get; set; }
    }
}
