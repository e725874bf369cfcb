/*
 * Adapts a Windows Forms control to IUiEventSource and forwards each of its seven events from the
 * matching control event, with the adapter as sender. A control event is hooked only while its
 * counterpart has at least one subscriber, so an unused adapter attaches nothing to the control.
 * Mouse arguments are copied into new HandledMouseEventArgs, key arguments pass through unchanged,
 * and leave and resize carry EventArgs.Empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.D2D;

namespace Garvanex.D2D
{
    /// <summary>
    /// All members are explicit interface implementations, reachable only through an IUiEventSource
    /// reference.
    /// </summary>
    public class WfUiEventSource : IUiEventSource
    {
        /// <summary>
        /// Not null-checked, so a null control surfaces as a NullReferenceException on the first
        /// ClientSize read or the first subscription.
        /// </summary>
        private readonly Control _control;

        public WfUiEventSource(Control control)
        {
            _control = control;
        }

        /// <summary>
        /// Read live from the control on each access and never cached.
        /// </summary>
        Size IUiEventSource.ClientSize
        {
            get { return _control.ClientSize; }
        }

        /// <summary>
        /// The accessors keep the control hook attached only while UiEventSourceMouseMove is
        /// non-null. Example: A subscribes to an empty list, so Control_MouseMove is attached; B
        /// then only joins the list; removing A keeps the hook; removing B empties the list and
        /// detaches it. The other six events repeat this pattern.
        /// </summary>
        event EventHandler<HandledMouseEventArgs> IUiEventSource.MouseMove
        {
            add
            {
                // Checked before adding, otherwise the first subscriber would not be recognised
                // and the hook would never be attached.
                if (UiEventSourceMouseMove == null)
                    _control.MouseMove += Control_MouseMove;

                UiEventSourceMouseMove += value;
            }
            remove
            {
                UiEventSourceMouseMove -= value;

                // Checked after removing, so the hook is dropped only with the last subscriber,
                // and a handler added twice needs two removals.
                if (UiEventSourceMouseMove == null)
                    _control.MouseMove -= Control_MouseMove;
            }
        }

        /// <summary>
        /// Field-like event that is null when empty, which is what the accessors test.
        /// </summary>
        private event EventHandler<HandledMouseEventArgs> UiEventSourceMouseMove;

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            // Button, clicks, position and delta are copied into a fresh args object for each
            // event, so Handled set by subscribers stays on this copy and is not passed back to
            // the control.
            var args = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);

            OnMouseMove(args);
        }

        protected virtual void OnMouseMove(HandledMouseEventArgs args)
        {
            // Reading into a local first keeps a subscriber removed between the check and the call
            // from causing a null invocation.
            var handler = UiEventSourceMouseMove;

            if (handler != null)
                handler(this, args);
        }

        event EventHandler<HandledMouseEventArgs> IUiEventSource.MouseWheel
        {
            add
            {
                if (UiEventSourceMouseWheel == null)
                    _control.MouseWheel += Control_MouseWheel;

                UiEventSourceMouseWheel += value;
            }
            remove
            {
                UiEventSourceMouseWheel -= value;

                if (UiEventSourceMouseWheel == null)
                    _control.MouseWheel -= Control_MouseWheel;
            }
        }

        private event EventHandler<HandledMouseEventArgs> UiEventSourceMouseWheel;

        private void Control_MouseWheel(object sender, MouseEventArgs e)
        {
            var args = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);

            OnMouseWheel(args);
        }

        protected virtual void OnMouseWheel(HandledMouseEventArgs args)
        {
            var handler = UiEventSourceMouseWheel;

            if (handler != null)
                handler(this, args);
        }

        event EventHandler<HandledMouseEventArgs> IUiEventSource.MouseDown
        {
            add
            {
                if (UiEventSourceMouseDown == null)
                    _control.MouseDown += Control_MouseDown;

                UiEventSourceMouseDown += value;
            }
            remove
            {
                UiEventSourceMouseDown -= value;

                if (UiEventSourceMouseDown == null)
                    _control.MouseDown -= Control_MouseDown;
            }
        }

        private event EventHandler<HandledMouseEventArgs> UiEventSourceMouseDown;

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            var args = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);

            OnMouseDown(args);
        }

        protected virtual void OnMouseDown(HandledMouseEventArgs args)
        {
            var handler = UiEventSourceMouseDown;

            if (handler != null)
                handler(this, args);
        }

        event EventHandler<HandledMouseEventArgs> IUiEventSource.MouseUp
        {
            add
            {
                if (UiEventSourceMouseUp == null)
                    _control.MouseUp += Control_MouseUp;

                UiEventSourceMouseUp += value;
            }
            remove
            {
                UiEventSourceMouseUp -= value;

                if (UiEventSourceMouseUp == null)
                    _control.MouseUp -= Control_MouseUp;
            }
        }

        private event EventHandler<HandledMouseEventArgs> UiEventSourceMouseUp;

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            var args = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);

            OnMouseUp(args);
        }

        protected virtual void OnMouseUp(HandledMouseEventArgs args)
        {
            var handler = UiEventSourceMouseUp;

            if (handler != null)
                handler(this, args);
        }

        event EventHandler<KeyEventArgs> IUiEventSource.KeyDown
        {
            add
            {
                if (UiEventSourceKeyDown == null)
                    _control.KeyDown += Control_KeyDown;

                UiEventSourceKeyDown += value;
            }
            remove
            {
                UiEventSourceKeyDown -= value;

                if (UiEventSourceKeyDown == null)
                    _control.KeyDown -= Control_KeyDown;
            }
        }

        private event EventHandler<KeyEventArgs> UiEventSourceKeyDown;

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the mouse events, the control's own KeyEventArgs object is forwarded, so
            // Handled or SuppressKeyPress set by a subscriber changes that same object.
            OnControlHostKeyDown(e);
        }

        protected virtual void OnControlHostKeyDown(KeyEventArgs args)
        {
            var handler = UiEventSourceKeyDown;

            if (handler != null)
                handler(this, args);
        }

        event EventHandler IUiEventSource.MouseLeave
        {
            add
            {
                if (UiEventSourceMouseLeave == null)
                    _control.MouseLeave += Control_MouseLeave;

                UiEventSourceMouseLeave += value;
            }
            remove
            {
                UiEventSourceMouseLeave -= value;

                if (UiEventSourceMouseLeave == null)
                    _control.MouseLeave -= Control_MouseLeave;
            }
        }

        private event EventHandler UiEventSourceMouseLeave;

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            OnControlMouseLeave();
        }

        protected virtual void OnControlMouseLeave()
        {
            var handler = UiEventSourceMouseLeave;

            // Subscribers see the adapter as sender and no data from the control's event.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        event EventHandler IUiEventSource.Resize
        {
            add
            {
                if (UiEventSourceResize == null)
                    _control.Resize += Control_Resize;

                UiEventSourceResize += value;
            }
            remove
            {
                UiEventSourceResize -= value;

                if (UiEventSourceResize == null)
                    _control.Resize -= Control_Resize;
            }
        }

        private event EventHandler UiEventSourceResize;

        /// <summary>
        /// Resize runs after the control's size has changed, so subscribers reading ClientSize get
        /// the new size.
        /// </summary>
        private void Control_Resize(object sender, EventArgs e)
        {
            OnControlResize();
        }

        protected virtual void OnControlResize()
        {
            var handler = UiEventSourceResize;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
