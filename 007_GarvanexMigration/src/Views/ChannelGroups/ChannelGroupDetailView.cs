/*
 * Shows the title of the selected channel group's target in a read-only editor and refreshes it on
 * every StateChanged of the detail view model. BindViewModel subscribes and fills the editor at
 * once, and UnbindViewModel removes the same handler and clears control bindings, so the two calls
 * must stay paired. The view reports its height to the layout through IXtraResizableControl, using
 * the table panel's height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Migration.Migrations;
using DevExpress.Utils.Controls;

namespace Garvanex.Migration.Views.ChannelGroups
{
    public partial class ChannelGroupDetailView : Garvanex.Controls.Controls.GarvanexXtraView, IXtraResizableControl
    {
        public ChannelGroupDetailView()
        {
            this.InitializeComponent();
        }

        private ChannelGroupDetailViewModel DetailViewModel
        {
            get { return (ChannelGroupDetailViewModel)this.ViewModel; }
        }

        protected override void BindViewModel()
        {
            // Subscribing before the first UpdateInfo means the editor shows the state at bind
            // time and after each later change.
            this.DetailViewModel.StateChanged += this.UserDetailViewModel_StateChanged;
            this.UpdateInfo();
        }

        private void UserDetailViewModel_StateChanged(object sender, EventArgs e)
        {
            this.UpdateInfo();
        }

        protected override void UnbindViewModel()
        {
            this.DetailViewModel.StateChanged -= this.UserDetailViewModel_StateChanged;
            this.ControlBindings.Clear();
        }

        private void UpdateInfo()
        {
            // Reads Current, then its Target, then that Title, through the chained Get extension.
            this._title.Text = this.DetailViewModel.Current.Get(x => x.Target).Get(x => x.Title);
        }

        #region IXtraResizableControl Members
        public Size MinSize
        {
            // Min and max heights are the same value, so the layout holds this control at exactly
            // the table's height.
            get { return new Size(0, this._table.Height); }
        }

        public Size MaxSize
        {
            get { return new Size(0, this._table.Height); }
        }

        public bool IsCaptionVisible
        {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Occrus when the MinSize or MaxSize properties gets changed.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        protected virtual void OnChanged()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches in between.
            var handler = this.Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
