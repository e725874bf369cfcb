/*
 * Holds the XML form of a Door's UI data under the root element CsDoorUiData: a relative location,
 * six optional bitmap slots and an optional HTML color string. XmlSerializer finds each
 * ShouldSerializeX method by name and leaves null members out. On reading, an absent element stays
 * null, which Door.SetUiData turns into the default slot or no title color.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

using Garvanex.Infrastructure.Annotations;

namespace Garvanex.D2D.Maps
{
    [Serializable]
    [XmlRoot("CsDoorUiData")]
    public class DoorUiData
    {
        public PointF RelativeLocation;

        public BitmapData? BitmapData1;

        public BitmapData? BitmapData2;

        public BitmapData? BitmapData3;

        public BitmapData? BitmapData4;

        public BitmapData? BitmapData5;

        public BitmapData? BitmapData6;

        public string TitleColor;

        public bool ShouldSerializeBitmapData1()
        {
            return BitmapData1 != null;
        }

        public bool ShouldSerializeBitmapData2()
        {
            return BitmapData2 != null;
        }

        public bool ShouldSerializeBitmapData3()
        {
            return BitmapData3 != null;
        }

        public bool ShouldSerializeBitmapData4()
        {
            return BitmapData4 != null;
        }

        public bool ShouldSerializeBitmapData5()
        {
            return BitmapData5 != null;
        }

        public bool ShouldSerializeBitmapData6()
        {
            return BitmapData6 != null;
        }

		[UsedImplicitly]
		public bool ShouldSerializeTitleColor()
		{
			return TitleColor != null;
		}
    }
}
