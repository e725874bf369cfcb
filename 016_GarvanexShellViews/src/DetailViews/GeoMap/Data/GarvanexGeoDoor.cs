/*
 * Places a door on a geographic map bound to a CentralServer.MapItem, with the same Initialize and
 * UpdateCsObject round trip as the camera but saving only UI data. The title follows the linked
 * resource and falls back to a numbered default. The property-grid adapter turns six door bitmap
 * slots into editable BitmapInfoUiProperties children: each is seeded from the door's stored
 * bitmap or a default, and any later change rebuilds a BitmapInfo and writes it to the matching
 * slot.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;
using CentralServer;
using Clt.DomainResources;
using SharpDX;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using Garvanex.Shell.Data;
using Garvanex.Data;
using DevExpress.XtraEditors.Repository;
using Garvanex.Shell.Views.DetailViews.Shared.Editors;
using Garvanex.Infrastructure.Annotations;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.Controls;

using Color = System.Drawing.Color;

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
    public class GarvanexGeoDoor : Door, IGarvanexGeoMapObject
    {
        public GarvanexGeoDoor()
        {
            LockState = DoorLockStates.Normal;
            DoorState = DoorOpenStates.Normal;
        }

        /// <summary>
        /// Only DefaultTitle and MapItem are declared here; Door's copy constructor handles the
        /// rest.
        /// </summary>
        public GarvanexGeoDoor(GarvanexGeoDoor other)
            : base(other)
        {
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
        }

        #region IGarvanexGeoMapObject Members

        public string DefaultTitle { get; set; }

        /// <summary>
        /// Writes through MapItem, which must already be set, and refreshes Title on each change.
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

        public bool Initialize(Garvanex.D2D.Maps.GeoMap.GeoMapData data, CentralServer.MapItem mapItem)
        {
            // Set first because UpdateTitle reads MapItem.LinkedResourceId.
            MapItem = mapItem;

            // get title sequential n. integer representation.
            int titleNumber = data.GetAllItems().OfType<Door>().Count() + 1;

            // set default text
            DefaultTitle = string.Format(Garvanex.Shell.Properties.Resources.GarvanexMapData_Door_DefaultTitle_Format, titleNumber);
            // Doors are numbered apart from cameras since only Door items are counted: one
            // existing door gives a default title formatted with 2. Runs after DefaultTitle so an
            // unlinked item shows it.
            UpdateTitle();

            // initialize ui data
            if (string.IsNullOrWhiteSpace(mapItem.UIData)) return true;
            // Blank UIData succeeds with defaults kept; otherwise SetUiData's result is returned
            // as is.
            if (base.SetUiData(data, mapItem.UIData)) return true;

            return false;
        }

        public ICSObject CsObject { get { return MapItem; } }

        /// <summary>
        /// Unlike the camera, only the serialized UI state is written back; the door has no
        /// tracking flag to store.
        /// </summary>
        public void UpdateCsObject(Garvanex.D2D.Maps.GeoMap.GeoMapData scene)
        {
            MapItem.UIData = base.GetUiData(scene);
        }

        #endregion

        /// <summary>
        /// Copies through the constructor so the clone keeps the door type, DefaultTitle and
        /// MapItem.
        /// </summary>
        public override object Clone()
        {
            return new GarvanexGeoDoor(this);
        }

        protected override IUiProperties CreateUiProperties()
        {
            return new GarvanexGeoDoorUiProperties(this);
        }

        /// <summary>
        /// Zero LinkedResourceId means unlinked and shows DefaultTitle; any other id goes through
        /// the display-name formatter.
        /// </summary>
        private void UpdateTitle()
        {
            if (MapItem.LinkedResourceId != 0)
                Title = MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter);
            else
                Title = DefaultTitle;
        }

        public class GarvanexGeoDoorUiProperties : UiProperties<GarvanexGeoDoor>
        {
            public GarvanexGeoDoorUiProperties(GarvanexGeoDoor owner) : base(owner)
            {
                // Each slot is seeded before its PropertyChanged handler is attached, so seeding
                // the child does not write back to the door or call OnUpdated. Slots take
                // DefaultBitmapInfos entries 1 through 6 as fallbacks, matching BitmapInfo1 to
                // BitmapInfo6.
                BitmapInfoUiProperties1 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties1, owner.BitmapInfo1, Garvanex.D2D.Maps.Door.DefaultBitmapInfos[1]);
                // The handler casts the sender back to the child and captures a setter for this
                // one slot, so a change to either icon or color replaces the slot's whole
                // BitmapInfo.
                BitmapInfoUiProperties1.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => owner.BitmapInfo1 = x);

                BitmapInfoUiProperties2 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties2, owner.BitmapInfo2, Garvanex.D2D.Maps.Door.DefaultBitmapInfos[2]);
                BitmapInfoUiProperties2.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => owner.BitmapInfo2 = x);

                BitmapInfoUiProperties3 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties3, owner.BitmapInfo3, Garvanex.D2D.Maps.Door.DefaultBitmapInfos[3]);
                BitmapInfoUiProperties3.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => owner.BitmapInfo3 = x);

                BitmapInfoUiProperties4 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties4, owner.BitmapInfo4, Garvanex.D2D.Maps.Door.DefaultBitmapInfos[4]);
                BitmapInfoUiProperties4.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => owner.BitmapInfo4 = x);

                BitmapInfoUiProperties5 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties5, owner.BitmapInfo5, Garvanex.D2D.Maps.Door.DefaultBitmapInfos[5]);
                BitmapInfoUiProperties5.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => owner.BitmapInfo5 = x);

                BitmapInfoUiProperties6 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties6, owner.BitmapInfo6, Garvanex.D2D.Maps.Door.DefaultBitmapInfos[6]);
                BitmapInfoUiProperties6.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => owner.BitmapInfo6 = x);     
            }

            /// <summary>
            /// Display Order places the slots in the grid as closed, open, door unknown, locked,
            /// unlocked, lock unknown; these names are plain text, not resource keys.
            /// </summary>
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true), Category("Appearance"), Display(Name = "Door open", Order = 4), UsedImplicitly]
            public BitmapInfoUiProperties BitmapInfoUiProperties1 { get; private set; }
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true), Category("Appearance"), Display(Name = "Door closed", Order = 3), UsedImplicitly]
            public BitmapInfoUiProperties BitmapInfoUiProperties2 { get; private set; }
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true), Category("Appearance"), Display(Name = "Door locked", Order = 6), UsedImplicitly]
            public BitmapInfoUiProperties BitmapInfoUiProperties3 { get; private set; }
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true), Category("Appearance"), Display(Name = "Door unlocked", Order = 7), UsedImplicitly]
            public BitmapInfoUiProperties BitmapInfoUiProperties4 { get; private set; }
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true), Category("Appearance"), Display(Name = "Door unknown", Order = 5), UsedImplicitly]
            public BitmapInfoUiProperties BitmapInfoUiProperties5 { get; private set; }
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true), Category("Appearance"), Display(Name = "Lock unknown", Order = 8), UsedImplicitly]
            public BitmapInfoUiProperties BitmapInfoUiProperties6 { get; private set; }

            [Category("Appearance"), Display(Name = "UiProperties_Coordinate", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 9), UsedImplicitly]
            public GeoCoordinate Coordinate
            {
                // Converts through SceneData.Bounds, so that must be set; setting moves the door
                // but does not call OnUpdated.
                get
                {
                    var converted = Owner.Location.PointToGeoCoordinate(Owner.SceneData.Bounds);
                    return converted;
                }
                set
                {
                    var converted = value.GeoCoordinateToPoint(Owner.SceneData.Bounds);
                    Owner.Location = converted;
                }
            }

            /// <summary>
            /// Assigning relinks the map item and refreshes Title through the owner's setter.
            /// </summary>
            [EditorControl(typeof(CustomRepositoryItem<DoorEditor>), true), Category("Appearance"), Display(Name = "GarvanexDoorUiProperties_LinkedResource", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 1), UsedImplicitly]
            public int LinkedResourceId
            {
                get { return Owner.LinkedResourceId; }
                set { Owner.LinkedResourceId = value; }
            }

            [Category("Appearance"), Display(Name = "GarvanexUiProperties_Title", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 0), UsedImplicitly]
            public string Title { get { return Owner.Title; } }

            [EditorControl(typeof(RepositoryItemColorEdit), true), Category("Appearance"), Display(Name = "GarvanexUiProperties_TitleColor", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 2), UsedImplicitly]
            public Color TitleColor
            {
                // Null shows as Color.Empty and Empty is stored back as null, so an emptied color
                // clears the door's title color.
                get
                {
                    var converted = Owner.TitleColor;
                    if (converted == null)
                        return Color.Empty;
                    else
                        return Owner.TitleColor.Value.ToColor();
                }

                set
                {
                    Owner.TitleColor = value.IsEmpty ? null : (SharpDX.Color?)value.ToColor();
                    OnUpdated();
                }
            }

            /// <summary>
            /// Keeps info.Id when info.BitmapId is non-blank and info.Id is a key in
            /// UiGlobals.BitmapCache; otherwise the slot shows defaultInfo.Id. Because the child
            /// then holds that default id, the first later edit of the slot stores it on the door
            /// as if it had been chosen.
            /// </summary>
            private void SetBitmapInfo(BitmapInfoUiProperties p, BitmapInfo info, BitmapInfo defaultInfo)
            {
                if (!string.IsNullOrWhiteSpace(info.BitmapId) && Garvanex.Controls.UiGlobals.BitmapCache.ContainsKey(info.Id))
                {
                    p.IconId = info.Id;
                }
                else
                {
                    p.IconId = defaultInfo.Id;
                }
                // A null stored color becomes Color.Empty, the same sentinel UpdateBitmapInfo maps
                // back to null.
                p.IconColor = info.Color == null ? System.Drawing.Color.Empty : info.Color.Value.ToColor();
            }

            /// <summary>
            /// Rebuilds the slot from the child's whole current state, not just the changed
            /// property: an Empty color becomes null, and the new BitmapInfo goes through the
            /// captured setter before OnUpdated is called.
            /// </summary>
            private void UpdateBitmapInfo(BitmapInfoUiProperties source, Action<BitmapInfo> udpater)
            {
                SharpDX.Color? itemColor = source.IconColor.IsEmpty ? null : (SharpDX.Color?)source.IconColor.ToColor();
                var info = new BitmapInfo(source.IconId, itemColor);
                udpater(info);
                OnUpdated();
            }
        }
    }
}
