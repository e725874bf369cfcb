/*
 * A channel page host and its view model. ChannelView registers one Details page, whose activator
 * builds a wrapped ChannelDetailView with a new ChannelDetailViewModel, and then assigns a
 * ChannelViewModel. The view model registers the channel's pages and hides every page except
 * Details for a channel with a nonzero ReplicationChannelId. It asks for device, server storage,
 * server and recording configuration objects along with the channel. In Load it resolves the
 * parent Device, which GetRelatedItemsActions then uses to offer an edit action or a
 * no-related-object action.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Data;
using Garvanex.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using GarvanexObjectModel = CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    public partial class ChannelView : CsObjectView
    {
        public ChannelView()
        {
            InitializeComponent();

            this.ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Resources.ChannelView_ChannelView_Text,
                Image = ImageHelper.GetImage16(ImageType.Channel),
                Activator = () => new ViewWrapper { View = new ChannelDetailView { ViewModel = new ChannelDetailViewModel() }, Caption = Resources.ChannelView_ChannelView_Caption }
            });

            // Assigned after the ViewInfos entry is added. The Details activator runs later and
            // creates its own separate detail view model each time.
            this.ViewModel = new ChannelViewModel();
        }
    }

    public class ChannelViewModel : ResourceViewModel<CentralServer.DeviceChannel>
    {
        public ChannelViewModel()
        {
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
            // Each delegate reads CsObject when it is evaluated. A ReplicationChannelId of 0 shows
            // the page, and any other value hides it.
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.MotionDetector) { IsVisibleDelegate = () => CsObject.ReplicationChannelId == 0 });
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.ChannelAudio) { IsVisibleDelegate = () => CsObject.ReplicationChannelId == 0 });

            // This page needs two things: a non-replicated channel and the ExternalData feature in
            // Globals.Features.
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.DataSourceConfiguration) { IsVisibleDelegate = () => CsObject.ReplicationChannelId == 0 && Globals.Features.Contains(Feature.ExternalData) });
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.ChannelConfiguration) { IsVisibleDelegate = () => CsObject.ReplicationChannelId == 0 });
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.DewarpConfiguration) { IsVisibleDelegate = () => CsObject.ReplicationChannelId == 0 });

            // The same command instance is exposed as ApplyCommand and registered with the base,
            // so both refer to one command.
            var action = new HardCommand(this.ExecuteApplyCommand, this.CanExecuteApplyCommand);
            this.ApplyCommand = action;
            base.RegisterCommand(action);

            base.RegisterProperty<ChannelViewModel, CentralServer.Device>(x => x.Device, false);
        }

        public CentralServer.Device Device{ get; private set; }
     
        public override System.Collections.Generic.IList<UserAction> GetRelatedItemsActions()
        {
            // Returns null instead of a list when pending changes cannot be applied, so callers
            // must handle null.
            if (!EnsureChangesApplied())
                return null;

            // A Device with Id greater than 0 gives an edit action. An Id of 0 or less gives the
            // no-related-object action.
            if (this.Device.Id > 0)
                return new List<UserAction> { CreateEditRelatedObjectAction(this.Device) };
            else
                return new List<UserAction> { CreateNoRelatedObjectAction() };
        }
      
        public virtual void OnRecordingConfigurationChanging(ResourceChangingEventArgs e)
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate, even if a subscriber is removed between them.
            var handler = RecordingConfigurationChanging;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<ResourceChangingEventArgs> RecordingConfigurationChanging;

        protected override void FillObjectRequestEx(GarvanexObjectModel.ObjectRequestEx request)
        {
            base.FillObjectRequestEx(request);
            // These four types are added after the base types, so the response also carries the
            // objects that the channel pages use.
            request.ObjectTypes.Add(GarvanexObjectModel.CSObjectTypes.Device);
            request.ObjectTypes.Add(GarvanexObjectModel.CSObjectTypes.ServerStorage);
            request.ObjectTypes.Add(GarvanexObjectModel.CSObjectTypes.Server);
            request.ObjectTypes.Add(GarvanexObjectModel.CSObjectTypes.RecordingConfig);
        }

        protected override void Load(GarvanexObjectModel.DeviceChannel resource, GarvanexObjectModel.ObjectResult response)
        {
            // The cached parent device is used only when ParentId is nonzero and the session is
            // not in organization mode. Otherwise a new empty Device is used, so Device is never
            // null after Load.
            this.Device = (resource.ParentId) != 0 && !(Globals.CurrentSession.IsOrganizationMode) ? Globals.CurrentSession.DataReader.GetCachedItem<GarvanexObjectModel.Device>(resource.ParentId) : new GarvanexObjectModel.Device();
            // Related items are hidden while the channel is new, that is, not yet saved.
            this.ShowRelatedItems = !resource.IsNew();
            base.UpdateState();
        }

        protected override GarvanexObjectModel.ObjectResult ReadFromDataBase(GarvanexObjectModel.DeviceChannel resource)
        {
            if (!Globals.CurrentSession.IsOrganizationMode)
            {
                // Outside organization mode the ServerStorage cache is refreshed before the
                // channel is read.
                Globals.CurrentSession.DataReader.Refresh<GarvanexObjectModel.ServerStorage>();
            }

            return base.ReadFromDataBase(resource);
        }
    }
}
