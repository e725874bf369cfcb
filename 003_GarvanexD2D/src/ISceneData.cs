/*
 * Cloneable scene description (bounds, client size, scale, view port, transform) whose Compute
 * yields an IScene for a render time.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Garvanex.D2D
{
    public interface ISceneData : ICloneable
    {
        Rect Bounds { get; }
        Size ClientSize { get; }
        Vector ScaleVector { get; }
        Rect ViewPort { get; }
        Matrix Transform { get; }
        IScene Compute(TimeSpan renderTime);
    }
}
