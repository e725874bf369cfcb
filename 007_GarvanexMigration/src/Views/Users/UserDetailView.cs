/*
 * Shows the target full name and title of the current user migration in two read-only boxes, and
 * reports a fixed height to a resizable layout host. Binding subscribes to the view model's
 * StateChanged and fills the boxes at once. Unbinding removes that handler and clears the control
 * bindings, so each bind should be paired with one unbind.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Extensions;
using DevExpress.Utils.Controls;

namespace Garvanex.Migration.Views.Users
{
    public partial class UserDetailView : GarvanexXtraView, IXtraResizableControl
    {
        public UserDetailView()
        {
            InitializeComponent();
        }

        private UserDetailViewModel DetailViewModel
        {
            get { return (UserDetailViewModel)ViewModel; }
        }

        /// <summary>
        /// The boxes are filled right after subscribing, so they show the current state before any
        /// StateChanged is raised.
        /// </summary>
        protected override void BindViewModel()
        {
            DetailViewModel.StateChanged += UserDetailViewModel_StateChanged;
            UpdateInfo();
        }

        private void UserDetailViewModel_StateChanged(object sender, EventArgs e)
        {
            UpdateInfo();
        }

        protected override void UnbindViewModel()
        {
            DetailViewModel.StateChanged -= UserDetailViewModel_StateChanged;
            ControlBindings.Clear();
        }

        /// <summary>
        /// Reads the Target of the current item through Get for each box: FullName goes to the full
        /// name box and Title goes to the login box.
        /// </summary>
        private void UpdateInfo()
        {
            _fullname.Text = DetailViewModel.Current.Get(x => x.Target).Get(x => x.FullName);
            _login.Text = DetailViewModel.Current.Get(x => x.Target).Get(x => x.Title);
        }

        /// <summary>
        /// MinSize and MaxSize both report the table's height, so the host gets one fixed height
        /// for this view.
        /// </summary>
        public Size MinSize
        {
            get { return new Size(0, _table.Height); }
        }

        public Size MaxSize
        {
            get { return new Size(0, _table.Height); }
        }

        public bool IsCaptionVisible
        {
            get { return false; }
        }

        public event EventHandler Changed;

        protected virtual void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
