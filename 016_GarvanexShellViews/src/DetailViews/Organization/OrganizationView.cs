using Garvanex.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Organization
{
    /// <summary>
    /// The dialog of an organization: its Details page edits the title.
    /// </summary>
    public class OrganizationView : CsObjectView
    {
        public OrganizationView()
        {
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Resources.DataSourceView_Details,
                Image = ImageHelper.GetImage16(ImageType.File),
                Activator = () => new ViewWrapper { View = new OrganizationDetailView { ViewModel = new OrganizationDetailViewModel() }, Caption = Resources.DataSourceView_Details }
            });

            ViewModel = new OrganizationViewModel();
        }
    }

    /// <summary>
    /// The organization's Details page: its title.
    /// </summary>
    public class OrganizationDetailView : TitleDetailPageView
    {
        public OrganizationDetailView() : base("OrganizationDetailView")
        {
        }
    }
}
