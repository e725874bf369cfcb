/*
 * Builds the page set for a migration from a MigrationContext: one navigation group and six item
 * and page pairs for devices, device groups, channels, channel groups, users and user groups. An
 * item is visible only when the context's migration data holds at least one migration of its kind.
 * ApplyChanges refreshes and updates the context, shows the messages it collected in a warning
 * confirmation, and runs the migration only when the user agrees.
 */
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Migration.Views.ChannelGroups;
using Garvanex.Migration.Views.Channels;
using Garvanex.Migration.Views.DeviceGroups;
using Garvanex.Migration.Views.Devices;
using Garvanex.Migration.Views.UserGroups;
using Garvanex.Migration.Views.Users;
using Garvanex.Views;
using Garvanex.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Data;


namespace Garvanex.Migration.Views
{
    /// <summary>
    /// MigrationView.CreateView reads this attribute to build the view for this model.
    /// </summary>
    [View(typeof(MigrationView))]
    public class MigrationViewModel : MultiPageViewModel
    {
        public MigrationViewModel(MigrationContext context)
        {
            Context = context;

            Groups.Add(new NavBarGroupViewModel { Image = UiGlobals.ImageStore16[ImageType.Directory], Text = Properties.Resources.MigrationViewModell_Resources_Text, Value = 0 });

            // Each item's Value equals its index, and Items[i] is attached to Pages[i]. For
            // example, channels use Value 2, Items[2] and ChannelPageViewModel at Pages[2]. Pages
            // are added even for hidden items, so the indexes never shift.
            Items.Add(new NavBarItemViewModel { Text = Data.Properties.Resources.Plurals_Devices, Image = UiGlobals.ImageStore16[ImageType.Device], Group = Groups[0], IsVisible = Context.MigrationData.GetMigrations<DeviceMigration>().Any(), Value = 0 });
            Pages.Add(new Views.Devices.DevicePageViewModel(context) { NavBarItem = Items[0] });

            Items.Add(new NavBarItemViewModel { Text = Data.Properties.Resources.Plurals_Device_groups, Image = UiGlobals.ImageStore16[ImageType.DeviceGroup], Group = Groups[0], IsVisible = Context.MigrationData.GetMigrations<DeviceGroupMigration>().Any(), Value = 1 });
            Pages.Add(new Views.DeviceGroups.DeviceGroupPageViewModel(context) { NavBarItem = Items[1] });

            Items.Add(new NavBarItemViewModel { Text = Data.Properties.Resources.Plurals_Channels, Image = UiGlobals.ImageStore16[ImageType.Channel], Group = Groups[0], IsVisible = Context.MigrationData.GetMigrations<ChannelMigration>().Any(), Value = 2 });
            Pages.Add(new Views.Channels.ChannelPageViewModel(context) { NavBarItem = Items[2] });

            Items.Add(new NavBarItemViewModel { Text = Data.Properties.Resources.Plurals_Channel_groups, Image = UiGlobals.ImageStore16[ImageType.ChannelGroup], Group = Groups[0], IsVisible = Context.MigrationData.GetMigrations<ChannelGroupMigration>().Any(), Value = 3 });
            Pages.Add(new Views.ChannelGroups.ChannelGroupPageViewModel(context) { NavBarItem = Items[3] });

            Items.Add(new NavBarItemViewModel { Text = Data.Properties.Resources.Plurals_Users, Image = UiGlobals.ImageStore16[ImageType.User], Group = Groups[0], IsVisible = Context.MigrationData.GetMigrations<UserMigration>().Any(), Value = 4 });
            Pages.Add(new Views.Users.UserPageViewModel(context) { NavBarItem = Items[4] });

            Items.Add(new NavBarItemViewModel { Text = Data.Properties.Resources.Plurals_User_groups, Image = UiGlobals.ImageStore16[ImageType.UserGroup], Group = Groups[0], IsVisible = Context.MigrationData.GetMigrations<UserGroupMigration>().Any(), Value = 5 });
            Pages.Add(new Views.UserGroups.UserGroupPageViewModel(context) { NavBarItem = Items[5] });

            // The delegate always returns true, so the model counts as changed whether or not
            // anything was edited.
            RegisterGetIsChangedDelegate(()=> { return true; });
        }

        #region Methodes
        /// <summary>
        /// Set only in the constructor, and shared with every page view model.
        /// </summary>
        public MigrationContext Context { get; private set; }

        /// <summary>
        /// Returns true only when the user answers Yes and MigrateSimple succeeds. Declining
        /// returns false without migrating. Refresh runs before Update, and the messages are read
        /// after both, joined one per line into the format resource.
        /// </summary>
        public bool ApplyChanges()
        {
            Context.Refresh();
            Context.Update();

            string message = String.Format(Properties.Resources.MigrationViewModel_ApplyChanges_Message_Format, string.Join(Environment.NewLine, Context.GetMessages()));

            if (DialogUtils.ShowConfirmation(Properties.Resources.MigrationViewModel_ApplyChanges_Proceed_Question, message, Properties.Resources.MigrationViewModel_ApplyChanges_Proceed_Caption, MessageBoxIcon.Warning) == DialogResult.Yes)
                return Context.MigrateSimple();

            return false;
        }
        #endregion
    }
}
