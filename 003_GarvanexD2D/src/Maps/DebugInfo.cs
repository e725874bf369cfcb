/*
 * Carries text that is drawn as an overlay on the debug-info layer only, and it cannot be
 * selected. Compute hands the renderer a copy that also holds the scene data it was computed for.
 */
using System;
using System.Windows;

namespace Garvanex.D2D.Maps
{
    public class DebugInfo : MapItem, ISceneItem
    {
        #region Property

        public string Text { get; set; }

        #endregion

        #region Constructor

        public DebugInfo()
        {
            IsSelectable = false;
        }

        public DebugInfo(DebugInfo other)
            : base(other)
        {
            Text = other.Text;
        }

        #endregion

        #region Method

        public bool IsDrawableOnLayer(ILayer layer)
        {
            return ((MapLayer)layer).LayerType == MapLayer.MapLayerType.DebugInfo;
        }

        #endregion

        #region IDeepCloneable Members

        public override object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        #region ISceneItem Members

        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            // Unlike the camera's snapshot, this copy is given the current sceneData.
            var clone = new DebugInfo(this)
            {
                SceneData = sceneData,
            };

            return clone;
        }

        #endregion
    }
}
