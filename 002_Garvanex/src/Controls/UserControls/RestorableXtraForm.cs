/*
 * Keeps a form's window state and normal bounds in WindowRestoreState, which can be bound to
 * application settings. Closing records them, and loading applies them again if the saved bounds
 * still touch some screen's working area. The setter raises WindowRestoreStateChanged only when
 * the new value differs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Forms;

namespace Garvanex.Controls.UserControls
{
    public class RestorableXtraForm : GarvanexXtraForm
    {
        private WindowRestoreState _windowRestoreState;

        [Browsable(false), SettingsBindable(true)]
        public WindowRestoreState WindowRestoreState
        {
            get
            {
                return this._windowRestoreState;
            }
            set
            {
                if (this._windowRestoreState != value)
                {
                    this._windowRestoreState = value;
                    this.OnWindowRestoreStateChanged();
                }
            }
        }
        public event EventHandler WindowRestoreStateChanged;

        protected virtual void OnWindowRestoreStateChanged()
        {
            var windowRestoreStateChanged = this.WindowRestoreStateChanged;
            if (windowRestoreStateChanged != null)
            {
                windowRestoreStateChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Recorded on every close, after base handling. While maximized or minimized, Bounds
            // describe that state, so RestoreBounds supplies the normal-window rectangle.
            this.WindowRestoreState = new WindowRestoreState()
            {
                WindowState = this.WindowState,
                Bounds = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds
            };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            WindowRestoreState Wr = this.WindowRestoreState;
            // Nothing is applied when no state has been saved yet.
            if (Wr.IsSet)
            {
                if (Screen.AllScreens.Any<Screen>(delegate(Screen s)
                {
                    // A rectangle lying off every current screen, such as one saved on a monitor
                    // that is now disconnected, fails this test.
                    return this.WindowRestoreState.Bounds.IntersectsWith(s.WorkingArea);
                }))
                {
                    WindowRestoreState wr = this.WindowRestoreState;
                    // Bounds are applied first, so a window saved maximized keeps them as its
                    // normal bounds after WindowState maximizes it.
                    this.Bounds = wr.Bounds;
                    WindowRestoreState wrpw = this.WindowRestoreState;
                    this.WindowState = wrpw.WindowState;
                }
                else
                {
                    // Unusable saved state is replaced by a default value, and the form keeps the
                    // placement it already has.
                    this.WindowRestoreState = new WindowRestoreState();
                }
            }
        }
    }
}
