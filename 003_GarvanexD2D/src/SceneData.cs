/*
 * Keeps the geometry that maps a rectangular scene onto a client area. This covers the scene
 * bounds, the client size in pixels, a per-axis scale, the visible viewport in scene units and the
 * resulting scene-to-client matrix. Setters that change geometry end in Calculate, which sizes the
 * viewport from client size and scale, clamps it inside the bounds, centers an undersized scene
 * and rebuilds the transform. The generic subclass adds an observable item list whose change
 * handler keeps each item's SceneData back-reference set to its owner. It builds a scene by
 * computing every item GetAllItems yields, in that order.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Garvanex.D2D
{
    /// <summary>
    /// Describes the data for the scene.
    /// </summary>
    /// <seealso cref="Garvanex.D2D.ISceneData" />
    /// <seealso cref="System.ICloneable" />
    public abstract class SceneData : ISceneData, ICloneable
    {
        #region Fields

        /// <summary>
        /// Scene extent in scene units. It starts as a unit square, and the Bounds setter keeps its
        /// width and height at least 1.
        /// </summary>
        protected Rect _bounds = new Rect(0, 0, 1, 1);

        /// <summary>
        /// Size of the drawing area in pixels; while either side is 0, Calculate does nothing and
        /// Compute returns null.
        /// </summary>
        protected Size _clientSize;

        /// <summary>
        /// Scene-to-client matrix, written only by Calculate.
        /// </summary>
        protected Matrix _transform;

        /// <summary>
        /// Part of the bounds currently visible, in scene units. Its size follows from the client
        /// size and scale, and its position from Center and MoveViewPort.
        /// </summary>
        protected Rect _viewPort;

        /// <summary>
        /// Pixels per scene unit on each axis.
        /// </summary>
        protected Vector _scaleVector = new Vector(1, 1);

        #endregion Fields

        #region Constructors

        protected SceneData()
        {
        }

        protected SceneData( SceneData other )
        {
            // All five are value types, so the copy shares no geometry state with the source.
            _bounds = other._bounds;
            _clientSize = other._clientSize;
            _viewPort = other._viewPort;
            _transform = other._transform;
            _scaleVector = other._scaleVector;
        }

        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets or sets the relative center.
        /// </summary>
        /// <value>
        /// The relative center.
        /// </value>
        public Point Center
        {
            get
            {
                return new Point(
                    _viewPort.X + _viewPort.Width/2,
                    _viewPort.Y + _viewPort.Height/2 );
            }
            set
            {
                // Only moves the viewport, after which Calculate clamps it inside the bounds.
                // Example: with bounds 0 to 100, viewport width 40 and center 90, X becomes 70, is
                // clamped to 60, and Center then reads 80.
                _viewPort.Location = new Point(
                    value.X - _viewPort.Width/2,
                    value.Y - _viewPort.Height/2 );

                Calculate();
            }
        } // Center

        /// <summary>
        ///Gets or sets the relative position.
        /// </summary>
        /// <value>
        /// The relative position.
        /// </value>
        public Point Location
        {
            get
            {
                return _bounds.Location;
            }
            set
            {
                // Goes through Bounds so that size clamping, recalculation and OnBoundsChanged all
                // apply.
                Bounds = new Rect( value, _bounds.Size );
            }
        } // Location

        /// <summary>
        /// Gets or sets the relative scale.
        /// </summary>
        /// <value>
        /// The relative scale.
        /// </value>
        public double RelativeScale
        {
            get
            {
                // Longest side of the bounds measured in pixels at the current scale.
                var x = _bounds.Width * _scaleVector.X;
                var y = _bounds.Height * _scaleVector.Y;

                return Math.Max( x, y );
            }
            set
            {
                // Zero is ignored, since a zero scale would make Calculate skip all later work.
                if( value.Equals( 0d ) )
                {
                    return;
                }

                // Takes the smaller ratio so the longer side of the bounds maps to value pixels.
                // Example: bounds 100 by 50 and value 200 give ratios 2 and 4, so the scale is
                // (2,2) and the getter then returns 200.
                var ratioX = value / _bounds.Width;
                var ratioY = value / _bounds.Height;
                var ratio = Math.Min( ratioX, ratioY );

                ScaleVector = new Vector( ratio, ratio );
            }
        } // RelativeScale

        /// <summary>
        /// Gets or sets the relative zoom.
        /// </summary>
        /// <value>
        /// The relative zoom.
        /// </value>
        public double RelativeZoom
        {
            get
            {
                // Scaled bounds as a fraction of the client size on the axis where that fraction
                // is largest; 1 means the scene exactly fills the client on that axis.
                var x = _bounds.Width / _clientSize.Width * _scaleVector.X;
                var y = _bounds.Height / _clientSize.Height * _scaleVector.Y;

                return Math.Max( x, y );
            }
            set
            {
                if( value.Equals( 0d ) )
                {
                    return;
                }

                var cs = _clientSize;

                // Skipped while the client has a zero side, because the ratio would be 0 and
                // Calculate would ignore it.
                if( !( cs.Width.Equals( 0d ) || cs.Height.Equals( 0d ) ) )
                {
                    // Uniform scale that makes the scaled bounds value times the client on the
                    // limiting axis. Example: client 400 by 400, bounds 100 by 50 and value 1 give
                    // ratios 4 and 8, so the scale is (4,4) and the width fills 400 pixels.
                    var ratioX = cs.Width / _bounds.Width * value;
                    var ratioY = cs.Height / _bounds.Height * value;
                    var ratio = Math.Min( ratioX, ratioY );

                    ScaleVector = new Vector( ratio, ratio );
                }
            }
        } // RelativeZoom

        /// <summary>
        /// Gets or sets the size of this instance of relative positioning.
        /// </summary>
        /// <value>
        /// The size of this instance of relative positioning.
        /// </value>
        public Size Size
        {
            get
            {
                return _bounds.Size;
            }
            set
            {
                // Keeps the location and goes through Bounds, so a zero side becomes 1.
                Bounds = new Rect( _bounds.Location, value );
            }
        } // Size

        /// <summary>
        /// Gets the bounds.
        /// </summary>
        /// <value>
        /// The bounds.
        /// </value>
        public Rect Bounds
        {
            get
            {
                return _bounds;
            }
            set
            {
                // Equal bounds return early, so OnBoundsChanged fires only on a real change.
                if( _bounds.Equals( value ) )
                {
                    return;
                }

                // Rect.Empty is replaced by a unit square at the origin and a zero width or height
                // by 1, so RelativeScale and RelativeZoom never divide by a zero side.
                if( value.IsEmpty )
                {
                    value = new Rect( 0, 0, 1, 1 );
                }

                if( value.Width <= 0 )
                {
                    value.Width = 1;
                }

                if( value.Height <= 0 )
                {
                    value.Height = 1;
                }

                Rect oldBounds = _bounds;

                _bounds = value;

                // Recalculated before OnBoundsChanged, so handlers see a viewport and transform
                // that match the new bounds.
                Calculate();

                OnBoundsChanged( oldBounds, _bounds );
            }
        } // Bounds

        /// <summary>
        /// Gets or sets the size of the client.
        /// </summary>
        /// <value>
        /// The size of the client.
        /// </value>
        public Size ClientSize
        {
            get
            {
                return _clientSize;
            }
            set
            {
                if( _clientSize.Equals( value ) )
                {
                    return;
                }

                // At the same scale, a new client size gives a new viewport size.
                _clientSize = value;

                Calculate();
            }
        } // ClientSize

        /// <summary>
        /// Gets or sets the scale vector.
        /// </summary>
        /// <value>
        /// The scale vector.
        /// </value>
        public Vector ScaleVector
        {
            get
            {
                return _scaleVector;
            }
            set
            {
                if( _scaleVector.Equals( value ) )
                {
                    return;
                }

                // The center is captured before the scale changes and restored afterwards, so
                // zooming keeps the same scene point mid-view unless clamping to the bounds moves
                // it.
                var c = Center;

                _scaleVector = value;

                Calculate();

                Center = c;
            }
        } // ScaleVector

        /// <summary>
        /// Callers can only read it; Calculate is the only writer.
        /// </summary>
        public Matrix Transform
        {
            get
            {
                return _transform;
            }
        }

        /// <summary>
        /// Gets or sets the view port.
        /// </summary>
        /// <value>
        /// The view port.
        /// </value>
        public Rect ViewPort
        {
            get
            {
                return _viewPort;
            }
            set
            {
                if( _viewPort.Equals( value ) )
                {
                    return;
                }

                // Assigned before Center is read, so c is the midpoint of the requested viewport
                // rather than the old one.
                _viewPort = value;
                var c = Center;

                // Uniform scale that fits the whole requested viewport into the client. A zero
                // side gives ratio 0, and then Calculate leaves the viewport and transform
                // unchanged. Example: client 400 by 300 and viewport 200 by 100 give ratios 2 and
                // 3, so the scale is 2 and Calculate widens the viewport to 200 by 150.
                var ratioX = _viewPort.Width.Equals( 0d ) ? 0 : _clientSize.Width/_viewPort.Width;
                var ratioY = _viewPort.Height.Equals( 0d ) ? 0 : _clientSize.Height/_viewPort.Height;
                var ratio = Math.Min( ratioX, ratioY );
                var newScaleVector = new Vector( ratio, ratio );

                if( !_scaleVector.Equals( newScaleVector ) )
                {
                    _scaleVector = newScaleVector;
                }

                Calculate();

                // Calculate keeps the viewport's top-left corner, so the requested center is
                // restored afterwards.
                Center = c;
            }
        } // ViewPort

        #endregion Properties

        #region Methods

        public void MoveViewPort( Vector offset )
        {
            // Panning is clamped by Calculate, so an offset past the bounds stops at the edge.
            _viewPort.Offset( offset );

            Calculate();
        } // MoveViewPort

        /// <summary>
        /// Calculates this instance.
        /// </summary>
        protected virtual void Calculate()
        {
            // Passes the fields by reference so the static overload updates the viewport and
            // transform in place.
            Calculate( _bounds, _clientSize, ref _viewPort, ref _scaleVector, ref _transform );
        } // Calculate

        /// <summary>
        /// Called when [bounds changed].
        /// </summary>
        /// <param name="oldBounds">The old bounds.</param>
        /// <param name="newBounds">The new bounds.</param>
        protected virtual void OnBoundsChanged( Rect oldBounds, Rect newBounds )
        {
        } // OnBoundsChanged

        #region Static Methods

        private static void Calculate( Rect bounds, Size clientSize, ref Rect viewPort, ref Vector scaleVector, ref Matrix transform )
        {
            // With no client area or a zero scale there is nothing to map, so the viewport and
            // transform keep their previous values.
            if( ( clientSize.Width.Equals( 0d ) || clientSize.Height.Equals( 0d ) ) )
            {
                return;
            }

            if( scaleVector.X.Equals( 0d ) || scaleVector.Y.Equals( 0d ) )
            {
                return;
            }

            // Viewport size in scene units is the client size divided by the scale, capped at the
            // bounds so it never shows more than the scene.
            viewPort.Width = clientSize.Width/scaleVector.X;
            viewPort.Height = clientSize.Height/scaleVector.Y;

            if( viewPort.Width > bounds.Width )
            {
                viewPort.Width = bounds.Width;
            }

            if( viewPort.Height > bounds.Height )
            {
                viewPort.Height = bounds.Height;
            }

            // The position is pulled back so the viewport stays inside the bounds: first against
            // the far edges, then against the near ones.
            if( viewPort.X > bounds.Right - viewPort.Width )
            {
                viewPort.X = bounds.Right - viewPort.Width;
            }

            if( viewPort.Y > bounds.Bottom - viewPort.Height )
            {
                viewPort.Y = bounds.Bottom - viewPort.Height;
            }

            if( viewPort.X < bounds.X )
            {
                viewPort.X = bounds.X;
            }

            if( viewPort.Y < bounds.Y )
            {
                viewPort.Y = bounds.Y;
            }

            // When the scaled scene is smaller than the client on an axis, half the leftover
            // pixels become an offset that centers it. Example: bounds 100 by 50, client 400 by
            // 400 and scale 2 give offset (100,150), so scene (x,y) maps to (2x+100, 2y+150).
            var v = new Vector(
                clientSize.Width > bounds.Width * scaleVector.X ? ( clientSize.Width - bounds.Width * scaleVector.X ) / 2 : 0,
                clientSize.Height > bounds.Height * scaleVector.Y ? ( clientSize.Height - bounds.Height * scaleVector.Y ) / 2 : 0 );

            transform = Matrix.Identity;
            // Scale and then Translate append, so points are scaled first and then shifted by the
            // viewport origin's pixel position plus the centering offset.
            transform.Scale( scaleVector.X, scaleVector.Y );
            transform.Translate( -viewPort.X * scaleVector.X + v.X, -viewPort.Y * scaleVector.Y + v.Y );
        } // Calculate

        #endregion Static Methods

        public abstract object Clone();
        public abstract IScene Compute( TimeSpan renderTime );

        #endregion Methods
    } // SceneData

    /// <summary>
    /// Describes generic scene data.
    /// </summary>
    /// <typeparam name="TItem">The type of the item.</typeparam>
    /// <seealso cref="Garvanex.D2D.SceneData" />
    public abstract class SceneData<TItem> : SceneData where TItem : class, ISceneDataItem
    {
        /// <summary>
        /// Observed list of the data's own items; the change handler keeps their SceneData
        /// references set.
        /// </summary>
        private readonly ObservableCollection<TItem> _items;

        protected SceneData()
        {
            _items = new ObservableCollection<TItem>();
            // Subscribed before any item is added, so every later addition gets its
            // back-reference.
            _items.CollectionChanged += _items_CollectionChanged;
        }

        protected SceneData( SceneData<TItem> other ) : base( other )
        {
            _items = new ObservableCollection<TItem>();
            // Subscribed before the copy loop, so each cloned item's SceneData points at this copy
            // and not at the source.
            _items.CollectionChanged += _items_CollectionChanged;

            for( int i = 0; i < other._items.Count; i++ )
            {
                TItem item = other._items[i];
                // Each item is cloned, so the copy and the source do not share item instances.
                TItem cloneItem = ( TItem )item.Clone();

                _items.Add( cloneItem );
            }
        }

        #region Properties

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public ObservableCollection<TItem> Items
        {
            get
            {
                return _items;
            }
        } // Items

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets all items.
        /// </summary>
        /// <returns></returns>
        public abstract System.Collections.Generic.IEnumerable<TItem> GetAllItems();

        /// <summary>
        /// computes scene of the current instance.
        /// </summary>
        /// <param name="renderTime"></param>
        /// <returns></returns>
        public override IScene Compute( TimeSpan renderTime )
        {
            // Without a client area there is nothing to draw, so no scene is built and callers get
            // null.
            if( ClientSize.Width.Equals( 0d ) || ClientSize.Height.Equals( 0d ) )
            {
                return null;
            }

            var scene = new Scene( this, renderTime );

            // Items are computed in GetAllItems order, which is also their order in the scene.
            foreach( var item in GetAllItems() )
            {
                var sceneItem = item.Compute( this, renderTime );

                scene.Items.Add( sceneItem );
            }

            return scene;
        } // Compute

        protected override void OnBoundsChanged( Rect oldBounds, Rect newBounds )
        {
            // Forwarded to every item GetAllItems yields, including items a subclass keeps outside
            // Items.
            foreach( var item in GetAllItems() )
            {
                item.RespondSceneBoundsChange( oldBounds, newBounds );
            }
        }

        #endregion Methods

        #region Event Handling

        private void _items_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            switch( e.Action )
            {
                // Add sets the owner, Remove clears it, and Replace does both.
                case NotifyCollectionChangedAction.Add:
                    foreach( var item in e.NewItems.Cast<TItem>() )
                    {
                        item.SceneData = this;
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach( var item in e.OldItems.Cast<TItem>() )
                    {
                        item.SceneData = null;
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    foreach( var item in e.NewItems.Cast<TItem>() )
                    {
                        item.SceneData = this;
                    }

                    foreach( var item in e.OldItems.Cast<TItem>() )
                    {
                        item.SceneData = null;
                    }
                    break;

                // Reset reports no old or new items, so the current contents are reassigned
                // instead; after Clear that list is empty.
                case NotifyCollectionChangedAction.Reset:
                    foreach( var item in _items )
                    {
                        item.SceneData = this;
                    }
                    break;

                // Move only reorders items, so ownership does not change.
                case NotifyCollectionChangedAction.Move:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    } // SceneData{TItem}
} // Garvanex.D2D
