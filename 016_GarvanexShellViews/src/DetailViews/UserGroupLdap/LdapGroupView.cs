using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.UserGroupLdap
{
    /// <summary>
    /// The dialog of a directory (LDAP) user group.
    /// </summary>
    public class LdapGroupView : DefaultObjectView<CentralServer.UserGroupLdap>
    {
    }
}
