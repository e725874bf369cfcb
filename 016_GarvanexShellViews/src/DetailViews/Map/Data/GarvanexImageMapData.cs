/*
 * Wraps a central-server Map record as an image map scene and keeps the scene size and background
 * placement in the record's UIData as XML. The constructor reads UIData and turns the stored
 * relative background location and size into absolute values against the map size.
 * UpdateCSObjectUiData writes those values back in relative form. GarvanexMapUiProperties exposes
 * the same geometry to a property editor. Create rebuilds a whole scene from a map record and its
 * item records through a factory.
 */
using CentralServer;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using System.Windows;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Garvanex.Infrastructure.Serialization;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.ImageMap;
using Garvanex.Maps.ImageMap;
using System;
using System.Collections.Generic;

namespace Garvanex.Shell.Views.DetailViews.Map.Data {
    public class GarvanexImageMapData : ImageMapData, IGarvanexMapObject, IUiPropertiesProvider {
        /// <summary>
        /// Reads through to Map, so it throws NullReferenceException when the instance was built
        /// with a null map.
        /// </summary>
        public int Id { get { return this.Map.Id; } }

        public CentralServer.Map Map { get; private set; }

        public ICSObject CSObject { get { return Map; } }

        public GarvanexImageMapData(CentralServer.Map map) {
            Map = map;

            // A null map or blank UIData leaves the base defaults for Size and Background
            // untouched.
            if (map == null || string.IsNullOrWhiteSpace(map.UIData))
                return;

            CsMapUiData csMapData;
            // Unparseable XML is also ignored rather than thrown, so a corrupt UIData opens as a
            // default scene.
            if (!map.UIData.TryDeserializeXml(out csMapData))
                return;

            // Size must be set first because the two background lines below convert relative
            // values against it.
            this.Size = csMapData.Size.ToWindowsSize();
            Background.Location = csMapData.RelativeImageLocation.ToPoint().ToAbsolute(this.Size);
            Background.Size = csMapData.RelativeImageSize.ToWindowsSize().ToAbsolute(this.Size);
        }

        public GarvanexImageMapData(GarvanexImageMapData other)
            : base(other) {
            // The clone shares the same Map record, so a clone that writes UIData changes the
            // record the original also points to.
            Map = other.Map;
        }

        /// <summary>
        /// Takes the size from the passed scene but converts the background against this instance's
        /// Size; the new XML replaces any earlier UIData on the record.
        /// </summary>
        public void UpdateCSObjectUiData(ImageMapData scene) {
            var csMapData = new CsMapUiData() {
                Size = scene.Size.ToSizeF(),
                RelativeImageLocation = Background.Location.ToRelative(Size).ToPointF(),
                RelativeImageSize = Background.Size.ToRelative(Size).ToSizeF()
            };
            var serialize = csMapData.SerializeXml();
            Map.UIData = serialize;
        }

        /// <summary>
        /// The record is taken in the constructor, so both arguments are ignored and the call
        /// always reports success.
        /// </summary>
        bool IGarvanexMapObject.Initialize(ImageMapData data, CentralServer.MapItem mapItem) {
            return true;
        }

        /// <summary>
        /// Builds a new wrapper on each call and ignores the context.
        /// </summary>
        IUiProperties IUiPropertiesProvider.GetUiProperties(object context) {
            return new GarvanexMapUiProperties(this);
        }

        public override object Clone() {
            return new GarvanexImageMapData(this);
        }

        /// <summary>
        /// Each property reads and writes the owner directly, converting between double and float,
        /// so values lose precision on the round trip; the Order values rank MapSize, Location,
        /// ImageSize, ImageLocation.
        /// </summary>
        public class GarvanexMapUiProperties : UiProperties<GarvanexImageMapData> {
            public GarvanexMapUiProperties(GarvanexImageMapData imageMapOwner)
                : base(imageMapOwner) {
            }

            [Display(Name = "GarvanexMapUiProperties_ImageLocation", ResourceType = typeof(Resources), Order = 4)]
            [Category("Appearance")]
            [UsedImplicitly]
            public UiPointF ImageLocation {
                get {
                    var location = Owner.Background.Location;
                    return new UiPointF((float)location.X, (float)Owner.Background.Location.Y);
                }
                set {
                    Owner.Background.Location = new System.Windows.Point((double)value.X, (double)value.Y);
                }
            }

            [Display(Name = "GarvanexMapUiProperties_ImageSize", ResourceType = typeof(Resources), Order = 3)]
            [Category("Appearance")]
            [UsedImplicitly]
            public UiSizeF ImageSize {
                get {
                    return new UiSizeF((float)Owner.Background.Width, (float)Owner.Background.Height);
                }
                set {
                    Owner.Background.Size = new System.Windows.Size((double)value.Width, (double)value.Height);
                }
            }

            [Display(Name = "GarvanexMapUiProperties_Location", ResourceType = typeof(Resources), Order = 2)]
            [Category("Appearance")]
            [UsedImplicitly]
            public UiPointF Location {
                get {
                    var location = Owner.Location;
                    return new UiPointF((float)location.X, (float)Owner.Location.Y);
                }
                set {
                    Owner.Location = new System.Windows.Point((double)value.X, (double)value.Y);
                }
            }

            [Display(Name = "GarvanexMapUiProperties_MapSize", ResourceType = typeof(Resources), Order = 1)]
            [Category("Appearance")]
            [UsedImplicitly]
            public UiSizeF Size {
                get {
                    var size = Owner.Size;
                    return new UiSizeF((float)size.Width, (float)Owner.Size.Height);
                }
                set {
                    Owner.Size = new System.Windows.Size((double)value.Width, (double)value.Height);
                }
            }
        }

        /// <summary>
        /// Rebuilds a map and its items from server records. Each created item must implement
        /// IGarvanexMapObject, or the cast throws InvalidCastException.
        /// </summary>
        public static GarvanexImageMapData Create(IMapDataFactory factory, CentralServer.Map map, IEnumerable<CentralServer.MapItem> mapitems) {
            var res = new GarvanexImageMapData(map);
            foreach (var mapItem in mapitems) {
                // The stored integer is cast back to the enum unchecked; types the factory does
                // not handle come back as null.
                var mapType = (MapItemType)mapItem.Type;
                var mapData = factory.CreateMapItem(res, mapType);
                if (mapData == null)
                    continue;
                var garvanexMapObject = (IGarvanexMapObject)mapData;
                // Initialize's result is ignored, so the item is added even when it reports false.
                garvanexMapObject.Initialize(res, mapItem);
                res.Items.Add(mapData);
            }
            return res;
        }
    }
}
