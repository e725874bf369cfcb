using System.ComponentModel;
using System.Linq;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Data.Local;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    /// <summary>
    /// The user step of the setup wizard: users are created on the first page, then related to
    /// groups and given resources and administration permissions. All pages work on the wizard's
    /// data set; the wizard sends it to the server when its step ends.
    /// </summary>
    public class UserWizardViewModel : MultiPageViewModel
    {
        public UserWizardViewModel(CsObjectDataSet dataSet)
        {
            DataSet = dataSet;
            Users = new BindingList<UserTableItem>(dataSet.Users.OfType<UserTableItem>().ToList());
            // Rows saved on the first page join the data set; the shared list follows it.
            dataSet.Users.CollectionChanged += (sender, e) =>
            {
                foreach (var row in (e.NewItems ?? new object[0]).OfType<UserTableItem>().Where(x => !Users.Contains(x)).ToList())
                    Users.Add(row);
            };

            Groups.Add(new NavBarGroupViewModel { Text = Resources.EnterpriseWizardViewModel_User_Caption });
            AddPage(new UserDetailPageViewModel(this), ImageType.User, Resources.EnterpriseWizardViewModel_User_Caption);
            AddPage(new UserRelationsPageViewModel(this), ImageType.Membership, "User groups");
            AddPage(new UserResourcesPageViewModel(this), ImageType.Resources, "Resources");
            AddPage(new UserAdminPermissionsPageViewModel(this), ImageType.AdministrationProfile, "Administration permissions");
        }

        public CsObjectDataSet DataSet { get; private set; }

        /// <summary>The users made in this wizard; the pages share this list.</summary>
        public BindingList<UserTableItem> Users { get; private set; }

        /// <summary>
        /// Rows deleted from the list after they were saved leave the data set as well.
        /// </summary>
        public override void Save()
        {
            base.Save();
            foreach (var row in DataSet.Users.OfType<UserTableItem>().Where(x => !Users.Contains(x)).ToList())
            {
                DataSet.Users.Remove(row);
            }
        }

        private void AddPage(PageViewModel page, ImageType image, string text)
        {
            var item = new NavBarItemViewModel { Text = text, Image = UiGlobals.ImageStore16[image], Group = Groups[0], Value = Items.Count };
            Items.Add(item);
            page.NavBarItem = item;
            page.PropertyChanged += (sender, e) => UpdateState();
            Pages.Add(page);
        }
    }
}
