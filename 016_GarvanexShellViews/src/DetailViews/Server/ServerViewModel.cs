/*
 * Page-level view model for a server object, registering seven pages. Three of them (Failover,
 * SecurityPolicy and AuditPolicy) are shown only when delegates allow it, and those delegates read
 * the role flags on the Details page's ServerDetailViewModel. New servers get an id from the
 * session's object factory, a fresh GUID key and the Local role. Closing asks for confirmation
 * when the Storage page has unsaved changes.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Exceptions;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    public class ServerViewModel : ResourceViewModel<CentralServer.Server>
    {
        public ServerViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.ServerConnection));
            // IsVisibleDelegate is called later, when the page is shown, so it uses whatever role
            // flags the Details page holds at that time.
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Failover) { IsVisibleDelegate = () => HasFailover() });
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Watchdog));
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Storage));
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.SecurityPolicy) { IsVisibleDelegate = () => IsSecurityPolicyApplicable() });
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.AuditPolicy) { IsVisibleDelegate = () => IsAuditPolicyApplicable() }); 
            Closing += ServerViewModel_Closing;
        }

        public ServerDetailViewModel ServerDetailViewModel
        {
            // The cast assumes that the Details page's view model is a ServerDetailViewModel.
            get { return (ServerDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel; }
        }


        protected override void FillObjectRequestEx(CentralServer.ObjectRequestEx request)
        {
            base.FillObjectRequestEx(request);

            // The policies (security and audit) are requested on top of whatever the base request
            // asks for.
            request.ObjectTypes.Add(CentralServer.CSObjectTypes.Policies);
        }
        protected override CentralServer.Server GetNewItem()
        {
            return new CentralServer.Server
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                Key = Guid.NewGuid().ToString(),
                Roles = CentralServer.ServerRoles.Local
            };
        }

        private bool HasFailover()
        {
            var serverDetailViewModel = (ServerDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel;
            // The Failover page is hidden for central servers and for mirror servers.
            return !serverDetailViewModel.IsCentralServer && !serverDetailViewModel.IsMirroring;
        }

        private bool IsAuditPolicyApplicable()
        {
            var serverDetailViewModel = (ServerDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel;
            var auditPolicyViewModel = (AuditPolicyViewModel)PageViewModelInfos[PageViewType.AuditPolicy].ViewModel;
            // Both policy pages require the central-server role and at least one policy in that
            // page's view model.
            return serverDetailViewModel.IsCentralServer && auditPolicyViewModel.HasPolicies; 
        }
         
        private bool IsSecurityPolicyApplicable()
        {
            var serverDetailViewModel = (ServerDetailViewModel)PageViewModelInfos[PageViewType.Details].ViewModel;
            var securityPolicyViewModel = (SecurityPolicyViewModel)PageViewModelInfos[PageViewType.SecurityPolicy].ViewModel;
            return serverDetailViewModel.IsCentralServer && securityPolicyViewModel.HasPolicies;  
        }

        private void ServerViewModel_Closing(
            object sender, ClosingEventArgs e)
        {
            // The checks below run in order: a closed session and an accepted close both end
            // without a prompt, and the prompt appears only when the Storage page reports changes.
            if (Globals.IsSessionClosed)
                return;

            if (e.IsAccepted)
                return;

            var storageViewModel = (StorageViewModel)PageViewModelInfos[PageViewType.Storage].ViewModel;
            if (!storageViewModel.IsChanged)
                return;

            DialogResult result = DialogUtils.ShowConfirmation(
                "You have unsaved changes in the storage configuration. Are you sure you want to cancel? All changes will be lost.",
                null, Properties.Resources.Dialog_Caption_Confirmation, MessageBoxIcon.Warning);

            // Any answer other than Yes, including closing the dialog, keeps the view open.
            if (result != DialogResult.Yes)
                e.Cancel = true;
        }
    }
}
