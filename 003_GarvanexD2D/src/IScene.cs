/*
 * Cloneable scene with transform, bounds, client rectangle and render time, where Clone is
 * redeclared to return IScene.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Garvanex.D2D
{
    public interface IScene : ICloneable
    {
        Matrix Matrix { get; set; }
        Rect Bounds { get; }
        Rect ClientRect { get; set; }
        TimeSpan RenderTime { get; }
        new IScene Clone();
    }
}
