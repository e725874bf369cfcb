/*
 * Repository item for a text editor with an icon. It stores the image and its horizontal
 * alignment, and exposes click, mouse-move, enter, leave and image-changed events whose handlers
 * live in the component's Events list. It also creates the matching view info and painter. The
 * property setters call OnPropertiesChanged only on a real change. Assign copies the image, the
 * alignment and all five handler lists from another item of this type.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using Garvanex.Controls.Controls;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    [UserRepositoryItem( "RegisterCustomIconTextEdit" )]
    public class RepositoryItemCustomIconTextEdit : GarvanexRepositoryItemTextEdit
    {
        #region Events

        /// <summary>
        /// Static keys shared by all instances; each instance's Events list stores its handlers
        /// under these keys, which lets Assign copy them key by key.
        /// </summary>
        private static readonly object _iconClick = new object();
        private static readonly object _iconMouseMove = new object();
        private static readonly object _iconMouseEnter = new object();
        private static readonly object _iconMouseLeave = new object();
        private static readonly object _imageChanged = new object();
        #endregion

        #region Events

        public event IconClickEventHandler IconClick
        {
            add { Events.AddHandler( _iconClick, value ); }
            remove { Events.RemoveHandler( _iconClick, value ); }
        }

        /// <summary>
        /// Invokes the attached click handlers with the sender from GetEventSender; when none are
        /// attached, nothing happens. The other icon raise methods follow the same pattern.
        /// </summary>
        protected internal virtual void RaiseIconClick( MouseEventArgs e )
        {
            var handler = (IconClickEventHandler)Events[_iconClick];
            if (handler != null) handler( GetEventSender(), e );
        }

        public event IconMouseMoveEventHandler IconMouseMove
        {
            add { Events.AddHandler( _iconMouseMove, value ); }
            remove { Events.RemoveHandler( _iconMouseMove, value ); }
        }

        protected internal virtual void RaiseIconMouseMove( MouseEventArgs e )
        {
            var handler = (IconMouseMoveEventHandler)Events[_iconMouseMove];
            if (handler != null) handler( GetEventSender(), e );
        }

        public event IconMouseEnterEventHandler IconMouseEnter
        {
            add { Events.AddHandler( _iconMouseEnter, value ); }
            remove { Events.RemoveHandler( _iconMouseEnter, value ); }
        }

        protected internal virtual void RaiseIconMouseEnter( EventArgs e )
        {
            var handler = (IconMouseEnterEventHandler)Events[_iconMouseEnter];
            if (handler != null) handler( GetEventSender(), e );
        }

        public event IconMouseLeaveEventHandler IconMouseLeave
        {
            add { Events.AddHandler( _iconMouseLeave, value ); }
            remove { Events.RemoveHandler( _iconMouseLeave, value ); }
        }

        protected internal virtual void RaiseIconMouseLeave( EventArgs e )
        {
            var handler = (IconMouseLeaveEventHandler)Events[_iconMouseLeave];
            if (handler != null) handler( GetEventSender(), e );
        }

        public event EventHandler ImageChanged
        {
            add { Events.AddHandler( _imageChanged, value ); }
            remove { Events.RemoveHandler( _imageChanged, value ); }
        }

        /// <summary>
        /// Called by the Image setter only after OnPropertiesChanged, so handlers already see the
        /// new image; this one is protected, while the icon raise methods are protected internal.
        /// </summary>
        protected virtual void RaiseImageChanged( EventArgs e )
        {
            var handler = (EventHandler)Events[_imageChanged];
            if (handler != null) handler( GetEventSender(), e );
        }

        #endregion

        private System.Drawing.Image _image;
        private ImageHorizontalAlignment _imageHorizontalAlignment;

        #region public
        [Description( "Gets or sets the image displayed on the editor." ), Category( "Appearance" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public System.Drawing.Image Image
        {
            get { return _image; }
            set
            {
                // Assigning the same image reference again counts as no change, so neither a
                // refresh nor ImageChanged follows.
                if(!Equals( _image, value ))
                {
                    _image = value;
                    OnPropertiesChanged();
                    RaiseImageChanged( EventArgs.Empty );
                }
            }
        }

        public ImageHorizontalAlignment ImageHorizontalAlignment
        {
            get { return _imageHorizontalAlignment; }
            set
            {
                // An unchanged alignment is ignored, so no refresh is requested.
                if(_imageHorizontalAlignment != value)
                {
                    _imageHorizontalAlignment = value;
                    OnPropertiesChanged();
                }
            }
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign( item );
            // The source is cast directly, so passing a repository item of another type throws
            // InvalidCastException after base.Assign has already run.
            RepositoryItemCustomIconTextEdit editor = (RepositoryItemCustomIconTextEdit)item;
            // Fields are written directly, bypassing the setters, so copying raises neither
            // OnPropertiesChanged nor ImageChanged.
            _image = editor.Image;
            _imageHorizontalAlignment = editor.ImageHorizontalAlignment;
            // Each source handler list is combined into this item's list under the same key;
            // handlers already attached here stay, and they run alongside the copied ones.
            Events.AddHandler( _iconClick, editor.Events[_iconClick] );
            Events.AddHandler( _iconMouseMove, editor.Events[_iconMouseMove] );
            Events.AddHandler( _iconMouseEnter, editor.Events[_iconMouseEnter] );
            Events.AddHandler( _iconMouseLeave, editor.Events[_iconMouseLeave] );
            Events.AddHandler( _imageChanged, editor.Events[_imageChanged] );
        }

        #endregion
        #region ViewInfo & Painter
        /// <summary>
        /// Each call returns a new view info bound to this item; the painter casts to this
        /// view-info type when drawing the icon.
        /// </summary>
        public override BaseEditViewInfo CreateViewInfo()
        {
            return new CustomIconTextEditViewInfo( this );
        }
        public override BaseEditPainter CreatePainter()
        {
            return new CustomIconTextEditPainter();
        }
        #endregion
    }
}
