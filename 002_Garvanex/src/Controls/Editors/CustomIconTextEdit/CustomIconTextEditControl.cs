/*
 * Builds a text editor with a clickable icon. Pointer events inside the view info's icon rectangle
 * become icon click, enter, move and leave events, with coordinates relative to the icon. The
 * events live on RepositoryItemCustomIconTextEdit: the control's event accessors forward
 * subscriptions there, and the mouse overrides call its Raise methods. _isEntered records whether
 * the pointer is over the icon, so enter and leave fire once per crossing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using IconClickEventHandler = Garvanex.Controls.Editors.CustomIconTextEdit.IconClickEventHandler;
using IconMouseEnterEventHandler = Garvanex.Controls.Editors.CustomIconTextEdit.IconMouseEnterEventHandler;
using IconMouseLeaveEventHandler = Garvanex.Controls.Editors.CustomIconTextEdit.IconMouseLeaveEventHandler;
using IconMouseMoveEventHandler = Garvanex.Controls.Editors.CustomIconTextEdit.IconMouseMoveEventHandler;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    [ToolboxItem(true)]
    public class CustomIconTextEditControl : GarvanexTextEdit
    {
        /// <summary>
        /// True between an IconMouseEnter and the matching IconMouseLeave.
        /// </summary>
        private bool _isEntered;

        protected override EditorClassInfo EditorClassInfo { get { return CustomIconTextEditControlClassInfo; } }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCustomIconTextEdit Properties
        {
            // A direct cast, so an item of an unrelated type throws InvalidCastException instead
            // of returning null.
            get { return (RepositoryItemCustomIconTextEdit)base.Properties; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object Image {
            get { return Properties.Image; }
            set {
                // A value that is not an Image is stored as null.
                Properties.Image = value as System.Drawing.Image;
            }
        }


        /// <summary>
        /// Registers this control's item, view info and painter; the casts to
        /// CustomIconTextEditViewInfo in the mouse handlers rely on it.
        /// </summary>
        static readonly EditorClassInfo CustomIconTextEditControlClassInfo = 
                new EditorClassInfo(typeof(CustomIconTextEditControl).Name, typeof(CustomIconTextEditControl), typeof(RepositoryItemCustomIconTextEdit),
                                    typeof(CustomIconTextEditViewInfo),
                                    new CustomIconTextEditPainter(), true, EditImageIndexes.TextEdit, typeof(DevExpress.Accessibility.TextEditAccessible));


        protected override void OnMouseDown(MouseEventArgs e)
        {
            var viewInfo = (CustomIconTextEditViewInfo)ViewInfo;
            if(viewInfo.GetIsIconPoint(e.Location))
            {
                // Converts to an icon-relative position; for example, a press at (105, 8) with the
                // icon at left 100 and top 3 gives (5, 5).
                int deltaX = e.X - viewInfo.IconRect.Left;
                int deltaY = e.Y - viewInfo.IconRect.Top;
                var iconArgs = new MouseEventArgs(e.Button, e.Clicks, deltaX, deltaY, e.Delta);
                // Raised before base.OnMouseDown, so icon handlers run before the editor's own
                // press handling; base still runs for every press.
                Properties.RaiseIconClick(iconArgs);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            var viewInfo = (CustomIconTextEditViewInfo)ViewInfo;
            if(viewInfo.GetIsIconPoint(e.Location))
            {
                // Enter fires only on the first move onto the icon, and before the first
                // IconMouseMove.
                if(!_isEntered)
                {
                    _isEntered = true;
                    Properties.RaiseIconMouseEnter(System.EventArgs.Empty);
                }
                int deltaX = e.X - viewInfo.IconRect.Left;
                int deltaY = e.Y - viewInfo.IconRect.Top;
                var iconArgs = new MouseEventArgs(e.Button, e.Clicks, deltaX, deltaY, e.Delta);
                Properties.RaiseIconMouseMove(iconArgs);
            }
            else
            {
                // Moving off the icon while still inside the control raises leave once.
                if(_isEntered)
                {
                    _isEntered = false;
                    Properties.RaiseIconMouseLeave(System.EventArgs.Empty);
                }
            }
            base.OnMouseMove(e);
        }
        protected override void OnMouseLeave(System.EventArgs e)
        {
            // Covers the pointer leaving the control straight from the icon, which OnMouseMove
            // never sees.
            if(_isEntered)
            {
                _isEntered = false;
                Properties.RaiseIconMouseLeave(System.EventArgs.Empty);
            }
            base.OnMouseLeave(e);
        }



        #region add event managment of iconChange
        public event IconClickEventHandler IconClick
        {
            // Handlers are stored on Properties, so subscribing through the control or through the
            // item reaches the same list.
            add { Properties.IconClick += value; }
            remove { Properties.IconClick -= value; }
        }

        public event IconMouseMoveEventHandler IconMouseMove
        {
            add { Properties.IconMouseMove += value; }
            remove { Properties.IconMouseMove -= value; }
        }

        /// <summary>
        /// new hides the inherited member of the same name; forwarding works as for IconClick.
        /// </summary>
        public new event IconMouseEnterEventHandler IconMouseEnter
        {
            add { Properties.IconMouseEnter += value; }
            remove { Properties.IconMouseEnter -= value; }
        }

        public new event IconMouseLeaveEventHandler IconMouseLeave
        {
            add { Properties.IconMouseLeave += value; }
            remove { Properties.IconMouseLeave -= value; }
        }

        public new event System.EventHandler ImageChanged
        {
            add { Properties.ImageChanged += value; }
            remove { Properties.ImageChanged -= value; }
        }
        #endregion
    }
}
