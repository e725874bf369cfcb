/*
 * Backs the organization detail view: it registers one details page and creates new organizations
 * stamped with an id from the session's object factory and the session's current organization id.
 */
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Organization
{
    public class OrganizationViewModel : ResourceViewModel<CentralServer.Organization>
    {
        #region Constructor 

        /// <summary>
        /// Default Constructor
        /// </summary>
        public OrganizationViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }

        #endregion

        #region Overrides of ResourceViewModel<Organization>

        /// <summary>
        /// Gets a new organization.
        /// </summary>
        protected override CentralServer.Organization GetNewItem()
        {
            // Both values are read from the current session on each call, so a new item takes
            // whichever organization is current at that moment.
            return new CentralServer.Organization
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                OrganizationId = Globals.CurrentSession.CurrentOrganizationId
            };
        }

        #endregion
    }
}
