using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    [System.ComponentModel.ToolboxItem(true)]
    public class GarvanexPanel : PanelControl
    {
        /// <summary>
        /// Added to the base content image position by the skin painter. It is ignored by the other
        /// look-and-feel painters.
        /// </summary>
        Point _contentImageOffset;
        bool _bindMinimumSizeToParent;
        Control _parent;
        bool _overrideGetPreferredSize;
        /// <summary>
        /// Gets or sets the offset determining the relative location of the control's ContentImage to the control's bounds.
        /// </summary>
        [System.ComponentModel.Category( "Appearance" )]
        [UsedImplicitly]
        public Point ContentImageOffset
        {
            get
            {
                return _contentImageOffset;
            }
            set
            {
                if( _contentImageOffset != value )
                {
                    _contentImageOffset = value;
                    // OnChanged is raised only on a real change, to avoid needless layout and
                    // repaint.
                    OnChanged( );
                }
            }
        }

        /// <summary>
        /// enables you to create a user-defined class derived from the GroupObjectInfoArgs class, 
        /// and define new data members and methods that will customize the control's appearance.
        /// </summary>
        /// <returns></returns>
        protected override GroupObjectInfoArgs CreateViewInfoInstance()
        {
            return new GarvanexPanelGroupObjectInfoArgs();
        }

        /// <summary>
        /// Gets a painter object that is used to draw this control
        /// </summary>
        /// <returns></returns>
        protected override ObjectPainter CreatePainter()
        {
            // Only the Skin style uses the custom painter, so ContentImageOffset takes effect only
            // under skins.
            switch( LookAndFeel.ActiveStyle )
            {
                case DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Office2003:
                    return new GroupObjectPainter( this );
                case DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Skin:
                    return new GarvanexPanelSkinGroupObjectPainter( this, (ISkinProvider)LookAndFeel.ActiveLookAndFeel );
                case DevExpress.LookAndFeel.ActiveLookAndFeelStyle.WindowsXP:
                    return new WindowsXPGroupObjectPainter( this );
                default:
                    return new FlatGroupObjectPainter( this );
            }
        }

        protected override void CheckInfoCore( GroupObjectInfoArgs info, bool performLayout )
        {
            // The cast assumes the info object came from CreateViewInfoInstance. The offset is
            // copied before the base layout runs.
            GarvanexPanelGroupObjectInfoArgs args = (GarvanexPanelGroupObjectInfoArgs)info;
            args.ContentImageOffset = _contentImageOffset;
            base.CheckInfoCore( info, performLayout );
        }


        /// <summary>
        /// если включен OverrideGetPreferredSize и у контрола единственный потомок, пристыкованный сверху,
        /// то размер контрола определяется размером его потомка плюс padding,
        /// иначе используется базовый метод
        /// </summary>
        /// <param name="proposedSize"> </param>
        /// <returns></returns>
        protected override Size GetPreferredSizeCore( Size proposedSize )
        {
            // Applies only with exactly one child docked to the top. For example, a child of
            // 200x30 with padding 4 on every side gives 208x38. proposedSize is ignored in that
            // case.
            if( OverrideGetPreferredSize &&  Controls.Count == 1 )
            {
                Control child = Controls[0];
                if( child.Dock == DockStyle.Top )
                {
                    return child.Size + Padding.Size;
                }
            }
            return base.GetPreferredSizeCore( proposedSize );
        }

        /// <summary>
        /// если true, то минимальный размер контрола будет равен размеру контейнера, если false - нет
        /// </summary>
        [System.ComponentModel.Category( "Behavior" )]
        [UsedImplicitly]
        [System.ComponentModel.DefaultValue( false )]
        public bool BindMinimumSizeToParent
        {
            get { return _bindMinimumSizeToParent; }
            set
            {
                if( _bindMinimumSizeToParent != value )
                {
                    _bindMinimumSizeToParent = value;
                    // When turned on, the parent's size is applied at once. When turned off, the
                    // earlier MinimumSize stays as it was.
                    ParentSizeChanged( this, EventArgs.Empty );
                }
            }
        }

        protected override void OnParentChanged( EventArgs e )
        {
            // The handler is detached from the old parent first, so a reparented panel does not
            // keep following its former container.
            if( _parent != null )
            {
                _parent.ClientSizeChanged -= ParentSizeChanged;
            }
            _parent = Parent;
            if( _parent != null )
            {
                _parent.ClientSizeChanged += ParentSizeChanged;
            }
            // The minimum size is brought in line with the new parent right away. Without a parent
            // it is left unchanged.
            ParentSizeChanged( this, EventArgs.Empty );
            base.OnParentChanged( e );
        }

        void ParentSizeChanged( object sender, EventArgs e )
        {
            if( _bindMinimumSizeToParent && _parent != null )
            {
                // MinimumSize becomes the parent's client size, so the panel can never be laid out
                // smaller than the area inside its container.
                MinimumSize = _parent.ClientSize;
            }
        }

        /// <summary>
        /// если true - то текущие размеры контрола компонуются в соотвествии с размерами его единственного потомка
        /// </summary>
        [System.ComponentModel.DefaultValue( false )]
        [System.ComponentModel.Category( "Behavior" )]
        [UsedImplicitly]
        public bool OverrideGetPreferredSize
        {
            get
            {
                return _overrideGetPreferredSize;
            }
            set
            {
                if( _overrideGetPreferredSize != value )
                {
                    _overrideGetPreferredSize = value;
                    // A change raises OnChanged so the panel is laid out again with the new size
                    // rule.
                    OnChanged();
                }
            }
        }
    }
}
