/*
 * Table row for one Organization, with all behaviour inherited from ResourceTableItem.
 */
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.Organizations
{
    public class OrganizationsTableItem : ResourceTableItem
    {
        public OrganizationsTableItem(Organization organization)
            : base(organization)
        {

        }
    }
}
