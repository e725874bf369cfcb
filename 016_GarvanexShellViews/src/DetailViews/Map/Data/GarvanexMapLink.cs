/*
 * Wraps a server MapItem as a map link on an image map and keeps the link's title, linked resource
 * and UI data in step with that record. Initialize must run first. It attaches the MapItem,
 * numbers a default title by counting the links already in the scene, and restores any saved UI
 * data. UpdateCSObjectUiData later writes the UI data back. LinkedResourceId and the title read
 * and write through MapItem, so they fail while MapItem is still null. The nested UiProperties
 * class exposes the title, linked resource, icon and colors to the property grid, and converts
 * between nullable SharpDX colors and System.Drawing colors.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.ImageMap;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Shell.Views.DetailViews.Map.Data {
    public class GarvanexMapLink : MapLink, IGarvanexMapObject {
        public GarvanexMapLink() {}

        /// <summary>
        /// The copy refers to the same MapItem object as the original, so a later change to its
        /// LinkedResourceId or UIData through either object is seen by both.
        /// </summary>
        public GarvanexMapLink(GarvanexMapLink other) : base(other) {
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
            Title = other.Title;
        }

        public string DefaultTitle {
            get;
            set;
        }

        /// <summary>
        /// The value lives on MapItem, not here. Setting it also recomputes Title, so a nonzero id
        /// replaces the default title with the resource's display name.
        /// </summary>
        public int LinkedResourceId {
            get {
                return MapItem.LinkedResourceId;
            }
            set {
                MapItem.LinkedResourceId = value;
                UpdateTitle();
            }
        }

        public CentralServer.MapItem MapItem {
            get;
            private set;
        }

        public bool Initialize(ImageMapData data, CentralServer.MapItem mapItem) {
            // Counts every MapLink already in the scene and adds one. With two existing links, the
            // format string receives 3.
            var mapLinksCount = data.GetAllItems().OfType<MapLink>().Count() + 1;

            MapItem = mapItem;
            DefaultTitle = string.Format(Resources.GarvanexMapData_MapLink_DefaultTitle_Format, mapLinksCount);
            // DefaultTitle must be assigned before this call, because UpdateTitle falls back to it
            // when no resource is linked.
            UpdateTitle();

            // Empty or whitespace UI data means nothing was saved, and that counts as success.
            // Otherwise the result of SetUiData decides the return value.
            if (string.IsNullOrWhiteSpace(mapItem.UIData))
                return true;

            if (SetUiData(data, mapItem.UIData))
                return true;
            return false;
        }

        public ICSObject CSObject {
            get {
                return MapItem;
            }
        }

        /// <summary>
        /// Counterpart to Initialize: stores the string that GetUiData produces for the scene back
        /// on the MapItem.
        /// </summary>
        public void UpdateCSObjectUiData(ImageMapData scene) {
            MapItem.UIData = GetUiData(scene);
        }

        public override object Clone() {
            return new GarvanexMapLink(this);
        }

        protected override IUiProperties CreateUiProperties() {
            return new GarvanexMapLinkUiProperties(this);
        }

        /// <summary>
        /// A LinkedResourceId of 0 yields DefaultTitle. Any other id is formatted with the resource
        /// display name formatter.
        /// </summary>
        private void UpdateTitle() {
            Title = MapItem.LinkedResourceId != 0 ? MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter) : DefaultTitle;
        }

        public class GarvanexMapLinkUiProperties : UiProperties<GarvanexMapLink> {
            public GarvanexMapLinkUiProperties(GarvanexMapLink owner)
                : base(owner) {}

            [EditorControl(typeof(RepositoryItemColorEdit), true)]
            [Category("Appearance")]
            [Display(Name = "GarvanexUiProperties_IconColor", ResourceType = typeof(Resources), Order = 3)]
            [UsedImplicitly]
            public Color IconColor {
                get {
                    // A null owner color is shown as Color.Empty, and the setter maps Color.Empty
                    // back to null, so clearing the color in the grid removes it from the link.
                    return Owner.IconColor == null ? Color.Empty : Owner.IconColor.Value.ToColor();
                }
                set {
                    Owner.IconColor = value.IsEmpty ? (SharpDX.Color?)null : value.ToColor();
                    OnUpdated();
                }
            }

            [EditorControl(typeof(CustomRepositoryItem<DynamicIconEditor>), true)]
            [Display(Name = "GarvanexUiProperties_Icon", ResourceType = typeof(Resources), Order = 2)]
            [UsedImplicitly]
            [Category("Appearance")]
            public string IconId {
                get {
                    // Falls back to the map type's built-in icon key when no icon is set or its
                    // key is missing from the bitmap cache. The setter turns that key back into
                    // null, so the fallback is never stored as a real icon.
                    return !string.IsNullOrWhiteSpace(Owner.IconId) && UiGlobals.BitmapCache.ContainsKey(Owner.IconId) ? Owner.IconId : "_" + (int) CSObjectTypes.Map;
                }
                set {
                    if (value == "_" + (int) CSObjectTypes.Map) value = null;
                    Owner.IconId = value;
                    OnUpdated();
                }
            }

            [Display(Name = "GarvanexMapLinkUiProperties_LinkedResource", ResourceType = typeof(Resources), Order = 1)]
            [EditorControl(typeof(CustomRepositoryItem<MapLinkEditor>), true)]
            [UsedImplicitly]
            [Category("Appearance")]
            public int LinkedResourceId {
                get {
                    return Owner.LinkedResourceId;
                }
                set {
                    Owner.LinkedResourceId = value;
                }
            }

            [Category("Appearance")]
            [UsedImplicitly]
            [Display(Name = "GarvanexUiProperties_Title", ResourceType = typeof(Resources), Order = 0)]
            public string Title {
                get {
                    return Owner.Title;
                }
            }

            [Display(Name = "GarvanexUiProperties_TitleColor", ResourceType = typeof(Resources), Order = 4)]
            [EditorControl(typeof(RepositoryItemColorEdit), true)]
            [UsedImplicitly]
            [Category("Appearance")]
            public Color TitleColor {
                get {
                    return Owner.TitleColor == null ? Color.Empty : Owner.TitleColor.Value.ToColor();
                }
                set {
                    Owner.TitleColor = value.IsEmpty ? (SharpDX.Color?)null : value.ToColor();
                    OnUpdated();
                }
            }
        }
    }
}
