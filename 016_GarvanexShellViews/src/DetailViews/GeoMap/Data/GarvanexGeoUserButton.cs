/*
 * Shows a user-placed button on a geo map and keeps its data in a server MapItem. Initialize must
 * run before the linked resource id or the title is used, because both read MapItem, which the
 * default constructor leaves unset. The title shows the linked resource's display name, or a
 * numbered default title when no resource is linked. Position and appearance are restored from
 * MapItem.UIData at initialization and written back by UpdateCsObject. The nested properties class
 * shows these values in a property grid, turning unset colors and missing icons into values the
 * editors can show.
 */
using System.Drawing;
using System.Linq;
using System.Windows;
using Garvanex.Controls;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.Data;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using Garvanex.Shell.Views.DetailViews.Map.Editors;

using DevExpress.XtraEditors.Repository;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
	public class GarvanexGeoUserButton : Garvanex.D2D.Maps.UserButton, IGarvanexGeoMapObject
	{
		public GarvanexGeoUserButton()
		{
		}

		/// <summary>
		/// Title is copied from the source as it stands and is not recomputed from the linked
		/// resource.
		/// </summary>
		public GarvanexGeoUserButton(GarvanexGeoUserButton other)
			: base(other)
		{
			DefaultTitle = other.DefaultTitle;
			MapItem = other.MapItem;
			Title = other.Title;
		}

		/// <summary>
		/// Returns the title we will use if the button is not linked to a resource.
		/// </summary>
		public string DefaultTitle { get; set; }

		/// <summary>
		/// Gets or sets the linked resource ID.
		/// </summary>
		/// <value>
		/// The linked resource ID.
		/// </value>
		public int LinkedResourceId
		{
			get
			{
				return MapItem.LinkedResourceId;
			}
			set
			{
				// The title is refreshed right after the id changes, so the grid and the map show
				// the new resource name at once.
				MapItem.LinkedResourceId = value;
				UpdateTitle();
			}
		}

		/// <summary>
		/// The server map item reference that holds the button information.
		/// </summary>
		public CentralServer.MapItem MapItem { get; private set; }

		/// <summary>
		/// Initializes the specified geo map.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="mapItem">Map item to initialize from.</param>
		public bool Initialize(Garvanex.D2D.Maps.GeoMap.GeoMapData data,
			CentralServer.MapItem mapItem)
		{
			MapItem = mapItem;

			// Numbers the default title by counting the user buttons already in the data and
			// adding one, so with two present the format gets 3.
			var userButtonCount = data.GetAllItems().OfType<Garvanex.D2D.Maps.UserButton>().Count() + 1;

			DefaultTitle = string.Format(Resources.GarvanexMapData_UserButton_DefaultTitle_Format, userButtonCount);
			// Sets the title before UI data is parsed, so a button that fails to parse still has a
			// title.
			UpdateTitle();

			// A blank UIData marks a new button, and it keeps its default appearance and counts as
			// success.
			if (string.IsNullOrWhiteSpace(mapItem.UIData))
			{
				return true;
			}

			// The result of SetUiData decides success, so unreadable UI data makes Initialize
			// return false.
			if (SetUiData(data, mapItem.UIData))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets CentralServer ICSObject
		/// </summary>
		public ICSObject CsObject { get { return MapItem; } }

		/// <summary>
		/// Updates the CS object.
		/// </summary>
		/// <param name="scene">The scene.</param>
		public void UpdateCsObject(Garvanex.D2D.Maps.GeoMap.GeoMapData scene)
		{
			// Serializes the button's current scene state into the MapItem, so the server copy
			// changes only when this is called.
			MapItem.UIData = GetUiData(scene);
		}

		public override object Clone()
		{
			return new GarvanexGeoUserButton(this);
		}

		protected override Garvanex.D2D.IUiProperties CreateUiProperties()
		{
			return new GarvanexGeoUserButtonUiProperties(this);
		}

		private void UpdateTitle()
		{
			// A linked id of 0 means no resource is linked, and then the numbered default title is
			// shown.
			Title = MapItem.LinkedResourceId != 0
				? MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
				: DefaultTitle;
		}

		public class GarvanexGeoUserButtonUiProperties : Garvanex.D2D.UiProperties<GarvanexGeoUserButton>
		{
			public GarvanexGeoUserButtonUiProperties(GarvanexGeoUserButton owner)
				: base(owner)
			{
			}

			/// <summary>
			/// The title is read-only here, because it always comes from the linked resource or the
			/// default title.
			/// </summary>
			[System.ComponentModel.Category("Appearance")]
			[System.ComponentModel.DataAnnotations.Display(Name = "GarvanexUiProperties_Title", ResourceType = typeof(Resources), Order = 0)]
			[UsedImplicitly]
			public string Title { get { return Owner.Title; } }

			[System.ComponentModel.Category("Appearance")]
			[System.ComponentModel.DataAnnotations.Display(Name = "GarvanexUiProperties_Icon", ResourceType = typeof(Resources), Order = 2)]
			[UsedImplicitly]
			[EditorControl(typeof(Garvanex.Controls.CustomRepositoryItem.Generic.CustomRepositoryItem<DynamicIconEditor>), showInDialog: true)]
			public string IconId
			{
				get
				{
					// An empty icon id, or one not found in the bitmap cache, is shown as the
					// sentinel id built from "_" and 61, so the editor always has a value to
					// display.
					if (string.IsNullOrWhiteSpace(Owner.IconId) ||
						!UiGlobals.BitmapCache.ContainsKey(Owner.IconId))
					{
						return "_" + 61;
					}

					return Owner.IconId;
				}
				set
				{
					// The sentinel id chosen in the editor is stored as null, so that choice
					// clears the custom icon and does not save the sentinel itself.
					if (value == "_" + 61)
					{
						value = null;
					}

					Owner.IconId = value;
					OnUpdated();
				}
			}

			[System.ComponentModel.Category("Appearance")]
			[System.ComponentModel.DataAnnotations.Display(Name = "GarvanexUiProperties_IconColor", ResourceType = typeof(Resources), Order = 3)]
			[EditorControl(typeof(RepositoryItemColorEdit), showInDialog: true)]
			[UsedImplicitly]
			public Color IconColor
			{
				get
				{
					if (Owner.IconColor == null)
					{
						return Color.Empty;
					}

					return Owner.IconColor.Value.ToColor();
				}
				set
				{
					// Color.Empty stands for "no color", which is stored as null so the button
					// uses its default color.
					Owner.IconColor = value.IsEmpty ? (SharpDX.Color?)null : value.ToColor();
					OnUpdated();
				}
			}

			[System.ComponentModel.Category("Appearance")]
			[System.ComponentModel.DataAnnotations.Display(Name = "GarvanexUiProperties_TitleColor", ResourceType = typeof(Resources), Order = 4)]
			[EditorControl(typeof(RepositoryItemColorEdit), showInDialog: true)]
			[UsedImplicitly]
			public Color TitleColor
			{
				get
				{
					if (Owner.TitleColor == null)
					{
						return Color.Empty;
					}

					return Owner.TitleColor.Value.ToColor();
				}
				set
				{
					Owner.TitleColor = value.IsEmpty ? (SharpDX.Color?)null : value.ToColor();
					OnUpdated();
				}
			}

			[System.ComponentModel.Category("Appearance")]
			[System.ComponentModel.DataAnnotations.Display(Name = "UiProperties_Coordinate", ResourceType = typeof(Resources), Order = 5)]
			[UsedImplicitly]
			public GeoCoordinate Coordinate
			{
				get
				{
					// Converts the scene point to a geo coordinate relative to the scene's bounds,
					// so SceneData must be set before the grid reads this.
					GeoCoordinate result = Owner.Location.PointToGeoCoordinate(Owner.SceneData.Bounds);
					return result;
				}
				set
				{
					System.Windows.Point location = value.GeoCoordinateToPoint(Owner.SceneData.Bounds);
					Owner.Location = location;
				}
			}

			[System.ComponentModel.Category("Appearance")]
			[System.ComponentModel.DataAnnotations.Display(Name = "GarvanexUserButtonUiProperties_LinkedResource", ResourceType = typeof(Resources), Order = 1)]
			[EditorControl(typeof(Garvanex.Controls.CustomRepositoryItem.Generic.CustomRepositoryItem<UserButtonEditor>), showInDialog: true)]
			[UsedImplicitly]
			public int LinkedResourceId
			{
				get
				{
					return Owner.LinkedResourceId;
				}
				set
				{
					// Goes through the owner's property so that the title is rebuilt as well.
					Owner.LinkedResourceId = value;
				}
			}
		}
	}
}
