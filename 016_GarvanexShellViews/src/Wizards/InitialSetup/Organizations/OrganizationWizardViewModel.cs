using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Data.Local;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Organizations
{
    /// <summary>
    /// The organization step of the setup wizard: one page working on the wizard's data set,
    /// which the wizard sends to the server when its step ends.
    /// </summary>
    public class OrganizationWizardViewModel : MultiPageViewModel
    {
        public OrganizationWizardViewModel(CsObjectDataSet dataSet)
        {
            DataSet = dataSet;
            Groups.Add(new NavBarGroupViewModel { Text = Resources.EnterpriseWizardViewModel_Organization_Caption });
            var item = new NavBarItemViewModel
            {
                Text = Resources.EnterpriseWizardViewModel_Organization_Caption,
                Image = UiGlobals.ImageStore16[ImageType.Organization],
                Group = Groups[0],
                Value = 0,
            };
            Items.Add(item);
            var page = new OrganizationDetailPageViewModel(this) { NavBarItem = item };
            page.PropertyChanged += (sender, e) => UpdateState();
            Pages.Add(page);
        }

        public CsObjectDataSet DataSet { get; private set; }
    }
}
