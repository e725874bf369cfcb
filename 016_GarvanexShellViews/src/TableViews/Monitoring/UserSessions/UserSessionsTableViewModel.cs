/*
 * Builds the rows of the user sessions monitoring table. It joins the session statuses returned by
 * the data manager with the user and resource entities read from the current session. Admin
 * connections are left out, and each remaining status becomes at most one row.
 */
using System.Collections.Generic;
using System.Linq;

using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring.UserSessions
{
    public class UserSessionsTableViewModel : MonitoringResourceTableViewModel<UserSessionsResourceTableItem>
    {
        public UserSessionsTableViewModel()
            : base()
        {
            this.UpdateFilters();
        }

        public override IList<UserSessionsResourceTableItem> GetResourceData()
        {
            var entityMap = Globals.CurrentSession.DataReader.GetData(
                new List<CSObjectTypes>() {CSObjectTypes.User, CSObjectTypes.Resource});
            // A null map ends the load with null rather than an empty list, so no rows are built
            // at all.
            if (entityMap == null)
            {
                return null;
            }

            var sortedDictionary = entityMap.GetEntityMap<User>();
            var resourceEntityMap = entityMap.GetEntityMap<Resource>();

            var userSessionsResourceTableItems = new List<UserSessionsResourceTableItem>();
            var response = Globals.CurrentSession.DataManager.Do(x => x.GetUserSessionStatus());
            if (response != null)
            {
                foreach (var userSessionStatus in response.Where(x => x.ConnectionType != UserConnectionTypes.Admin))
                {
                    User user;
                    // TryGetValue leaves user null when the id is unknown. Outside organization
                    // mode a placeholder user with the default title is made so the session still
                    // shows. In organization mode the null user drops the session.
                    if (!sortedDictionary.TryGetValue(userSessionStatus.UserId, out user)
                        && !Globals.CurrentSession.IsOrganizationMode)
                    {
                        user = new User
                        {
                            Id = userSessionStatus.UserId,
                            Title = Resources.User_Title_Default
                        };
                    }

                    if (user != null)
                    {
                        var userSessionsResourceTableItem = new UserSessionsResourceTableItem(
                            user, userSessionStatus, resourceEntityMap);
                        userSessionsResourceTableItems.Add(userSessionsResourceTableItem);
                    }
                }
            }

            // Rows are grouped by item type and ordered by title inside each group.
            return userSessionsResourceTableItems.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();
        }
    }
}
