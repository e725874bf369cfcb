/*
 * Drives a user page. It registers the Details and AdministrationProfile pages and gives typed
 * access to the Details and Membership page view models. New users get the next id from the
 * session object factory and the current organization. When the user being edited is the one
 * logged on and a password was set, the new password goes into the session connection, both when
 * the page closes accepted and after a database update.
 */
using System.Security.Cryptography.X509Certificates;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.User
{
    /// <summary>
    /// Represents a specific <see cref="Garvanex.Views.PageView"/> which displays a user.
    /// </summary>
    public class UserViewModel : ResourceViewModel<global::CentralServer.User>, IMembershipViewModelProvider
    {
        public UserViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
            // The lambda reads CsObject each time it runs, so the profile page is hidden whenever
            // the loaded user is a system object.
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.AdministrationProfile) { IsVisibleDelegate = () => !CsObject.IsSystemObject });
        }

        public UserDetailViewModel UserDetailViewModel
        {
            // Returns null when no Details page is registered; the cast assumes its view model is
            // a UserDetailViewModel.
            get { return PageViewModelInfos.ContainsKey(PageViewType.Details) ? (UserDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel : null; }
        }

        MembershipViewModel IMembershipViewModelProvider.MembershipViewModel
        {
            // This constructor registers no Membership page, so this returns null until one is
            // registered.
            get { return PageViewModelInfos.ContainsKey(PageViewType.Membership) ? (MembershipViewModel)PageViewModelInfos[PageViewType.Membership].ViewModel : null; }
        }

        protected override global::CentralServer.User GetNewItem()
        {
            return new global::CentralServer.User { Id = Globals.CurrentSession.ObjectFactory.GetNextId(), OrganizationId = Globals.CurrentSession.CurrentOrganizationId};
        }

        protected override void OnClosing(ClosingEventArgs e)
        {
            // Changing password funkcionality
            if (e.IsAccepted && Globals.CurrentSession.UserId == CsObject.Id)
            {
                // Indexes Details directly instead of going through UserDetailViewModel, relying
                // on the registration made in the constructor.
                var viewModel = (UserDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel;

                if (viewModel.IsSetPassword)
                {
                    Globals.CurrentSession.Connection.Password = viewModel.Password;
                }
            }
            base.OnClosing(e);
        }

        protected override void OnDatabaseUpdated(UpdateRequest request, UpdateResult result)
        {
            // If the changed user is logged on, reset the user password to the session
            if (CsObject.Id == Globals.CurrentSession.UserId && 
                UserDetailViewModel.IsSetPassword)
            {
                // Keeps the host and user name from the current connection and replaces only the
                // password.
                string host, username, password;
                Globals.CurrentSession.Connection.GetConnectionInfo(out host, out username, out password);
                Globals.CurrentSession.Connection.SetConnectionInfo(host, username, UserDetailViewModel.Password);
            }

        }
    }
}
