namespace Garvanex.D2D.Maps
{
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Xml.Serialization;

    using Infrastructure.Annotations;

    using Point = System.Windows.Point;

    /// <summary>The camera ui data.</summary>
    [Serializable]
    [XmlRoot("CsCameraUiData")]
    public class CameraUiData
    {
        /// <summary>
        /// Nullable so that files without this element can be told apart from an explicit false.
        /// </summary>
        public bool? IsIconRotatable = null;

        /// <summary>Gets or sets the required icon color.</summary>
        public string IconColor;

        /// <summary>Gets or sets the required icon Id.</summary>
        public string IconId;

        /// <summary>Gets or sets the is sector visible.</summary>
        public bool IsSectorVisible;

        /// <summary>Gets or sets the relative location.</summary>
        public PointF RelativeLocation;

        /// <summary>Gets or sets the relative radius point.</summary>
        public PointF RelativeRadiusPoint;

        /// <summary>Gets or sets the view angle.</summary>
        public float ViewAngle;

        /// <summary>Gets or sets the title color.</summary>
        public string TitleColor;

        /// <summary>
        /// XmlSerializer calls ShouldSerializeX by name, so these methods leave null fields out of
        /// the XML.
        /// </summary>
        [UsedImplicitly]
        public bool ShouldSerializeIsIconRotatable()
        {
            return IsIconRotatable != null;
        }

        [UsedImplicitly]
        public bool ShouldSerializeIconId()
        {
            return IconId != null;
        }

        [UsedImplicitly]
        public bool ShouldSerializeIconColor()
        {
            return IconColor != null;
        }

        [UsedImplicitly]
        public bool ShouldSerializeTitleColor()
        {
            return TitleColor != null;
        }
    }
}
