/*
 * Wraps one Organization as a bindable row. The title is read from and written to the wrapped
 * object with change notification, and the row always reports the organization image.
 */
using CentralServer;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Organizations
{
    /// <summary>
    /// An organization row of the setup wizard.
    /// </summary>
    public class OrganizationTableItem : PropertyChangedNotifier, ICsObjectRow<Organization>, IResourceTableItem
    {
        private readonly Organization _organization;

        public OrganizationTableItem(Organization organization)
        {
            _organization = organization;
        }

        public Organization CsObject
        {
            get { return _organization; }
        }

        /// <summary>
        /// The non-generic interface returns the same instance, so generic and non-generic callers
        /// work on one object.
        /// </summary>
        ICSObject ICsObjectRow.CsObject
        {
            get { return _organization; }
        }

        public ImageType ImageType
        {
            get { return ImageType.Organization; }
        }

        public string Title
        {
            get { return _organization.Title; }
            // Writes straight into the wrapped organization, so every holder of that object sees
            // the new title.
            set { SetProperty(() => _organization.Title, x => _organization.Title = x, value, "Title"); }
        }
    }
}
