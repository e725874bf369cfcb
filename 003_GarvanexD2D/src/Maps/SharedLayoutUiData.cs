/*
 * Carries a SharedLayout's UI data as XML under the root CsSharedLayoutUiData. OptionalField marks
 * fields added later for version-tolerant runtime serialization, and the ShouldSerialize methods
 * make XmlSerializer omit each string that is null.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Garvanex.Infrastructure.Annotations;

namespace Garvanex.D2D.Maps
{
	[Serializable]
	[XmlRoot( "CsSharedLayoutUiData" )]
	public class SharedLayoutUiData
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
