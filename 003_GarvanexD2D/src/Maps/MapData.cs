/*
 * Base scene data for maps that builds a renderable scene for each render time. Hidden items are
 * skipped, blinking items show only in the on half of each blink cycle, and items with a warning
 * end time are added after all the others. The copy constructor carries over the PTZ data and the
 * background color.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Garvanex.Infrastructure;
using SharpDX;

namespace Garvanex.D2D.Maps
{
    public abstract class MapData : SceneData<MapItem>, IUiPropertiesProvider
    {
        /// <summary>
        /// TimeSpan ticks are 100 ns, so one cycle is 0.5 s.
        /// </summary>
        private const long TicksBlinkCycle = 5000000;

        public Color BackgroundColor;

        public MapData()
        {
        }

        protected MapData(MapData other) : base(other)
        {
            PtzData = other.PtzData;
            BackgroundColor = other.BackgroundColor;
        }

        public override IScene Compute(TimeSpan renderTime)
        {
            // A zero client size gives a null scene, not an empty one.
            if (ClientSize.Width.Equals(0) || ClientSize.Height.Equals(0))
            {
                return null;
            }
            var scene = new Scene(this);
            var sceneItemsWarn = new List<ISceneItem>();
            var sceneItems = new List<ISceneItem>();
            // On in the second half of each cycle: at 0.3 s the remainder is 3,000,000, which is
            // above 2,500,000, so blinking items are shown.
            var blinkerOn = scene.RenderTime.Ticks % TicksBlinkCycle > 2500000;
            foreach (var item in GetAllItems())
            {
                if (item.Status.HasFlag(ItemStatuses.Hidden)) { continue; }
                // Items without a blink end time are drawn in every frame.
                if (item.BlinkEndTime != null && !blinkerOn) { continue; }
                var sceneItem = item.Compute(this, renderTime);
                if (item.WarnEndTime != null)
                {
                    sceneItemsWarn.Add(sceneItem);
                }
                else
                {
                    sceneItems.Add(sceneItem);
                }
            }
            scene.Items.AddRange(sceneItems);
            // Warned items go in after the normal ones, keeping the order each list was built in.
            scene.Items.AddRange(sceneItemsWarn);
            return scene;
        }

        public PtzData PtzData { get; set; }

        public override IEnumerable<MapItem> GetAllItems()
        {
            // Yields the Items collection one by one.
            foreach (var itemsCollection in Items)
            {
                yield return itemsCollection;
            }
        }

        public abstract IUiProperties GetUiProperties(object context);
    }
}
