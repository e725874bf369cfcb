/*
 * Holds a POS text overlay's box and text-retention settings in scene-relative form and exposes
 * them to a property editor. Relative size and location are converted to and from the absolute
 * Size and Location against the scene size. Each of these setters clamps against the other, so the
 * box stays inside the 0..1 scene area. LineCount and LineTimeout are limited to 1..100 and 1..60.
 * A private adapter, created once per output, rounds box values to three decimals, writes edits
 * back through these clamping setters and then calls OnUpdated.
 */
using System;
using Garvanex.Data;
using Garvanex.D2D;
using Garvanex.D2D.VideoOverlay;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using SharpDX;
using Size = System.Windows.Size;

namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
	/// <summary>
	/// Represents the <see cref="GarvanexPosOutput"/> class.
	/// </summary>
	public class GarvanexPosOutput : PosOutput, IUiPropertiesProvider
	{
		#region Private Fields

		private int _lineCount;
		private int _lineTimeout;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the number of lines to retain.
		/// </summary>
		/// <value>The number of lines to retain.</value>
		public int LineCount
		{
			get { return _lineCount; }
			// Out-of-range values are clamped, not rejected: 0 becomes 1 and 250 becomes 100.
			set
			{
				if (value < 1)
				{
					value = 1;
				}

				if (value > 100)
				{
					value = 100;
				}

				_lineCount = value;
			}
		}

		/// <summary>
		/// Gets or sets the line timeout.
		/// </summary>
		/// <value>The line timeout.</value>
		public int LineTimeout
		{
			get { return _lineTimeout; }
			// Clamped to 1..60 the same way, so the editor shows the stored value rather than what
			// was typed.
			set
			{
				if (value < 1)
				{
					value = 1;
				}

				if (value > 60)
				{
					value = 60;
				}

				_lineTimeout = value;
			}
		}

		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>The size.</value>
		public Size2F RelativeSize
		{
			get { return Size.ToRelative(SceneData.Bounds.Size).ToSize2F(); }
			set
			{
				if (value.Width < 0.0f)
				{
					value.Width = 0.0f;
				}

				if (value.Height < 0.0f)
				{
					value.Height = 0.0f;
				}

				// Width may not reach past the right edge from the current left position: with
				// RelativeLocation.X at 0.7, a requested width of 0.5 is cut to 0.3; height
				// follows the same rule against Y.
				if (value.Width > 1.0f - RelativeLocation.X)
				{
					value.Width = 1.0f - RelativeLocation.X;
				}

				if (value.Height > 1.0f - RelativeLocation.Y)
				{
					value.Height = 1.0f - RelativeLocation.Y;
				}

				Size = value.ToSize().ToAbsolute(SceneData.Bounds.Size);
			}
		}

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		public Vector2 RelativeLocation
		{
			get { return Location.ToRelative(SceneData.Bounds.Size).ToVector2(); }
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

				// Movement is limited by the current size, so with a width of 0.4 the left edge
				// stops at 0.6; the size setter keeps the mirror rule against location.
				if (value.X > 1.0f - RelativeSize.Width)
				{
					value.X = 1.0f - RelativeSize.Width;
				}

				if (value.Y > 1.0f - RelativeSize.Height)
				{
					value.Y = 1.0f - RelativeSize.Height;
				}

				Location = new System.Windows.Point(value.X, value.Y).ToAbsolute(SceneData.Bounds.Size);
			}
		}

		#endregion

		private GarvanexPosOutputUiProperties _uiProperties;

		/// <summary>
		/// Gets the UI properties.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns></returns>
		public IUiProperties GetUiProperties(object context)
		{
			// Created on first use and cached, so every caller gets the same adapter; context is
			// not used.
			return _uiProperties ?? (_uiProperties = new GarvanexPosOutputUiProperties(this));
		}

		private class GarvanexPosOutputUiProperties : UiProperties<GarvanexPosOutput>
		{
			public GarvanexPosOutputUiProperties(GarvanexPosOutput owner)
				: base(owner)
			{
			}
	
			[UsedImplicitly]
			[Display(Name = "UiProperties_Size_DisplayName", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 1)]
			[Category("Appearance")]
			public System.Drawing.SizeF Size
			{
				get
				{
					// Rounded to three decimals for display; the owner keeps the unrounded
					// absolute size.
					var location = Owner.RelativeSize;
					return new System.Drawing.SizeF((float)Math.Round(location.Width, 3), (float)Math.Round(location.Height, 3));
				}
				set
				{
					// The owner trims the size against its current location, so the grid may show
					// a smaller value than the one entered.
					Owner.RelativeSize = value.ToSize2F();
					OnUpdated();
				}
			}

			[UsedImplicitly]
			[Display(Name = "UiProperties_Location_DisplayName", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 2)]
			[Category("Appearance")]
			public UiPointF Location
			{
				get
				{
					var location = Owner.RelativeLocation;
					return new UiPointF((float)Math.Round(location.X, 3), (float)Math.Round(location.Y, 3));
				}
				set
				{
					// The owner pulls the point back so the box still fits, which can move it less
					// than requested.
					Owner.RelativeLocation = new Vector2(value.X, value.Y);
					OnUpdated();
				}
			}

			[UsedImplicitly]
			[Category("Appearance")]
			[Display(Name = "UiProperties_LineCount_DisplayName", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 3)]
			public int LineCount
			{
				get { return Owner.LineCount; }
				set
				{
					// The owner clamps to 1..100, and the getter then reports the clamped value.
					Owner.LineCount = value;
					OnUpdated();
				}
			}

			[Category("Appearance")]
			[UsedImplicitly]
			[Display(Name = "UiProperties_TimeoutSeconds_DisplayName", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 4)]
			public int LineTimeout
			{
				get { return Owner.LineTimeout; }
				set
				{
					// The owner clamps to 1..60 before storing.
					Owner.LineTimeout = value;
					OnUpdated();
				}
			}


		}
	}
}
