/*
 * Shows the selected device migration's details in read-only fields. BindViewModel subscribes to
 * the detail model's StateChanged and fills the fields at once; each later state change refills
 * them. UnbindViewModel removes that handler and clears the control bindings. The resize members
 * tie the view's height to the field table's height.
 */
using System;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Controls;
using Garvanex.Migration.Migrations;
using DevExpress.Utils.Controls;

namespace Garvanex.Migration.Views.Devices
{
    public partial class DeviceDetailView : GarvanexXtraView, IXtraResizableControl
    {
        public DeviceDetailView()
        {
            InitializeComponent();
        }

        DeviceDetailViewModel DetailViewModel { get { return (DeviceDetailViewModel)ViewModel; } }

        protected override void BindViewModel()
        {
            // Subscribe first, then fill the fields, so the view shows the current item without
            // waiting for a state change.
            DetailViewModel.StateChanged += UserDetailViewModel_StateChanged;

            UpdateInfo();
        }

        void UserDetailViewModel_StateChanged(object sender, EventArgs e)
        {
            UpdateInfo();
        }

        protected override void UnbindViewModel()
        {
            DetailViewModel.StateChanged -= UserDetailViewModel_StateChanged;

            ControlBindings.Clear();
        }

        private void UpdateInfo()
        {
            // Every field is read through Get with a fallback, first for Target and then for the
            // field itself.
            _title.Text = DetailViewModel.Current.Get(x => x.Target, null).Get(x => x.Title, null);
            _ipAddress.Text = DetailViewModel.Current.Get(x => x.Target, null).Get(x => x.Host, null);
            // Port is numeric, so its fallback is 0 and the result is turned into text.
            _port.Text = DetailViewModel.Current.Get(x => x.Target, null).Get(x => x.Port, 0).ToString();
            _model.Text = DetailViewModel.Current.Get(x => x.TargetModelDisplayTitle, null);
            _user.Text = DetailViewModel.Current.Get(x => x.Target, null).Get(x => x.Username, null);
            _pass.Text = DetailViewModel.Current.Get(x => x.Target, null).Get(x => x.Password, null);
        }

        #region IXtraResizableControl
        /// <summary>
        /// Both limits use the field table's current height; the width is given as 0.
        /// </summary>
        public Size MinSize { get { return new Size(0, _table.Height); } }
        public Size MaxSize { get { return new Size(0, _table.Height); } }
        public bool IsCaptionVisible { get { return false; } }

        public event EventHandler Changed;
        protected virtual void OnChanged()
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null invocation.
            var handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
    }
}
