/*
 * Cloneable scene item description with status flags and scene data that hit-tests points, reacts
 * to bounds changes and computes an ISceneItem per render time.
 */
using System;
using System.Windows;

namespace Garvanex.D2D
{
    public interface ISceneDataItem : ICloneable
    {
        ItemStatuses Status { get; }
        ISceneData SceneData { get; set; }
        bool HitTest(ISceneData sceneData, Point point);
        void RespondSceneBoundsChange(Rect oldBounds, Rect newBounds);
        ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime);
    }
}
