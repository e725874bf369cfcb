using System.Collections.Generic;
using System.Linq;

namespace Garvanex.D2D.ExclusionGrid
{
    /// <summary>
    /// Describes data for grid.
    /// </summary>
    /// <seealso cref="Garvanex.D2D.ISceneData" />
    public class ExclusionGridData : SceneData<ISceneDataItem>
    {
        public ExclusionGridData()
        {
            // The default grid is 1x1; the controller resizes it right after construction.
            GridSize = new SharpDX.Size2( 1, 1 );

            // The background grid is kept outside Items, so Reset and GridCells never see it.
            GridItem = new Grid( this );
        } // ExclusionGridData

        public ExclusionGridData( ExclusionGridData other ) : base( other )
        {
            GridSize = other.GridSize;

            // The selection and the grid are deep-cloned so the copy can be changed on its own.
            if( other.SelectionSceneItem != null )
            {
                SelectionSceneItem = ( SelectionScene )other.SelectionSceneItem.Clone();
            }

            if( other.GridItem != null )
            {
                GridItem = ( Grid )other.GridItem.Clone();
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the height of the grid.
        /// </summary>
        /// <value>
        /// The height of the grid.
        /// </value>
        public int Height
        {
            get
            {
                return GridSize.Height;
            }
            set
            {
                // Setting Height or Width only changes GridSize; cells are not rebuilt until the
                // controller's Resize.
                GridSize = new SharpDX.Size2( GridSize.Width, value );
            }
        } // Height

        /// <summary>
        /// Gets or sets the width of the grid.
        /// </summary>
        /// <value>
        /// The width of the grid.
        /// </value>
        public int Width
        {
            get
            {
                return GridSize.Width;
            }
            set
            {
                GridSize = new SharpDX.Size2( value, GridSize.Height );
            }
        } // Width

        /// <summary>
        /// Gets or sets the size of the grid.
        /// </summary>
        /// <value>
        /// The size of the grid.
        /// </value>
        public SharpDX.Size2 GridSize
        {
            get;
            set;
        } // GridSize

        public SelectionScene SelectionSceneItem
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the grid item.
        /// </summary>
        /// <value>
        /// The grid item.
        /// </value>
        public Grid GridItem
        {
            get;
            set;
        } // GridItem

        /// <summary>
        /// Gets the grid cells.
        /// </summary>
        /// <value>
        /// The grid cells.
        /// </value>
        public IEnumerable<GridCell> GridCells
        {
            get
            {
                return Items.OfType<GridCell>();
            }
        } // GridCells

        #endregion Properties

        #region Overrides of SceneData<ISceneDataItem>

        /// <summary>
        /// Gets all items.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<ISceneDataItem> GetAllItems()
        {
            // The order here sets both draw order and hit-test order: the grid first, then the
            // cells, then the selection on top.
            if( GridItem != null )
            {
                yield return GridItem;
            }

            foreach(var item in Items)
            {
                yield return item;
            }

            if( SelectionSceneItem != null )
            {
                yield return SelectionSceneItem;
            }
        } // GetAllItems

        #endregion

        public override object Clone()
        {
            return new ExclusionGridData( this );
        }
    } // ExclusionGridData
} // Garvanex.D2D.ExclusionGrid
