/*
 * Gives user controls a lazily created binding set, holds back layout of scrollable child controls
 * from handle creation until load, and offers a counted, nestable pair of redraw calls. Layout
 * suspended in OnHandleCreated is resumed in OnLoad in reverse order. A list still pending when
 * the handle is created again is resumed first, so each suspend gets exactly one resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.Native;

namespace Garvanex.Controls.Controls
{
    public class GarvanexXtraUserControl : XtraUserControl
    {
        private readonly Lazy<ControlBindings> _bindingManager;

        private ICollection<Control> _suspendableControls;
        private int _redrawSuspendCount;

        public GarvanexXtraUserControl()
        {
            // Deferred, so the manager is indexed with this control only on first access to
            // ControlBindings.
            _bindingManager = new Lazy<ControlBindings>(() => ControlBindingManager.Default[this]);
        }

        protected ControlBindings ControlBindings
        {
            get { return _bindingManager.Value; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            if (_suspendableControls != null)
            {
                _suspendableControls.Reverse().ForEach(x => x.ResumeLayout());
            }
            _suspendableControls = Utils.QueryControls(this, x => x.GetType().IsSubclassOf(typeof (ScrollableControl)));
            _suspendableControls.ForEach(x => x.SuspendLayout());
            base.OnHandleCreated(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Base load runs first, so load handlers still see layout held back; the list is then
            // cleared so a later handle creation finds nothing pending.
            base.OnLoad(e);
            if (_suspendableControls != null)
            {
                _suspendableControls.Reverse().ForEach(x => x.ResumeLayout());
            }
            _suspendableControls = null;
        }

        protected void SuspendRedraw()
        {
            // The message goes out only on the outermost call; ResumeRedraw sends the paired
            // message when the count drops back to zero.
            if (_redrawSuspendCount == 0) WinApi.SendMessage(Handle, 0xb, (IntPtr)0, (IntPtr)0);
            _redrawSuspendCount++;
        }

        protected void ResumeRedraw(bool refresh = true)
        {
            _redrawSuspendCount--;
            if (_redrawSuspendCount == 0) WinApi.SendMessage(Handle, 0xb, (IntPtr)1, (IntPtr)0);
            // Refresh runs on every call that asks for it, even on nested ones that leave the
            // count above zero.
            if (refresh)
            {
                Refresh();
            }
        }
    }
}
