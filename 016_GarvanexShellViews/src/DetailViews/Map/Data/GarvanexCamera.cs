/*
 * Wraps a map camera so it can be tied to a central server map item. Initialize stores the item,
 * gives the camera a numbered default title and restores its layout from the item's UI data, while
 * UpdateCSObjectUiData writes the layout back. The title follows the linked resource when one is
 * set and falls back to the default title otherwise. Initialize must run before the link or title
 * is used, since both go through the map item. A nested properties class shows the camera in a
 * property grid and converts colors between the drawing and DirectX types.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.ImageMap;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using DevExpress.XtraEditors.Repository;
using DColor = System.Drawing.Color;
using SColor = SharpDX.Color;

namespace Garvanex.Shell.Views.DetailViews.Map.Data
{
	public class GarvanexCamera : Camera, IGarvanexMapObject
	{
		public GarvanexCamera()
		{
		}

		/// <summary>
		/// Copies the default title and takes the source's map item, while the base copy
		/// constructor handles the drawing state.
		/// </summary>
		public GarvanexCamera(GarvanexCamera other) : base(other)
		{
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
		}

		public string DefaultTitle { get; set; }
        /// <summary>
        /// Reads and writes the link stored on the map item, so MapItem must be set first. Each
        /// assignment refreshes the title; assigning zero brings back the default title.
        /// </summary>
        public int LinkedResourceId
        {
            get { return MapItem.LinkedResourceId; }
            set
            {
                MapItem.LinkedResourceId = value;

                UpdateTitle();
            }
        }

        public CentralServer.MapItem MapItem { get; private set; }

        public bool Initialize(ImageMapData data, CentralServer.MapItem mapItem)
        {
            MapItem = mapItem;

            // The new camera is numbered one past the cameras already in the data, so with two
            // present the default title is formatted with 3.
            var camCount = data.GetAllItems().OfType<Camera>().Count() + 1;
            DefaultTitle = String.Format(Garvanex.Shell.Properties.Resources.GarvanexMapData_Camera_DefaultTitle_Format, camCount );
            UpdateTitle();

            // Empty or blank UI data counts as success and keeps the default layout. Otherwise the
            // result is whether SetUiData could apply the stored text.
            if (string.IsNullOrWhiteSpace(mapItem.UIData))
                return true;
            if (SetUiData(data, mapItem.UIData))
                return true;

            return false;
        }

        public CentralServer.ICSObject CSObject
        {
            get { return MapItem; }
        }

        /// <summary>
        /// Stores the camera's current state in the given scene on the map item, the reverse of the
        /// restore done in Initialize.
        /// </summary>
        public void UpdateCSObjectUiData(ImageMapData scene)
        {
            MapItem.UIData = this.GetUiData(scene);
        }

        public override object Clone()
		{
			return new GarvanexCamera(this);
		}

		#region UI

		protected override IUiProperties CreateUiProperties()
		{
			return new GarvanexCameraUiProperties(this);
		}

		/// <summary>
		/// A link id of zero means no link and selects the default title. Any other id is turned
		/// into a display name by the shared resource formatter.
		/// </summary>
		private void UpdateTitle()
		{
            Title = (MapItem.LinkedResourceId != default(int) ? MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter) : DefaultTitle);
		}

		/// <summary>
		/// Property-grid view of one camera. Every value is read from or written to the owner, and
		/// the icon and color setters call OnUpdated afterwards.
		/// </summary>
		public class GarvanexCameraUiProperties : UiProperties<GarvanexCamera>
		{
			public GarvanexCameraUiProperties(GarvanexCamera owner) : base(owner)
			{
			}

            [Category("Appearance")]
            [Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexUiProperties_Title), ResourceType = typeof(Properties.Resources), Order = 0)]
            [Garvanex.Infrastructure.Annotations.UsedImplicitly]
            public string Title => Owner.Title;

            [Category("Appearance")]
            [Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexCameraUiProperties_LinkedResource), ResourceType = typeof(Properties.Resources), Order = 1)]
			[EditorControl(typeof(CustomRepositoryItem<ChannelEditor>), true)]
			[Infrastructure.Annotations.UsedImplicitly]
            public int LinkedResourceId
			{
                get { return Owner.LinkedResourceId; }
			    set { Owner.LinkedResourceId = value; }
			}

            [Category("Appearance")]
            [Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexUiProperties_Icon), ResourceType = typeof(Properties.Resources), Order = 2)]
            [EditorControl(typeof(CustomRepositoryItem<DynamicIconEditor>), true)]
			[Infrastructure.Annotations.UsedImplicitly]
			public string IconId
			{
				get
				{
					// A blank icon id, or one missing from the bitmap cache, is shown as a fixed
					// placeholder id. The setter turns that same placeholder back into null, so
					// picking it clears the owner's icon.
					if (String.IsNullOrWhiteSpace(Owner.IconId) || !(Controls.UiGlobals.BitmapCache.ContainsKey(Owner.IconId)))
						return String.Format("{0}{1}", (object) '_', (object) 9);
					return Owner.IconId;
				}
				set
				{
					if (value == $"{'_'}{9}")
						value = null;
					Owner.IconId = value;
					OnUpdated();
				}
			}

            [Category("Appearance")]
            [Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexUiProperties_IconColor), ResourceType = typeof(Properties.Resources), Order = 3)]
            [EditorControl(typeof(RepositoryItemColorEdit), true)]
			[Infrastructure.Annotations.UsedImplicitly]
			public DColor IconColor
			{
                get
                {
					// A missing color is shown as Color.Empty, and an empty color written back is
					// stored as no color, so the grid can clear the color.
					var color = Owner.IconColor;
					return color?.ToColor() ?? DColor.Empty;
				}
				set
				{
					Owner.IconColor = (!value.IsEmpty ? new SColor?(value.ToColor()) : new SColor?()); OnUpdated();
				}
			}

            [Category("Appearance")]
            [Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexUiProperties_TitleColor), ResourceType = typeof(Properties.Resources), Order = 4)]
            [EditorControl(typeof(RepositoryItemColorEdit), true)]
			[Infrastructure.Annotations.UsedImplicitly]
            public DColor TitleColor
			{
                get
                {
                    // Same null and empty mapping as the icon color.
                    var color = Owner.TitleColor;
                    return color?.ToColor() ?? DColor.Empty;
                }
				set
				{
				    Owner.TitleColor = (!value.IsEmpty ? new SColor?(value.ToColor()) : new SColor?());
				    OnUpdated();
				}
			}

			/// <summary>
			/// Angle and view angle have no setter here, so the grid shows the owner's values
			/// read-only.
			/// </summary>
			[Category("Appearance")]
			[Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexCameraUiProperties_RotationAngle), ResourceType = typeof(Properties.Resources), Order = 5)]
            [Infrastructure.Annotations.UsedImplicitly]
            public double Angle => Owner.Angle;

			[Category("Appearance")]
			[Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexCameraUiProperties_ViewAngle), ResourceType = typeof(Properties.Resources), Order = 6)]
            [Infrastructure.Annotations.UsedImplicitly]
			public double ViewAngle => Owner.ViewAngle;

            /// <summary>
            /// Shown as the length of the radius vector and has no setter here.
            /// </summary>
            [Category("Appearance")]
            [Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexCameraUiProperties_Radius), ResourceType = typeof(Properties.Resources), Order = 7)]
            [Infrastructure.Annotations.UsedImplicitly]
            public double Radius => Owner.RadiusVector.Length;

			[Category("Appearance")]
			[Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexCameraUiProperties_ShowSector), ResourceType = typeof(Properties.Resources), Order = 8)]
            [EditorControl(typeof(RepositoryItemCheckEdit))]
			[Infrastructure.Annotations.UsedImplicitly]
			public bool IsSectorVisible
			{
                get
                {
                    return Owner.IsSectorVisible;
                }
				set
				{
				    Owner.IsSectorVisible = value;
				}
			}

			[Category("Appearance")]
			[Display(Name = nameof(Garvanex.Shell.Properties.Resources.GarvanexCameraUiProperties_RotateImage), ResourceType = typeof(Properties.Resources), Order = 9)]
            [EditorControl(typeof(RepositoryItemCheckEdit))]
			[Infrastructure.Annotations.UsedImplicitly]
			public bool IsIconRotatable
			{
                get
                {
                    return Owner.IsIconRotatable;
                }
				set
				{
				    Owner.IsIconRotatable = value;
				}
			}
		}

		#endregion
	}
}
