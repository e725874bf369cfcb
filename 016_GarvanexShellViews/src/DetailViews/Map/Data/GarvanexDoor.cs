/*
 * Wraps a map door drawing object and ties it to a server-side MapItem. Initialize binds the
 * MapItem, builds a numbered default title from the number of doors already in the scene, and
 * restores any saved UI data; UpdateCSObjectUiData writes the current UI data back into that same
 * MapItem. The title follows the linked resource: a positive id is shown through the resource
 * display-name formatter, and any other value falls back to the default title. The nested
 * property-grid class exposes six state bitmaps, the linked resource, the title and the title
 * colour, and pushes each edit back into the owning door. MapItem must be set, by Initialize or
 * the copy constructor, before LinkedResourceId, UpdateTitle or UpdateCSObjectUiData are used,
 * because all of them dereference it.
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
using Garvanex.Shell.Views.DetailViews.Shared.Editors;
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
    public class GarvanexDoor : D2DMaps.Door, IGarvanexMapObject
    {
        #region Constructors

        /// <summary>
        /// A new door starts with both its lock state and its open state set to Unknown.
        /// </summary>
        public GarvanexDoor()
        {
            LockState = Clt.DomainResources.DoorLockStates.Unknown;
            DoorState = Clt.DomainResources.DoorOpenStates.Unknown;
        }

        /// <summary>
        /// Clone uses this copy constructor. The MapItem reference is shared rather than
        /// duplicated, so the copy and the original write LinkedResourceId and UIData into the same
        /// server object.
        /// </summary>
        public GarvanexDoor(GarvanexDoor other) : base(other)
        {
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
        }

        #endregion

        public string DefaultTitle { get; set; }

        #region IGarvanexObject
        #region LinkedResourceId
        /// <summary>
        /// Reads and writes go straight through to MapItem, so this throws if MapItem has not been
        /// assigned yet. Each set also refreshes Title so the displayed name follows the new link.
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
        /// MapItem must be assigned before UpdateTitle runs, because UpdateTitle reads
        /// MapItem.LinkedResourceId. The default number is the count of Door items already in the
        /// scene plus one: a scene with 2 doors gives 3, which is then placed into the resource
        /// format string. The method returns false only when saved UI data is present and SetUiData
        /// rejects it.
        /// </summary>
        public bool Initialize(D2DMaps.ImageMap.ImageMapData data, MapItem mapItem)
        {
            MapItem = mapItem;
            var count = data.GetAllItems().OfType<D2DMaps.Door>().Count() + 1;
            DefaultTitle = String.Format(Resources.GarvanexMapData_Door_DefaultTitle_Format, count);
            UpdateTitle();
            // Blank or whitespace UIData means there is nothing to restore, so the door keeps its
            // defaults and counts as successfully initialized.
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

        /// <summary>
        /// This is the save-side counterpart of the SetUiData call in Initialize. It serializes the
        /// door's current UI state against the given scene into MapItem.UIData.
        /// </summary>
        public void UpdateCSObjectUiData(D2DMaps.ImageMap.ImageMapData scene)
        {
            MapItem.UIData = GetUiData(scene);
        }
        #endregion

        public override Object Clone()
        {
            return new GarvanexDoor(this);
        }

        /// <summary>
        /// The Order values in the Display attributes set the grid order: Title 0, linked resource
        /// 1, title colour 2, door closed 3, door open 4, door unknown 5, door locked 6, door
        /// unlocked 7, lock unknown 8.
        /// </summary>
        public class GarvanexDoorUiProperties : UiProperties<GarvanexDoor>
        {
            public GarvanexDoorUiProperties(GarvanexDoor owner) : base(owner)
            {
                // Each of the six editors follows the same two steps. It is first seeded from the
                // owner's BitmapInfoN, using DefaultBitmapInfos[N] as the fallback. It then
                // subscribes so that any property change rebuilds a BitmapInfo and assigns it back
                // into the matching BitmapInfoN slot on the owner.
                BitmapInfoUiProperties1 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties1, Owner.BitmapInfo1, D2DMaps.Door.DefaultBitmapInfos[1]);
                BitmapInfoUiProperties1.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => Owner.BitmapInfo1 = x);

                BitmapInfoUiProperties2 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties2, Owner.BitmapInfo2, D2DMaps.Door.DefaultBitmapInfos[2]);
                BitmapInfoUiProperties2.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => Owner.BitmapInfo2 = x);

                BitmapInfoUiProperties3 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties3, Owner.BitmapInfo3, D2DMaps.Door.DefaultBitmapInfos[3]);
                BitmapInfoUiProperties3.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => Owner.BitmapInfo3 = x);

                BitmapInfoUiProperties4 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties4, Owner.BitmapInfo4, D2DMaps.Door.DefaultBitmapInfos[4]);
                BitmapInfoUiProperties4.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => Owner.BitmapInfo4 = x);

                BitmapInfoUiProperties5 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties5, Owner.BitmapInfo5, D2DMaps.Door.DefaultBitmapInfos[5]);
                BitmapInfoUiProperties5.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => Owner.BitmapInfo5 = x);

                BitmapInfoUiProperties6 = new BitmapInfoUiProperties();
                SetBitmapInfo(BitmapInfoUiProperties6, Owner.BitmapInfo6, D2DMaps.Door.DefaultBitmapInfos[6]);
                BitmapInfoUiProperties6.PropertyChanged += (o, e) => UpdateBitmapInfo((BitmapInfoUiProperties)o, x => Owner.BitmapInfo6 = x);
            }


            #region BitmapInfoUiProperties1
            [UsedImplicitly]
            [Display(Name = "Door open", Order = 4)]
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true)]
            [Category("Appearance")]
            public BitmapInfoUiProperties BitmapInfoUiProperties1 { get; private set; }
            #endregion
            #region BitmapInfoUiProperties2
            [UsedImplicitly]
            [Display(Name = "Door closed", Order = 3)]
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true)]
            [Category("Appearance")]
            public BitmapInfoUiProperties BitmapInfoUiProperties2 { get; private set; }
            #endregion
            #region BitmapInfoUiProperties3
            [UsedImplicitly]
            [Display(Name = "Door locked", Order = 6)]
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true)]
            [Category("Appearance")]
            public BitmapInfoUiProperties BitmapInfoUiProperties3 { get; private set; }
            #endregion
            #region BitmapInfoUiProperties4
            [UsedImplicitly]
            [Display(Name = "Door unlocked", Order = 7)]
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true)]
            [Category("Appearance")]
            public BitmapInfoUiProperties BitmapInfoUiProperties4 { get; private set; }
            #endregion
            #region BitmapInfoUiProperties5
            [UsedImplicitly]
            [Display(Name = "Door unknown", Order = 5)]
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true)]
            [Category("Appearance")]
            public BitmapInfoUiProperties BitmapInfoUiProperties5 { get; private set; }
            #endregion
            #region BitmapInfoUiProperties6
            [UsedImplicitly]
            [Display(Name = "Lock unknown", Order = 8)]
            [EditorControl(typeof(CustomRepositoryItem<BitmapInfoEditor>), true)]
            [Category("Appearance")]
            public BitmapInfoUiProperties BitmapInfoUiProperties6 { get; private set; }
            #endregion

            #region LinkedResource
            /// <summary>
            /// The setter delegates to the owner, whose LinkedResourceId setter also recomputes
            /// Title.
            /// </summary>
            [UsedImplicitly]
            [Display(Name = "GarvanexDoorUiProperties_LinkedResource", ResourceType = typeof(Resources), Order = 1)]
            [EditorControl(typeof(CustomRepositoryItem<DoorEditor>), true)]
            [Category("Appearance")]
            public int LinkedResourceId { get { return Owner.LinkedResourceId; } set { Owner.LinkedResourceId = value; } }
            #endregion
            #region Title
            /// <summary>
            /// This property is read-only. Its value comes from the linked resource or the default
            /// title, via the owner's UpdateTitle.
            /// </summary>
            [UsedImplicitly]
            [Display(Name = "GarvanexUiProperties_Title", ResourceType = typeof(Resources), Order = 0)]
            [Category("Appearance")]
            public String Title { get { return Owner.Title; } }
            #endregion
            #region TitleColor
            [UsedImplicitly]
            [Display(Name = "GarvanexUiProperties_TitleColor", ResourceType = typeof(Resources), Order = 2)]
            [EditorControl(typeof(DevExpress.XtraEditors.Repository.RepositoryItemColorEdit), true)]
            [Category("Appearance")]
            public System.Drawing.Color TitleColor
            {
                get
                {
                    // A null TitleColor is shown as Color.Empty, and the setter turns Color.Empty
                    // back into null, so an empty colour in the grid means "no colour set" in both
                    // directions.
                    if (Owner.TitleColor.HasValue)
                        return Owner.TitleColor.Value.ToColor();
                    return System.Drawing.Color.Empty;
                }

                set
                {
                    Owner.TitleColor = !value.IsEmpty ? value.ToColor() : (SharpDX.Color?)null;
                    OnUpdated();
                }
            }
            #endregion

            /// <summary>
            /// The stored icon is used only when its BitmapId is non-blank and
            /// UiGlobals.BitmapCache contains its Id; in every other case the default's Id is
            /// shown. A null colour is shown as Color.Empty.
            /// </summary>
            private void SetBitmapInfo(BitmapInfoUiProperties p, D2D.BitmapInfo info, D2D.BitmapInfo defaultInfo)
            {
                if (!String.IsNullOrWhiteSpace(info.BitmapId) && UiGlobals.BitmapCache.ContainsKey(info.Id))
                    p.IconId = info.Id;
                else
                    p.IconId = defaultInfo.Id;
                p.IconColor = info.Color != null ? info.Color.Value.ToColor() : System.Drawing.Color.Empty;
            }

            /// <summary>
            /// Builds a new BitmapInfo from the editor's icon id and colour, with Color.Empty
            /// becoming a null colour. It hands that BitmapInfo to the setter delegate chosen in
            /// the constructor, then raises OnUpdated.
            /// </summary>
            private void UpdateBitmapInfo(BitmapInfoUiProperties source, Action<D2D.BitmapInfo> udpater)
            {
                SharpDX.Color? iconColor = null;
                if (!source.IconColor.IsEmpty)
                    iconColor = source.IconColor.ToColor();
                var bitmapInfo = new D2D.BitmapInfo(source.IconId, iconColor);
                udpater(bitmapInfo);
                OnUpdated();
            }
        }
        protected override IUiProperties CreateUiProperties()
        {
            return new GarvanexDoorUiProperties(this);
        }
        /// <summary>
        /// A LinkedResourceId of 0 or less gives DefaultTitle. A positive id, for example 17, is
        /// formatted through the resource display-name formatter.
        /// </summary>
        private void UpdateTitle()
        {
            Title = MapItem.LinkedResourceId > 0
                ? MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                : DefaultTitle;
        }
    }
}
