/*
 * Serializable record of a map link's UI settings: a relative location, an icon id, and the icon
 * and title colours as strings. The OptionalField VersionAdded markers let streams written without
 * the later fields still deserialize. The ShouldSerialize methods follow the XmlSerializer naming
 * convention, so each null string is left out of the XML.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.D2D.Maps
{
    [Serializable]
    [XmlRoot("CsMapLinkUiData")]
    public class MapLinkUiData
    {
        public PointF RelativeLocation;

        [OptionalField(VersionAdded = 2)]
        public string IconId;

        [OptionalField(VersionAdded = 3)]
        public string IconColor;

        [OptionalField(VersionAdded = 4)]
        public string TitleColor;

        #region Tests for serialization

        /// <summary>
        /// XmlSerializer finds these methods by name, so renaming a field means renaming its
        /// matching method too.
        /// </summary>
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

        [UsedImplicitly]
        public bool ShouldSerializeIconId()
        {
            return IconId != null;
        }

        #endregion
    }
}
