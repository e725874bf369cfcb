/*
 * Builds a registry that maps every ControlStyleKind value to a ControlStyle, plus three grid
 * style objects, and exposes the registry through a read-only indexer. Most styles are made by
 * passing an already-registered style to the ControlStyle constructor and then overriding a few
 * properties, so the order of the Add calls in the constructor is a dependency order. Kinds with
 * no entry of their own are filled in afterwards from Default, so every defined kind resolves,
 * with None mapping to null. No entries are added after construction, and the grid styles are
 * readonly fields set in the constructor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Controls.Helpers
{
    public class ControlStyles
    {
        public static readonly Font DefaultFont = new Font ( "Segoe UI" , 10.5f ); // Less then 10.5 lead to font redering problems when scaling towards non-default value
        /// <summary>
        /// Shared height of 30 used as both Height and minimum height by the editor, property and
        /// memo styles below; MemoStyle multiplies it by six.
        /// </summary>
        public static readonly int DefaultHeight = 30;

        //============================================================================================
        // Styles
        //============================================================================================
#region Styles
        private readonly IDictionary<ControlStyleKind, ControlStyle> _styles = new Dictionary<ControlStyleKind, ControlStyle>();

        public ControlStyles()
        {
            // None is registered with a null style, so the indexer returns null for it instead of
            // throwing. The fill loop below also leaves it alone because the key already exists.
            _styles.Add ( ControlStyleKind.None, null );

            #region Base styles
            // Default has no settings of its own and is the root that most other styles are built
            // from. It must be added before any entry that reads
            // _styles[ControlStyleKind.Default], or that lookup throws KeyNotFoundException.
            _styles.Add ( ControlStyleKind.Default, 
                new ControlStyle() );

            _styles.Add(ControlStyleKind.Zero,
                ControlStyle.ZeroUiStyle());

            _styles.Add(ControlStyleKind.Reset,
                ControlStyle.ResetUiStyle());
            #endregion Base styles

            #region Labels
            _styles.Add ( ControlStyleKind.AutoHeightLabelStyle, new ControlStyle(_styles[ControlStyleKind.Default])
                {
                    Padding = new Padding ( 0, 1, 0, 1 ),
                } );
            #endregion

            #region Editors
            // DefaultEditor sets both Height and the minimum height to DefaultHeight (30). The
            // button and image-button styles below are built from it.
            _styles.Add ( ControlStyleKind.DefaultEditor, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                MinimumSize = new Size ( 0, DefaultHeight ),
                Height = DefaultHeight,
            } );
            #endregion

            #region Button styles
            _styles.Add ( ControlStyleKind.ButtonDefaultStyle, new ControlStyle(_styles[ControlStyleKind.DefaultEditor])
            {
                Padding = new Padding ( 10, 0, 10, 0 ),
            } );
            // ButtonBigStyle sits at the end of a chain: Default, then DefaultEditor, then
            // ButtonDefaultStyle, then itself, which adds a minimum width of 100. Each link must
            // already be registered when the next is built.
            _styles.Add ( ControlStyleKind.ButtonBigStyle, new ControlStyle ( _styles[ControlStyleKind.ButtonDefaultStyle] )
            {
                MinimumSize = new Size ( 100, DefaultHeight ),
            } );
            #endregion Button styles

            #region Image Button Styles
            _styles.Add(ControlStyleKind.ImageButtonStyle, new ControlStyle(_styles[ControlStyleKind.DefaultEditor])
            {
                Padding = new Padding ( 2, 2, 2, 2 ),
            });
            #endregion Button styles

            #region FlowPanel Styles
            // FlowPanelStyle1 and FlowPanelStyle2 use the parameterless constructor, so they are
            // not built from Default. They differ only in padding: 15/10 here against 10/5 below.
            _styles.Add(ControlStyleKind.FlowPanelStyle1, new ControlStyle ( )
            {
                Padding = new Padding ( 15, 10, 15, 10 )
            });
            _styles.Add(ControlStyleKind.FlowPanelButtonStyle1, new ControlStyle ( _styles[ControlStyleKind.ButtonDefaultStyle] )
            {
                Margin = new Padding(5)
            });

            _styles.Add(ControlStyleKind.FlowPanelOkCancelButtonStyle, new ControlStyle(_styles[ControlStyleKind.ButtonBigStyle])
            {
                Margin = new Padding(5)
            });

            _styles.Add(ControlStyleKind.FlowPanelStyle2, new ControlStyle ( )
            {
                Padding = new Padding ( 10, 5, 10, 5 )
            });
            _styles.Add(ControlStyleKind.FlowPanelButtonStyle2, new ControlStyle ( _styles[ControlStyleKind.ButtonDefaultStyle] )
            {
                Margin = new Padding(5)
            });
            _styles.Add(ControlStyleKind.FlowPanelItemStyle1, new ControlStyle ( _styles[ControlStyleKind.Default] )
            {
                Margin = new Padding(5)
            });
            _styles.Add(ControlStyleKind.FlowPanelLabelStyle2, new ControlStyle ( _styles[ControlStyleKind.DefaultEditor] )
            {
                MinimumSize = new Size(0, DefaultHeight),
                Margin = new Padding(5)
            });
            #endregion FlowPanel Styles

            #region TablePanel Styles
            _styles.Add(ControlStyleKind.TablePanelStyle2, new ControlStyle ( )
            {
                Padding = new Padding ( 15, 10, 15, 10 )
            });
            #endregion TablePanel Styles

            #region FlowPanel Progress
            // The progress style starts from Zero rather than Default. It sets its own 8-point
            // font and a height and minimum height of 20, below the DefaultHeight of 30.
            _styles.Add(ControlStyleKind.FlowPanelProgressStyle2, new ControlStyle ( _styles[ControlStyleKind.Zero] )
            {
                Font = new Font("Segoe UI", 8, FontStyle.Regular, GraphicsUnit.Point),
                Margin = new Padding(5),
                Height = 20,
                MinimumSize = new Size ( 0, 20 ),
            });
            #endregion FlowPanel Progress

            #region Properties
            // DefaultProperty, like Default, is created with no settings, but it is a separate
            // instance that DefaultPropertyEditor is built from.
            _styles.Add ( ControlStyleKind.DefaultProperty, new ControlStyle ( ) );

            _styles.Add(ControlStyleKind.DefaultPropertyEditor, new ControlStyle(_styles[ControlStyleKind.DefaultProperty])
            {
                MinimumSize = new Size(0, DefaultHeight),
                Height = DefaultHeight,
            });
            #endregion Properties

            #region Common Panel Styles
            _styles.Add(ControlStyleKind.ContentPanel, new ControlStyle(_styles[ControlStyleKind.Zero])
            {
                Padding = null
            });
            #endregion Common Panel Styles

            #region Memo
            // Memo height is DefaultHeight*6 = 180, while its minimum height stays at 30.
            _styles.Add(ControlStyleKind.MemoStyle, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                MinimumSize = new Size(0, DefaultHeight),
                Height = DefaultHeight*6,
            } );
            #endregion Memo

            #region BackupRestore
            _styles.Add(ControlStyleKind.GrayDescriptionLabelStyle, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                Padding = new Padding(0, 1, 0, 1),
            });
            #endregion

            // Kinds without settings of their own take the default look.
            foreach (ControlStyleKind kind in System.Enum.GetValues(typeof(ControlStyleKind)))
            {
                // ContainsKey keeps Dictionary.Add from throwing ArgumentException for kinds
                // already registered above, None included.
                if (!_styles.ContainsKey(kind))
                {
                    // Each filled-in kind gets its own new ControlStyle built from Default, not
                    // the Default instance itself.
                    _styles.Add(kind, new ControlStyle(_styles[ControlStyleKind.Default]));
                }
            }

            // GridStyle and TreeStyle are set up with identical values but are separate objects.
            // All three grid styles use the static DefaultFont instance for both Font and RowFont.
            GridStyle = new GridStyle ()
            {
                RowHeight = 32,
                HotTrackBackColor = Color.FromArgb ( 100, 245, 251, 247 ).RemoveAlpha(),
                FocusedRowBackColor = Color.FromArgb ( 100, 245, 251, 247 ).RemoveAlpha(),
                SelectedRowBackColor = Color.FromArgb ( 255, 204, 236, 215 ).RemoveAlpha(),
                HideSelectionRowBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                HeaderFont = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point),
                RowFont = DefaultFont,
                HeadersForeColor = Color.Gray,
                Font = DefaultFont,
                Margin = new Padding(5)
            };
            // The component list tree uses taller rows of 40 and sets no row back colours or
            // header font.
            ComponentListTreeStyle = new GridStyle()
            {
                RowHeight = 40,
                RowFont = DefaultFont,
                HeadersForeColor = Color.Gray,
                Font = DefaultFont,
                Margin = new Padding(5)
            };
            TreeStyle = new GridStyle ()
            {
                RowHeight = 32,
                HotTrackBackColor = Color.FromArgb ( 100, 245, 251, 247 ).RemoveAlpha(),
                FocusedRowBackColor = Color.FromArgb ( 100, 245, 251, 247 ).RemoveAlpha(),
                SelectedRowBackColor = Color.FromArgb ( 255, 204, 236, 215 ).RemoveAlpha(),
                HideSelectionRowBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                HeaderFont = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point),
                RowFont = DefaultFont,
                HeadersForeColor = Color.Gray,
                Font = DefaultFont,
                Margin = new Padding(5)
            };
            #endregion Styles
        }

        public readonly GridStyle ComponentListTreeStyle;

        #region GridStyle
        public readonly GridStyle GridStyle;
        public readonly GridStyle TreeStyle;
        #endregion Grids

        /// <summary>
        /// Returns the registered style for a kind. An int cast to a value outside the defined enum
        /// members has no entry, and the dictionary throws KeyNotFoundException.
        /// </summary>
        public ControlStyle this [ControlStyleKind kind]
        {
            get
            {
                return _styles[kind];
            }
        }
    }
}
