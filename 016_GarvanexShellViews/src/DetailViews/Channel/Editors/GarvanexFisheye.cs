/*
 * Keeps a fisheye overlay's circle, held as a square Rectangle in scene pixels, in scene-relative
 * terms and exposes it to a property editor. GarvanexFisheye converts a relative center and
 * diameter to and from the absolute Rectangle, clamping each to 0..1. It lazily creates one
 * GarvanexFisheyeUiProperties per instance. That adapter rounds values to three decimals for
 * display and writes edits back through the owner's clamping setters. It then refreshes its own
 * property notifications and raises Updated.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using CentralServer;
using Garvanex.Data;
using Garvanex.D2D;
using Garvanex.D2D.VideoOverlay;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Ui;
using SharpDX;

namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
	public class GarvanexFisheye : Fisheye, IUiPropertiesProvider
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the relative diameter.
		/// </summary>
		/// <value>The relative diameter.</value>
		public float RelativeDiameter
		{
			// The diameter is relative to the scene diagonal, not its width: in a 640x480 scene
			// the diagonal is 800, so a 400-wide rectangle reads as 0.5.
			get { return (float)(Rectangle.Width / SceneData.Bounds.Size.ToVector().Length); }
			set
			{
				if (value < 0.0f)
				{
					value = 0.0f;
				}

				if (value > 1.0f)
				{
					value = 1.0f;
				}

				var center = Rectangle.Center();
				// The radius is half the diagonal times the clamped value, and the new square
				// keeps the old center; with an 800 diagonal and 0.5, r = 200 and the square is
				// 400x400.
				var r = SceneData.Bounds.Size.ToVector().Length / 2.0f * value;
				Rectangle = new Rect(
					center.X - r, center.Y - r,
					2.0f * r, 2.0f * r);
			}
		}

		/// <summary>
		/// Gets or sets the relative center.
		/// </summary>
		/// <value>The relative center.</value>
		public Vector2 RelativeCenter
		{
			get { return Rectangle.Center().ToRelative(SceneData.Bounds.Size).ToVector2(); }
			set
			{
				if (value.X < 0.0f)
				{
					value.X = 0.0f;
				}

				if (value.Y < 0.0f)
				{
					value.Y = 0.0f;
				}

				if (value.X > 1.0f)
				{
					value.X = 1.0f;
				}

				if (value.Y > 1.0f)
				{
					value.Y = 1.0f;
				}

				// Location is the top-left corner, so half the width is subtracted on both axes;
				// the rectangle is square, so Width also stands in for Height.
				Location = value
					.ToPoint()
					.ToAbsolute(SceneData.Bounds.Size)
					- new Vector(Rectangle.Width / 2.0, Rectangle.Width / 2.0);
			}
		}

		#endregion

		/// <summary>
		/// Initializes the specified center.
		/// </summary>
		/// <param name="center">The center.</param>
		/// <param name="relativeDiameter">The relative diameter.</param>
		public void Initialize(Vector2 center, float relativeDiameter)
		{
			// Zeroing the rectangle first makes the center setter place a zero-size square on the
			// center point, and the diameter setter then grows it around that same point.
			Rectangle = new Rect(0, 0, 0, 0);
			RelativeCenter = center;
			RelativeDiameter = relativeDiameter;
		}

		private GarvanexFisheyeUiProperties _uiProperties;

		public IUiProperties GetUiProperties(object context)
		{
			// Created on first use and then reused for every caller; the context argument is
			// ignored.
			return _uiProperties ?? (_uiProperties = new GarvanexFisheyeUiProperties(this));
		}

		public MountTypes MountType { get; set; }
	}

	[View(typeof(FisheyePropertiesView))]
	class GarvanexFisheyeUiProperties : ChangeableViewModel, IUiProperties
	{
		public GarvanexFisheyeUiProperties(GarvanexFisheye owner)
		{
			Owner = owner;
		}

		[Category("Appearance")]
		[UsedImplicitly]
		[Display(Name = "Fisheye_UiProperties_Center_DisplayName", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 1)]
		public UiPointF Location
		{
			get
			{
				var location = Owner.RelativeCenter;
				return new UiPointF((float)Math.Round(location.X, 3), (float)Math.Round(location.Y, 3));
			}
			set
			{
				Owner.RelativeCenter = new Vector2(value.X, value.Y);
				RaiseUpdated();
			}
		}

		[Browsable(false)]
		[NotifyPropertyChanged(false)]
		public float X
		{
			get { return Location.X; }
			set
			{
				// Goes through the Location setter, so the owner clamps the edited coordinate to
				// 0..1 before it is stored.
				var location = Location;
				location.X = value;
				Location = location;
				RaiseUpdated();
			}
		}

		[Browsable(false)]
		[NotifyPropertyChanged(false)]
		public float Y
		{
			get { return Location.Y; }
			set
			{
				var location = Location;
				location.Y = value;
				Location = location;
				RaiseUpdated();
			}
		}

		[Category("Appearance")]
		[UsedImplicitlyAttribute]
		[Display(Name = "Fisheye_UiProperties_Diameter_DisplayName", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 2)]
		[NotifyPropertyChanged(false)]
		public float Diameter
		{
			// Rounded to three decimals for display only; the owner keeps the unrounded rectangle.
			get { return (float)Math.Round(Owner.RelativeDiameter, 3); }
			set
			{
				Owner.RelativeDiameter = value;
				RaiseUpdated();
			}
		}

		[NotifyPropertyChanged(false)]
		[Browsable(false)]
		public MountTypes MountType
		{
			get { return Owner.MountType; }
			set
			{
				Owner.MountType = value;
				RaiseUpdated();
			}
		}

		public GarvanexFisheye Owner { get; private set; }

		#region IUiProperties implementation

		IUiPropertiesProvider IUiProperties.Owner
		{
			get { return Owner; }
		}

		public event EventHandler Updated;

		public void RaiseUpdated()
		{
			// Refreshes the bound properties first, then tells Updated listeners that the fisheye
			// changed.
			NotifyProperties(false);
			OnUpdated();
		}

		protected virtual void OnUpdated()
		{
			// Copying the handler into a local means a subscriber removed between the check and
			// the call cannot cause a null invocation.
			var handler = Updated;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		#endregion
	}
}
