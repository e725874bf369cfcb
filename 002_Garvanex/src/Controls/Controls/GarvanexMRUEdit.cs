/*
 * Extends the DevExpress MRU edit box so that an action click on a list item can be watched and
 * cancelled. OnActionItemClick raises RemovingMRUItem first. It stops if a handler set Cancel;
 * otherwise it lets the base class act and then raises RemovedMRUItem with the same item. The
 * constructor also clears the fixed-height style and attaches Garvanex base-control properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Controls
{
    [ToolboxBitmap(typeof (TimeEdit))]
    [ToolboxItem(true)]
    public class GarvanexMRUEdit : MRUEdit, IGarvanexBaseControl
    {
        public GarvanexMRUEdit()
        {
            // Clearing FixedHeight lets the editor be sized vertically instead of keeping one
            // fixed height.
            SetStyle(ControlStyles.FixedHeight, false);

            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
            };
        }

        [UsedImplicitly]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }




        public event EventHandler<RemovedMRUItemEventArgs> RemovedMRUItem;
        public event EventHandler<RemovingMRUItemEventArgs> RemovingMRUItem;

        protected override void OnActionItemClick(ListItemActionInfo action)
        {
            var eventArgs = new RemovingMRUItemEventArgs(action.Item);
            OnRemovingMruItem(eventArgs);
            // A cancelled removal skips both the base action and the removed event.
            if (eventArgs.Cancel) return;

            base.OnActionItemClick(action);

            OnRemovedMruItem(new RemovedMRUItemEventArgs(action.Item));
        }

        protected virtual void OnRemovedMruItem(RemovedMRUItemEventArgs e)
        {
            var handler = RemovedMRUItem;
            if (handler != null) handler.Invoke(this, e);
        }

        protected virtual void OnRemovingMruItem(RemovingMRUItemEventArgs e)
        {
            var handler = RemovingMRUItem;
            if (handler != null) handler.Invoke(this, e);
        }
    }
}
