/*
 * Table rows for users, user groups and LDAP user groups. The user-only columns read the wrapped
 * resource on each access.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.Users {
  using System;
  public class UsersTableItem : ResourceTableItem {
    public UsersTableItem(CentralServer.UserGroup userGroup)
      : base(userGroup) {
    }

    public UsersTableItem(CentralServer.User user)
      : base(user) {
    }

    public UsersTableItem(CentralServer.UserGroupLdap user)
      : base(user) {
    }

    /// <summary>
    /// This and the following properties return null unless the resource's Type is User, so group
    /// rows leave these cells empty.
    /// </summary>
    public string FullName {
      get { return this.Resource.Type == CentralServer.ResourceType.User ? ((CentralServer.User)this.Resource).FullName : null; }
    }

    public bool? IsEnabled {
      get { return this.Resource.Type == CentralServer.ResourceType.User ? (bool?)((CentralServer.User)this.Resource).Enabled : default(bool?); }
    }

    public string Email {
      get { return this.Resource.Type == CentralServer.ResourceType.User ? ((CentralServer.User)this.Resource).EMail : null; }
    }
    public bool? IsExternal {
      get { return this.Resource.Type == CentralServer.ResourceType.User ? (bool?)((CentralServer.User)this.Resource).IsExternal : default(bool?); }
    }
  }
}
