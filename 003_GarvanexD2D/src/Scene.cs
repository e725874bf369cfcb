/*
 * Per-frame snapshot of scene data for rendering: the bounds, a transform matrix and a render time
 * are captured at construction, and items are collected into a list. The single-argument
 * constructor stamps the render time from the Stopwatch. Clone is shallow, so clones share the
 * item list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SharpDX;
using SharpDX.Direct2D1;
using Bitmap = SharpDX.Direct2D1.Bitmap;
using Matrix = System.Windows.Media.Matrix;
using Rect = System.Windows.Rect;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Vector = System.Windows.Vector;
using Garvanex.Infrastructure;
using PixelFormat = SharpDX.Direct2D1.PixelFormat;

namespace Garvanex.D2D
{
    public class Scene : IScene
    {
        /// <summary>
        /// Created empty. The list is exposed directly through Items, so callers add items to it.
        /// </summary>
        readonly List<ISceneItem> _items;
        readonly TimeSpan _renderTime;

        Matrix _matrix;
        readonly Rect _bounds;

        /// <summary>
        /// Converts the Stopwatch tick count to TimeSpan ticks using the Stopwatch frequency.
        /// </summary>
        public Scene(ISceneData data) : this(data, new TimeSpan((long)(Stopwatch.GetTimestamp() * ((double)TimeSpan.TicksPerSecond / Stopwatch.Frequency))))
        {
        }

        public Scene(ISceneData data, TimeSpan renderTime)
        {
            // The bounds are captured once and are readonly. Later changes to the data do not
            // reach this scene.
            _bounds = data.Bounds;
            _renderTime = renderTime;

            // Copied from the data at construction but replaceable through the Matrix property.
            _matrix = data.Transform;
            _items = new List<ISceneItem>();
        }

        public List<ISceneItem> Items
        {
            get { return _items; }
        }

        public TimeSpan RenderTime
        {
            get { return _renderTime; }
        }

        public Matrix3x2 Transform
        {
            get;
            private set;
        }

        public Matrix Matrix
        {
            get { return _matrix; }
            set { _matrix = value; }
        }

        public Rect Bounds
        {
            get { return _bounds; }
        }

        public Rect ClientRect {get;set;}

        public IScene Clone()
        {
            // MemberwiseClone copies the _items reference, so a clone and its original add to and
            // read the same list.
            return (IScene) MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
