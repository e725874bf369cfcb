/*
 * A map overlay portal whose location and size are kept as fractions of the scene bounds and
 * clamped to stay inside the scene. A nested UiProperties class exposes those relative values, the
 * colour, the opacity and the linked resource to a property grid. GetUiData and SetUiData store
 * the same relative geometry, plus an HTML colour and a separate opacity byte, as XML in
 * GarvanexPortalUiData. The single SharpDX colour is split into its RGB part and its alpha, and
 * each setter keeps the part it does not edit.
 */
namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
	using System;
	using System.Drawing;
	using Garvanex.Controls.Controls;
	using Garvanex.Controls.CustomRepositoryItem;
	using Garvanex.Controls.CustomRepositoryItem.Generic;
	using Garvanex.D2D;
	using Garvanex.D2D.VideoOverlay;
	using Garvanex.Infrastructure.Annotations;
	using Garvanex.Infrastructure.Serialization;
	using Garvanex.Infrastructure.Ui;
	using Garvanex.Shell.Properties;
	using Resources = Garvanex.Shell.Properties.Resources;
	using Garvanex.Shell.Views.DetailViews.Shared.Editors;
	using DevExpress.XtraEditors.Repository;
	using SharpDX;

	public class GarvanexPortal : Garvanex.D2D.VideoOverlay.Portal, IUiPropertiesProvider
	{
		private GarvanexPortalUiProperties _uiProperties;

		/// <summary>
		/// The getter converts the absolute Location by the scene size. The setter clamps X to 0
		/// through 1 - width and Y the same way with the height, using the current RelativeSize.
		/// For example, with a width of 0.3, an X of 0.9 becomes 0.7.
		/// </summary>
		public SharpDX.Vector2 RelativeLocation
		{
			get { return Helpers.ToVector2(Garvanex.D2D.HelpersD2D.ToRelative(Location, SceneData.Bounds.Size)); }
			set
			{
				if (value.X < 0)
				{
					value.X = 0;
				}

				if (value.Y < 0)
				{
					value.Y = 0;
				}

				if (value.X > 1 - RelativeSize.Width)
				{
					value.X = 1 - RelativeSize.Width;
				}

				if (value.Y > 1 - RelativeSize.Height)
				{
					value.Y = 1 - RelativeSize.Height;
				}

				Location = value.ToPoint().ToAbsolute(SceneData.Bounds.Size);
			}
		}

		/// <summary>
		/// The setter clamps the width to 0 through 1 - X using the current RelativeLocation. For
		/// example, at X 0.6, a width of 0.5 becomes 0.4. Because each setter clamps against the
		/// other's current value, the order in which they are set changes the result.
		/// </summary>
		public SharpDX.Size2F RelativeSize
		{
			get { return HelpersD2D.ToSize2F(Garvanex.D2D.HelpersD2D.ToRelative(Size, SceneData.Bounds.Size)); }
			set
			{
				if (value.Width < 0)
				{
					value.Width = 0;
				}

				if (value.Height < 0)
				{
					value.Height = 0;
				}

				if (value.Width > 1 - RelativeLocation.X)
				{
					value.Width = 1 - RelativeLocation.X;
				}

				if (value.Height > 1 - RelativeLocation.Y)
				{
					value.Height = 1 - RelativeLocation.Y;
				}

				Size = value.ToSize().ToAbsolute(SceneData.Bounds.Size);
			}
		}

		/// <summary>
		/// Created on first request and reused afterwards; the context argument is not used.
		/// </summary>
		public IUiProperties GetUiProperties(object context)
		{
			return _uiProperties ?? (_uiProperties = new GarvanexPortalUiProperties(this));
		}

		/// <summary>
		/// The portal as its MapItem's UIData stores it: location and size relative to the scene,
		/// colour and opacity.
		/// </summary>
		public string GetUiData()
		{
			return new GarvanexPortalUiData
			{
				RelativeLocation = new PointF(RelativeLocation.X, RelativeLocation.Y),
				RelativeSize = new SizeF(RelativeSize.Width, RelativeSize.Height),
				Color = ColorTranslator.ToHtml(global::System.Drawing.Color.FromArgb(Color.R, Color.G, Color.B)),
				Opacity = Color.A
			}.SerializeXml();
		}

		/// <summary>False, with the portal left as it was, when the text holds no stored portal.</summary>
		public bool SetUiData(string xml)
		{
			GarvanexPortalUiData data;
			if (!xml.TryDeserializeXml(out data))
				return false;

			// The size first, since the location is clamped against it.
			RelativeSize = new SharpDX.Size2F(data.RelativeSize.Width, data.RelativeSize.Height);
			RelativeLocation = new SharpDX.Vector2(data.RelativeLocation.X, data.RelativeLocation.Y);
			// The colour is rebuilt from the HTML RGB and the stored opacity byte as alpha.
			var color = ColorTranslator.FromHtml(data.Color);
			Color = new SharpDX.Color(color.R, color.G, color.B, data.Opacity);
			return true;
		}

		private class GarvanexPortalUiProperties : UiProperties<GarvanexPortal>
		{
			public GarvanexPortalUiProperties(GarvanexPortal owner)
				: base(owner)
			{
			}

			[Garvanex.Controls.Grids.CustomPropertyGrid.EditorControl(typeof(RepositoryItemColorEdit))]
			[global::System.ComponentModel.DataAnnotations.Display(
				Name = "GarvanexUiProperties_Color",
				ResourceType = typeof(Resources),
				Order = 3)]
			[UsedImplicitly]
			[System.ComponentModel.Category("Appearance")]
			public global::System.Drawing.Color Color
			{
				// The getter forces alpha to 255 so the grid shows an opaque colour. The setter
				// keeps the portal's current alpha by dividing it by 255 into SharpDX's 0 to 1
				// float.
				get { return global::System.Drawing.Color.FromArgb(255, Owner.Color.ToColor()); }
				set
				{
					Owner.Color = new SharpDX.Color((SharpDX.Vector3)value.ToColor().ToColor3(), Owner.Color.A / 255f);
					OnUpdated();
				}
			}

			[UsedImplicitly]
			[System.ComponentModel.Category("Appearance")]
			[global::System.ComponentModel.DataAnnotations.Display(
				Name = "GarvanexMapLinkUiProperties_LinkedResource",
				ResourceType = typeof(Resources),
				Order = 5)]
			[Garvanex.Controls.Grids.CustomPropertyGrid.EditorControl(typeof(CustomRepositoryItem<PortalLinkedResourceEditor>), true)]
			public int LinkedResourceId
			{
				get { return Owner.LinkedResourceId; }
				set
				{
					Owner.LinkedResourceId = value;
					OnUpdated();
				}
			}

			[UsedImplicitly]
			[System.ComponentModel.Category("Appearance")]
			[global::System.ComponentModel.DataAnnotations.Display(
				Name = "UiProperties_Location_DisplayName",
				ResourceType = typeof(Resources),
				Order = 2)]
			public UiPointF Location
			{
				get
				{
					SharpDX.Vector2 location = Owner.RelativeLocation;
					// Rounded to three decimals only for display, so 0.12345 shows as 0.123. An
					// edited value goes unrounded into RelativeLocation, which clamps it.
					return new UiPointF((float)Math.Round(location.X, 3), (float)Math.Round(location.Y, 3));
				}
				set
				{
					Owner.RelativeLocation = new SharpDX.Vector2(value.X, value.Y);
					OnUpdated();
				}
			}

			[System.ComponentModel.Category("Appearance")]
			[global::System.ComponentModel.DataAnnotations.Display(
				Name = "GarvanexUiProperties_Opacity",
				ResourceType = typeof(Resources),
				Order = 4)]
			[Garvanex.Controls.Grids.CustomPropertyGrid.EditorControl(typeof (OpacityRepositoryItemTrackBar), true)]
			public byte Opacity
			{
				// Alpha as a byte. The setter keeps the RGB and scales the byte into a float, so
				// 128 becomes about 0.502.
				get { return Owner.Color.A; }
				set
				{
					Owner.Color = new SharpDX.Color((SharpDX.Vector3)Owner.Color.ToColor3(), value/255f);
					OnUpdated();
				}
			}

			[UsedImplicitly]
			[System.ComponentModel.Category("Appearance")]
			[global::System.ComponentModel.DataAnnotations.Display(
				Name = "UiProperties_Size_DisplayName",
				ResourceType = typeof(Resources),
				Order = 1)]
			public SizeF Size
			{
				get
				{
					SharpDX.Size2F size = Owner.RelativeSize;
					// Same three-decimal display rounding as Location; the setter passes the value
					// to RelativeSize, which clamps it against the current location.
					return new SizeF((float)Math.Round(size.Width, 3), (float)Math.Round(size.Height, 3));
				}
				set
				{
					Owner.RelativeSize = value.ToSize2F();
					OnUpdated();
				}
			}
		}
	}

	/// <summary>
	/// A portal as stored in the UIData of its MapItem.
	/// </summary>
	public class GarvanexPortalUiData
	{
		/// <summary>
		/// Location and size are fractions of the scene bounds, as read from the portal's relative
		/// properties.
		/// </summary>
		public PointF RelativeLocation;

		public SizeF RelativeSize;

		public string Color;

		public byte Opacity;
	}

	public class OpacityRepositoryItemTrackBar : GarvanexRepositoryItemTrackBar, ICustomRepositoryItem
	{
		/// <summary>
		/// The range 0 to 255 matches the byte alpha that Opacity edits.
		/// </summary>
		public OpacityRepositoryItemTrackBar()
		{
			Minimum = 0;
			Maximum = 255;
			TickStyle = System.Windows.Forms.TickStyle.None;

			AllowMouseWheel = true;
		}

		public bool IsInstantUpdate { get; set; }

		/// <summary>
		/// Overridden with an empty body, so the base class's handling of this event does not run.
		/// </summary>
		protected override void OnOwnerEditChanged()
		{ }
	}
}
