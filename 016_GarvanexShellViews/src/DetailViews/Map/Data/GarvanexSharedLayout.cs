/*
 * Wraps a map shared-layout drawing object and ties it to a server-side MapItem, using the same
 * pattern as the door. Initialize binds the MapItem, numbers the default title by counting the
 * SharedLayout items already in the scene, and restores any saved UI data; UpdateCSObjectUiData
 * saves the data back into the MapItem. The title is derived from the linked resource id when it
 * is positive and from the default title otherwise. The nested property-grid class edits the icon,
 * icon colour, linked resource and title colour, and maps empty editor values to null on the
 * owner.
 */
using Garvanex.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Clt;
using Clt.DomainResources;
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.D2D;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using Garvanex.Maps;
using SharpDX;
using Point=System.Drawing.Point;
using Rectangle=System.Drawing.Rectangle;
using System.ComponentModel.DataAnnotations;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using D2D = Garvanex.D2D;
using D2DMaps = Garvanex.D2D.Maps;

namespace Garvanex.Shell.Views.DetailViews.Map.Data
{
    public class GarvanexSharedLayout : D2DMaps.SharedLayout, IGarvanexMapObject
    {
        #region Constructors

        public GarvanexSharedLayout()
        {
        }

        /// <summary>
        /// Unlike the door, this copy constructor also copies Title explicitly. MapItem is shared
        /// by reference, so the clone writes to the same server object.
        /// </summary>
        public GarvanexSharedLayout(GarvanexSharedLayout other) : base(other)
        {
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
            Title = other.Title;
        }
        #endregion

        public string DefaultTitle { get; set; }

        #region IGarvanexObject
        #region LinkedResourceId
        /// <summary>
        /// Passes reads and writes straight through to MapItem, and each set recomputes Title.
        /// Accessing it before Initialize or the copy constructor has set MapItem throws.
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
        #endregion
        #endregion

        #region MapItem
        public MapItem MapItem { get; private set; }
        #endregion

        /// <summary>
        /// MapItem is assigned first because UpdateTitle reads it. With 4 shared layouts already in
        /// the scene, the default number is 5. The method returns false only when non-blank UIData
        /// is rejected by SetUiData.
        /// </summary>
        public bool Initialize(D2DMaps.ImageMap.ImageMapData data, MapItem mapItem)
        {
            MapItem = mapItem;
            var count = data.GetAllItems().OfType<D2DMaps.SharedLayout>().Count() + 1;
            DefaultTitle = String.Format(Resources.GarvanexMapData_SharedLayout_DefaultTitle_Format, count);
            UpdateTitle();

            if (String.IsNullOrWhiteSpace(mapItem.UIData))
                return true;
            else if (SetUiData(data, mapItem.UIData))
                return true;
            return false;
        }

        #region IGarvanexMapObject

        public ICSObject CSObject
        {
            get { return MapItem; }
        }

        public void UpdateCSObjectUiData(D2DMaps.ImageMap.ImageMapData scene)
        {
            MapItem.UIData = GetUiData(scene);
        }
        #endregion

        public override Object Clone()
        {
            return new GarvanexSharedLayout(this);
        }

        /// <summary>
        /// Grid order from the Display attributes: Title 0, linked resource 1, icon 2, icon colour
        /// 3, title colour 4.
        /// </summary>
        public class GarvanexSharedLayoutUiProperties : UiProperties<GarvanexSharedLayout>
        {
            public GarvanexSharedLayoutUiProperties(GarvanexSharedLayout owner) : base(owner)
            {
            }

            #region IconColor
            [UsedImplicitly]
            [Display(Name = "GarvanexUiProperties_IconColor", ResourceType = typeof(Resources), Order = 3)]
            [EditorControl(typeof(DevExpress.XtraEditors.Repository.RepositoryItemColorEdit), true)]
            [Category("Appearance")]
            public System.Drawing.Color IconColor
            {
                // A null IconColor is shown as Color.Empty, and an Empty value from the editor is
                // stored as null.
                get { return Owner.IconColor != null ? Owner.IconColor.Value.ToColor() : System.Drawing.Color.Empty; }
                set { Owner.IconColor = !value.IsEmpty ? value.ToColor() : (SharpDX.Color?)null; OnUpdated(); }
            }
            #endregion
            #region IconId
            [UsedImplicitly]
            [Display(Name = "GarvanexUiProperties_Icon", ResourceType = typeof(Resources), Order = 2)]
            [EditorControl(typeof(CustomRepositoryItem<DynamicIconEditor>), true)]
            [Category("Appearance")]
            public String IconId
            {
                get
                {
                    // The stored IconId is shown only when it is non-blank and present in
                    // UiGlobals.BitmapCache; otherwise "_57" is shown. The setter turns "_57" back
                    // into null, so choosing it stores no icon id, and a missing or uncached id
                    // always reads back as "_57".
                    if (!String.IsNullOrWhiteSpace(Owner.IconId) && UiGlobals.BitmapCache.ContainsKey(Owner.IconId))
                        return Owner.IconId;
                    return "_57";
                }
                set { if (value == "_57") value = null; Owner.IconId = value; OnUpdated(); }
            }
            #endregion
            #region LinkedResource
            /// <summary>
            /// The setter goes through the owner's LinkedResourceId, which also refreshes Title.
            /// </summary>
            [UsedImplicitly]
            [Display(Name = "GarvanexSharedLayoutUiProperties_LinkedResource", ResourceType = typeof(Resources), Order = 1)]
            [EditorControl(typeof(CustomRepositoryItem<SharedLayoutEditor>), true)]
            [Category("Appearance")]
            public int LinkedResourceId { get { return Owner.LinkedResourceId; } set { Owner.LinkedResourceId = value; } }
            #endregion
            #region Title
            [UsedImplicitly]
            [Display(Name = "GarvanexUiProperties_Title", ResourceType = typeof(Resources), Order = 0)]
            [Category("Appearance")]
            public String Title { get { return Owner.Title; } }
            #endregion
            #region TitleColor
            [UsedImplicitly]
            [Display(Name = "GarvanexUiProperties_TitleColor", ResourceType = typeof(Resources), Order = 4)]
            [EditorControl(typeof(DevExpress.XtraEditors.Repository.RepositoryItemColorEdit), true)]
            [Category("Appearance")]
            public System.Drawing.Color TitleColor
            {
                get { return Owner.TitleColor != null ? Owner.TitleColor.Value.ToColor() : System.Drawing.Color.Empty; }
                set { Owner.TitleColor = !value.IsEmpty ? value.ToColor() : (SharpDX.Color?)null; OnUpdated(); }
            }
            #endregion
        }

        protected override IUiProperties CreateUiProperties()
        {
            return new GarvanexSharedLayoutUiProperties(this);
        }

        /// <summary>
        /// A LinkedResourceId of 0 or less gives DefaultTitle. A positive id is formatted through
        /// the resource display-name formatter.
        /// </summary>
        private void UpdateTitle()
        {
            Title = MapItem.LinkedResourceId > 0
                ? MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                : DefaultTitle;
        }
    }
}
