/*
 * Provides a multi-page editor for one shared channel, built with a single detail page and
 * navigation item. LoadObject clones the given channel, and every page loads from and saves into
 * that clone. Apply saves the pages into the clone and sends it as an update request. On success
 * it copies the resulting id into Result, translating a new object's temporary id through the
 * returned map.
 */
using System;
using CentralServer;
using Garvanex;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using Garvanex.Views;
using Garvanex.Controls.NavBar;

namespace Garvanex.Shell.Views.DetailViews.SharedChannel
{
    public class SharedChannelViewModel : MultiPageViewModel, ITitleProvider, ICsObjectEditor, ISaveLoadUpdateRequest
    {
        /// <summary>
        /// The working copy that every page reads and writes; _object keeps the instance passed to
        /// LoadObject.
        /// </summary>
        private CentralServer.SharedChannel _clone;
        private CentralServer.SharedChannel _object;

      
        public SharedChannelViewModel()
        {
            Groups.Add(new NavBarGroupViewModel { Image = Garvanex.Shell.Helpers.ImageHelper.GetImage16(Garvanex.ImageType.details_16x16), Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.SharedChannel).Name });
            Items.Add(new NavBarItemViewModel { Image =  Garvanex.Shell.Helpers.ImageHelper.GetImage16(Garvanex.ImageType.user_16x16), Text = Garvanex.Shell.Properties.Resources.SharedChannelView_Details, Group = Groups[0], Value = 0 });
            Pages.Add(SharedChannelDetailViewModel = new SharedChannelDetailViewModel(this) { NavBarItem = Items[0] });
            RegisterSubModel(() => SharedChannelDetailViewModel);
            Result = new CsObjectViewDialogResult();
        }

        public SharedChannelDetailViewModel SharedChannelDetailViewModel { get; private set; }

        /// <summary>
        /// Order matters: clone first, then hand the clone to the pages, then let them fill their
        /// fields from it.
        /// </summary>
        public void LoadObject(object @object)
        {
            _object = (CentralServer.SharedChannel)@object;
            _clone = _object.CloneEx();
            Load(_clone, null);
            Load();
        }

        /// <summary>
        /// A new channel gets its id from the session's object factory and a GenericRTMP config
        /// with audio enabled.
        /// </summary>
        public void CreateObject()
        {
            var genericRtmpConfig = new CentralServer.SharedChannel { Id = Globals.CurrentSession.ObjectFactory.GetNextId() };
            genericRtmpConfig.SetGenericRtmpConfig(new GenericRtmpConfig { EnableAudio = true });
            LoadObject(genericRtmpConfig);
        }

        public ResourceContext Context { get; set; }

        public CsObjectViewDialogResult Result { get; private set; }

        /// <summary>
        /// Every page must implement ISaveLoadUpdateRequest, or the cast throws. Pages always
        /// receive _clone, whatever resource is passed.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            foreach (var page in Pages)
            {
                ((ISaveLoadUpdateRequest)page).Load(_clone, response);
            }
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            foreach (var page in Pages)
            {
                ((ISaveLoadUpdateRequest)page).Save(_clone, request);
            }
        }

    

        public string Title
        {
            get
            {
                return SharedChannelDetailViewModel.Title;
            }
        }
        
        
        /// <summary>
        /// A null result or nonzero ErrorCode returns false without a message, while an exception
        /// is shown to the user and also returns false. For a new clone, the returned map
        /// translates its id. If the map holds -3 → 120, the clone and Result.Id become 120.
        /// </summary>
        public override bool Apply()
        {
            try
            {
                var updateRequest = this.CreateUpdateRequest();
                var updateResult = Utils.UpdateObjects(updateRequest);
                if (updateResult == null || updateResult.ErrorCode != 0)
                {
                    return false;
                }
                if (_clone.IsNew())
                {
                    var id = updateResult.Map[_clone.Id];
                    _clone.Id = id;
                }
                this.Result.Id = _clone.Id;
                Result.IsApplied = true;
                return true;
            }
            catch (Exception ex)
            {
                DialogUtils.ShowError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The pages are saved into the clone before it is converted, so the request carries the
        /// edited values rather than the loaded ones.
        /// </summary>
        protected virtual UpdateRequest CreateUpdateRequest()
        {
            var updateRequest = new UpdateRequest();
            this.Save(_clone, updateRequest);
            updateRequest.UpdateRequestObjects.Add(_clone.ToUpdateRequestObject());
            return updateRequest;
        }
    }
}
