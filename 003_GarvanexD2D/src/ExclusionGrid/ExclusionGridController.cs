/*
 * Turns left-button drags over a grid of cells into changes of each cell's excluded flag. A press
 * over a cell fixes the anchor and sets the drag's direction from that cell: a drag that starts on
 * an excluded cell includes cells, and one that starts on any other cell excludes them. Each move
 * rebuilds a preview rectangle from the anchor cell to the cell under the pointer and marks the
 * covered cells plus a selection item. The release commits the marks into IsExcluded, while Escape
 * drops them. Commits and grid rebuilds set a flag that the next update cycle turns into one
 * DataUpdated event, and the mouse and key handlers run under the controller's Lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using SharpDX;

using Point = System.Windows.Point;
using Rectangle = SharpDX.Rectangle;

namespace Garvanex.D2D.ExclusionGrid
{
    /// <summary>
    /// Describes the controller of the grid.
    /// </summary>
    /// <seealso cref="Garvanex.D2D.Controller{Garvanex.D2D.ExclusionGrid.ExclusionGridData}" />
    /// <seealso cref="Garvanex.D2D.IController" />
    public class ExclusionGridController : Controller<ExclusionGridData>, IController
    {
        #region Fields

        /// <summary>
        /// UI event source the handlers subscribe to in the constructor; OnDispose detaches them
        /// from the same instance.
        /// </summary>
        private readonly IUiEventSource _ui;

        /// <summary>
        /// Current drag state. A left press over a cell sets it, move and release read it, and
        /// release or Escape puts it back to None.
        /// </summary>
        private Mode _mode;

        /// <summary>
        /// Scene-space point of the left press; every preview rectangle during the drag is spanned
        /// from the cell under this point.
        /// </summary>
        private Point _startVector;

        /// <summary>
        /// Set by Reset and CompleteSelection and cleared by SetData and OnUpdated; OnUpdated
        /// raises DataUpdated once for it.
        /// </summary>
        private bool _updateData;

        /// <summary>
        /// Area of the host surface the grid occupies. Mouse coordinates are made relative to its
        /// top-left before they are transformed, and its size becomes both the data's client size
        /// and its scene size.
        /// </summary>
        private Rect _clientRect = new Rect( 0, 0, 10, 10 );

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExclusionGridController"/> class.
        /// </summary>
        public ExclusionGridController( IUiEventSource ui )
        {
            _ui = ui;

            // Each subscription here is matched by an unsubscription in OnDispose.
            _ui.MouseDown += _ui_MouseDown;
            _ui.MouseUp += _ui_MouseUp;
            _ui.MouseMove += _ui_MouseMove;
            _ui.MouseLeave += _ui_MouseLeave;
            _ui.KeyDown += _ui_KeyDown;
            _ui.Resize += _ui_Resize;

            // SetData must come before Resize, because Resize writes GridSize on _data and
            // rebuilds its cells.
            SetData( new ExclusionGridData() );

            // Starts with a 32 by 32 grid; Resize calls Reset, which fills the data with included
            // cells and flags a data update.
            Resize( 32, 32 );
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the size height of the window.
        /// </summary>
        public Rect ClientRect
        {
            get
            {
                using( Lock() )
                {
                    return _clientRect;
                }
            }
            set
            {
                using( Lock() )
                {
                    // An unchanged rectangle still requests a redraw, but a change made while no
                    // data is set returns before RequestUpdate.
                    if( _clientRect != value )
                    {
                        _clientRect = value;

                        if( _data == null )
                        {
                            return;
                        }

                        // Scene bounds are kept equal to the client size, so at scale 1 the
                        // viewport covers the whole scene.
                        _data.ClientSize = _clientRect.Size;
                        _data.Size = _clientRect.Size;
                    }

                    RequestUpdate();
                }
            }
        } // ClientRect

        #endregion Properties

        #region Methods

        /// <summary>
        /// Cancels the selection.
        /// </summary>
        public void CancelSelection()
        {
            using( Lock() )
            {
                // Only clears the preview marks. IsExcluded is left alone, so an unfinished drag
                // has no lasting effect and DataUpdated is not raised.
                foreach( var item in _data.GetAllItems().OfType<GridCell>() )
                {
                    item.SelectionMode = SelectionMode.None;
                }

                _data.SelectionSceneItem = null;
                _mode = Mode.None;

                RequestUpdate();
            }
        } // CancelSelection

        /// <summary>
        /// Occurs when the cell data has been updated.
        /// </summary>
        public event EventHandler DataUpdated;

        /// <summary>
        /// Resizes the data of grid.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void Resize( int width, int height )
        {
            using( Lock() )
            {
                // Changing the grid size throws away every cell together with its exclusion state,
                // because Reset rebuilds them all as included.
                _data.GridSize = new SharpDX.Size2( width, height );

                Reset();

                RequestUpdate();
            }
        } // Resize

        /// <summary>
        /// Sets the data for grid.
        /// </summary>
        /// <param name="data">The data.</param>
        public void SetData( ExclusionGridData data )
        {
            using( Lock() )
            {
                // The new data gets the current client rectangle size, and _updateData is cleared
                // so that replacing the data object does not raise DataUpdated on the next update.
                _data = data;
                _data.ClientSize = _clientRect.Size;
                _data.Size = _clientRect.Size;
                _updateData = false;

                RequestUpdate();
            }
        } // SetData

        /// <summary>
        /// Gets the items by hit point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        protected virtual IEnumerable<ISceneDataItem> GetItemsByHitPoint( Point point )
        {
            // Reversed so the item GetAllItems yields last is tested first; callers take
            // FirstOrDefault and so get the last-yielded hit.
            return _data.GetAllItems().Reverse().Where( item => item.HitTest( _data, point ) );
        } // GetItemsByHitPoint

        /// <summary>
        /// Called when [data updated].
        /// </summary>
        protected virtual void OnDataUpdated()
        {
            // Copying to a local keeps a handler removed between the check and the call from
            // causing a null invocation.
            var handler = DataUpdated;

            if( handler != null )
            {
                handler( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Called when [dispose].
        /// </summary>
        protected override void OnDispose()
        {
            // Detaching stops the event source from calling into this controller after disposal
            // and from holding it through the delegates.
            _ui.MouseDown -= _ui_MouseDown;
            _ui.MouseUp -= _ui_MouseUp;
            _ui.MouseMove -= _ui_MouseMove;
            _ui.MouseLeave -= _ui_MouseLeave;
            _ui.KeyDown -= _ui_KeyDown;
            _ui.Resize -= _ui_Resize;

            base.OnDispose();
        } // OnDispose

        /// <summary>
        /// Called when [updated].
        /// </summary>
        protected override void OnUpdated()
        {
            // Raises DataUpdated at most once per update cycle, however many commits or resets
            // happened since the last one.
            if( _updateData )
            {
                _updateData = false;

                OnDataUpdated();
            }

            base.OnUpdated();
        } // OnUpdated

        private void _ui_KeyDown( object sender, KeyEventArgs e )
        {
            using( Lock() )
            {
                if( e.KeyCode == Keys.Escape )
                {
                    // Escape abandons the drag in progress, and the cells keep their previous
                    // exclusion state.
                    CancelSelection();
                }
            }
        }

        private void _ui_MouseDown( object sender, MouseEventArgs e )
        {
            using( Lock() )
            {
                // Only the left button starts a drag; other buttons leave _mode and the current
                // marks untouched.
                if( e.Button != MouseButtons.Left )
                {
                    return;
                }

                _mode = Mode.None;

                // Mouse coordinates are shifted by the client rectangle's origin and truncated to
                // whole pixels before Helpers.TransformClientPoint maps them into scene space.
                var point = new Point( ( int )( e.X - _clientRect.X ), ( int )( e.Y - _clientRect.Y ) );
                var p = Helpers.TransformClientPoint( _data, point );
                _startVector = p;

                // A press on no cell leaves _mode at None, so later moves and the release do
                // nothing.
                var hitRect = GetItemsByHitPoint( _startVector ).OfType<GridCell>().FirstOrDefault();

                if( hitRect != null )
                {
                    Rectangle rectangle;

                    // Both points are the press point here, so the rectangle is just the pressed
                    // cell's rectangle.
                    if( TryGetRectangle( _startVector, p, out rectangle ) )
                    {
                        // The pressed cell sets the direction for the whole drag: an excluded cell
                        // starts an including drag, and any other cell starts an excluding one.
                        _mode = hitRect.IsExcluded ? Mode.Unselect : Mode.Select;

                        UpdateSelection( rectangle, _mode == Mode.Select ? SelectionMode.Exclude : SelectionMode.Include );
                    }
                }
            }
        } // _ui_MouseDown

        private void _ui_MouseLeave( object sender, EventArgs e )
        {
            using( Lock() )
            {
                RequestUpdate();
            }
        }

        private void _ui_MouseMove( object sender, MouseEventArgs e )
        {
            using( Lock() )
            {
                // If the pointer is over no cell, TryGetRectangle fails and the preview from the
                // last successful move stays as it is.
                if( _mode == Mode.Select )
                {
                    var point = new Point( ( int )( e.X - _clientRect.X ), ( int )( e.Y - _clientRect.Y ) );
                    var p = Helpers.TransformClientPoint( _data, point );

                    Rectangle rectangle;

                    if( TryGetRectangle( _startVector, p, out rectangle ) )
                    {
                        UpdateSelection( rectangle, SelectionMode.Exclude );
                    }
                }
                else if( _mode == Mode.Unselect )
                {
                    var point = new Point( ( int )( e.X - _clientRect.X ), ( int )( e.Y - _clientRect.Y ) );
                    var p = Helpers.TransformClientPoint( _data, point );

                    Rectangle rectangle;

                    if( TryGetRectangle( _startVector, p, out rectangle ) )
                    {
                        UpdateSelection( rectangle, SelectionMode.Include );
                    }
                }
            }
        } // _ui_MouseMove

        private void _ui_MouseUp( object sender, MouseEventArgs e )
        {
            using( Lock() )
            {
                if( e.Button != MouseButtons.Left )
                {
                    return;
                }

                // The release point gets one last preview update before CompleteSelection commits.
                // If the release lies outside every cell, the last previewed rectangle is
                // committed.
                if( _mode == Mode.Select )
                {
                    var point = new Point( ( int )( e.X - _clientRect.X ), ( int )( e.Y - _clientRect.Y ) );
                    var p = Helpers.TransformClientPoint( _data, point );

                    Rectangle rectangle;

                    if( TryGetRectangle( _startVector, p, out rectangle ) )
                    {
                        UpdateSelection( rectangle, SelectionMode.Exclude );
                    }

                    CompleteSelection();
                }
                else if( _mode == Mode.Unselect )
                {
                    var point = new Point( ( int )( e.X - _clientRect.X ), ( int )( e.Y - _clientRect.Y ) );
                    var p = Helpers.TransformClientPoint( _data, point );

                    Rectangle rectangle;

                    if( TryGetRectangle( _startVector, p, out rectangle ) )
                    {
                        UpdateSelection( rectangle, SelectionMode.Include );
                    }

                    CompleteSelection();
                }

                // Reset even for a release without a drag, so a later move without a press never
                // extends a selection.
                _mode = Mode.None;
            }
        } // _ui_MouseUp

        private void _ui_Resize( object sender, EventArgs e )
        {
        } // _ui_Resize

        /// <summary>
        /// Cells marked Exclude become excluded and cells marked Include become included. Unmarked
        /// cells keep their state, and every mark is cleared.
        /// </summary>
        private void CompleteSelection()
        {
            using( Lock() )
            {
                foreach( var item in _data.GetAllItems().OfType<GridCell>() )
                {
                    if( item.SelectionMode == SelectionMode.Exclude )
                    {
                        item.IsExcluded = true;
                        item.SelectionMode = SelectionMode.None;
                    }
                    else if( item.SelectionMode == SelectionMode.Include )
                    {
                        item.IsExcluded = false;
                        item.SelectionMode = SelectionMode.None;
                    }
                }

                _data.SelectionSceneItem = null;
                // Flags the change so OnUpdated raises DataUpdated on the next update cycle.
                _updateData = true;

                RequestUpdate();
            }
        } // CompleteSelection

        /// <summary>
        /// Runs one growth pass. Each cell not yet collected that intersects the rectangle is
        /// added, and the rectangle is widened to its union with that cell. Returns whether any
        /// cell was added.
        /// </summary>
        private bool PopulateCells( ICollection<GridCell> gridCells, ref Rectangle rectangle )
        {
            var isUpdated = false;

            foreach(var cell in _data.GetAllItems().OfType<GridCell>())
            {
                if( gridCells.Contains( cell ) )
                {
                    continue;
                }

                if( rectangle.Intersects( cell.Cell ) )
                {
                    gridCells.Add( cell );
                    // Widening inside the pass lets cells later in the enumeration be tested
                    // against the larger rectangle.
                    rectangle = Rectangle.Union( cell.Cell, rectangle );
                    isUpdated = true;
                }
            }

            return isUpdated;
        }

        private void Reset()
        {
            using( Lock() )
            {
                // Cells are copied to an array first, because removing items from the collection
                // while enumerating it would throw.
                var items = _data.Items.OfType<GridCell>().ToArray();

                foreach( var item in items )
                {
                    _data.Items.Remove( item );
                }

                // New cells come from splitting the full grid rectangle; only GridCell items are
                // replaced.
                foreach( var rectangle in _data.GridSize.ToRectangle().Split() )
                {
                    _data.Items.Add( new GridCell( rectangle, _data )
                    {
                        IsExcluded = false
                    } );
                }

                _data.SelectionSceneItem = null;
                _updateData = true;

                RequestUpdate();
            }
        } // Reset

        /// <summary>
        /// Returns the union of the rectangles of the first cells hit under both points, or fails
        /// with an empty rectangle when either point hits no cell. Example: cells (0,0,1,1) and
        /// (3,2,1,1) give (0,0,4,3).
        /// </summary>
        private bool TryGetRectangle( Point p1, Point p2, out Rectangle rectangle )
        {
            var item1 = GetItemsByHitPoint( p1 )
                .OfType<GridCell>()
                .FirstOrDefault();

            if( item1 == null )
            {
                rectangle = Rectangle.Empty;

                return false;
            }

            var item2 = GetItemsByHitPoint( p2 )
                .OfType<GridCell>()
                .FirstOrDefault();

            if( item2 == null )
            {
                rectangle = Rectangle.Empty;

                return false;
            }

            rectangle = Rectangle.Union( item1.Cell, item2.Cell );

            return true;
        } // TryGetRectangle

        private void UpdateSelection( Rectangle rectangle, SelectionMode selectionMode )
        {
            using( Lock() )
            {
                RequestUpdate();

                // Every mark is cleared first, so cells a move no longer covers drop out of the
                // preview.
                foreach( var item in _data.GetAllItems().OfType<GridCell>() )
                {
                    item.SelectionMode = SelectionMode.None;
                }

                if( rectangle.IsEmpty )
                {
                    return;
                }

                // Clipped to the grid area before growth, so that growth starts only from area
                // inside the grid.
                rectangle = Rectangle.Intersect( _data.GridSize.ToRectangle(), rectangle );

                var cells = new List<GridCell>();

                // Passes repeat until one adds nothing, because a widened rectangle can reach
                // cells an earlier pass already went past. Example: (0,0,2,2) picks up cell
                // (1,1,3,1) and grows to (0,0,4,2), which now also reaches cell (3,0,2,1).
                do { } while( PopulateCells( cells, ref rectangle ) );

                if( cells.Count <= 0 )
                {
                    return;
                }

                foreach( var cell in cells )
                {
                    cell.SelectionMode = selectionMode;
                }

                // The selection item takes the grown rectangle, so its outline follows whole cell
                // borders rather than the raw drag.
                _data.SelectionSceneItem = new SelectionScene( rectangle, _data )
                {
                    SelectionMode = selectionMode
                };
            }
        } // UpdateSelection

        #endregion Methods

        #region Inner Classes

        /// <summary>
        /// None means no drag is active, Select marks cells for exclusion, and Unselect marks them
        /// for inclusion.
        /// </summary>
        private enum Mode
        {
            None = 0,
            Select = 1,
            Unselect = 2
        } // Mode

        #endregion

        
    } // ExclusionGridController
} // Garvanex.D2D.ExclusionGrid
