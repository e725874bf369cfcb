/*
 * Holds a UserButton's XML data under the root CsUserButtonUiData. XmlSerializer uses each
 * ShouldSerialize method by name to omit a null IconId, IconColor or TitleColor, and
 * UserButton.SetUiData reads an omitted field back as null.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Garvanex.Infrastructure.Annotations;

namespace Garvanex.D2D.Maps
{
	[Serializable]
	[XmlRoot( "CsUserButtonUiData" )]
	public class UserButtonUiData
	{
		public PointF RelativeLocation;

		[OptionalField( VersionAdded = 2 )]
		public string IconId;

		[OptionalField( VersionAdded = 3 )]
		public string IconColor;

		[OptionalField( VersionAdded = 4 )]
		public string TitleColor;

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
