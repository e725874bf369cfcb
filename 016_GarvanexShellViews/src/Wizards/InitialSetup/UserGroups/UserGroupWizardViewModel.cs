using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Data.Local;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    /// <summary>
    /// The user group step of the setup wizard: groups are created on the first page, then given
    /// resources and administration permissions. All pages work on the wizard's data set; the
    /// wizard sends it to the server when its step ends.
    /// </summary>
    public class UserGroupWizardViewModel : MultiPageViewModel
    {
        public UserGroupWizardViewModel(CsObjectDataSet dataSet)
        {
            DataSet = dataSet;
            UserGroups = new BindingList<UserGroupTableItem>(
                dataSet.UserGroups.OfType<UserGroupTableItem>().ToList());
            // Rows saved on the first page join the data set; the shared list follows it.
            dataSet.UserGroups.CollectionChanged += (sender, e) =>
            {
                foreach (var row in (e.NewItems ?? new object[0]).OfType<UserGroupTableItem>().Where(x => !UserGroups.Contains(x)).ToList())
                    UserGroups.Add(row);
            };

            Groups.Add(new NavBarGroupViewModel { Text = Resources.EnterpriseWizardViewModel_User_Caption });
            AddPage(new UserGroupDetailPageViewModel(this), ImageType.UserGroup, Resources.UserGroupTableView_TitleColumn_Caption);
            AddPage(new UserGroupResourcesPageViewModel(this), ImageType.Resources, "Resources");
            AddPage(new UserGroupAdminPermissionsPageViewModel(this), ImageType.AdministrationProfile, "Administration permissions");
        }

        public CsObjectDataSet DataSet { get; private set; }

        /// <summary>The groups made in this wizard; the pages share this list.</summary>
        public BindingList<UserGroupTableItem> UserGroups { get; private set; }

        /// <summary>
        /// Rows deleted from the list after they were saved leave the data set as well.
        /// </summary>
        public override void Save()
        {
            base.Save();
            foreach (var row in DataSet.UserGroups.OfType<UserGroupTableItem>().Where(x => !UserGroups.Contains(x)).ToList())
            {
                DataSet.UserGroups.Remove(row);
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
