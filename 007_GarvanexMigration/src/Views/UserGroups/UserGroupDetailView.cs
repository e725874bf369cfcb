/*
 * Shows the read-only title of the target of the current user group migration and refreshes it
 * whenever the detail view model raises StateChanged. BindViewModel and UnbindViewModel form a
 * pair: the handler is attached on bind and removed on unbind, which also clears the control
 * bindings. As an IXtraResizableControl it reports a height equal to its inner table.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views.UserGroups
{
    public partial class UserGroupDetailView : GarvanexXtraView, IXtraResizableControl
    {
        public UserGroupDetailView()
        {
            InitializeComponent();
        }

        private UserGroupDetailViewModel DetailViewModel { get { return (UserGroupDetailViewModel) ViewModel; } }

        protected override void BindViewModel()
        {
            DetailViewModel.StateChanged += UserDetailViewModel_StateChanged;
            // Fills the title at once, since StateChanged only covers later changes.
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

        private void UpdateInfo()
        {
            // Reads Current.Target.Title through the Get extension chain.
            _title.Text = DetailViewModel.Current.Get(x => x.Target).Get(x => x.Title);
        }

        /// <summary>
        /// Min and max heights are both the table height, so the view asks for exactly that height.
        /// </summary>
        public Size MinSize { get { return new Size(0, _table.Height); } }
        public Size MaxSize { get { return new Size(0, _table.Height); } }
        public bool IsCaptionVisible { get { return false; } }

        public event EventHandler Changed;
        protected virtual void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }
}
