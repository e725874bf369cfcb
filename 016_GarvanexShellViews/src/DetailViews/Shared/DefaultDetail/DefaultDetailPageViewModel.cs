/*
 * Generic page view model that edits only the title of a resource T. Load copies the title from
 * the resource and resets change tracking, so the loaded value counts as unchanged. The
 * constructor's rule marks a null, empty or whitespace title invalid, and Save copies the title
 * back.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail
{
    using System;
    public class DefaultDetailPageViewModel<T> : GarvanexPageViewModel, ICSObjectPageViewModel
        where T : IResource
    {
        private ICSObject _resource;

        /// <summary>
        /// Tracked through the attribute instead of a TrackChanges call in Load.
        /// </summary>
        [TrackChanges]
        private string _title;

        public DefaultDetailPageViewModel()
        {
            AddValidationRule(()=>
                                    {
                                        return this;
                                    }
                ,x=>!String.IsNullOrWhiteSpace(x.Title),x=> Properties.Resources.DefaultDetailPageViewModel_TitleField_Error);
        }

        public string Title
        {
            get { return _title; }
            [UsedImplicitly]
            set { SetProperty2(ref _title, value, "Title"); }
        }

        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;
            var gr = (T)_resource;
            _title = gr.Title;
            ResetChanges();
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            // Writes to the object kept by Load; the resource argument is not used.
            var gr = (T)_resource;
            gr.Title = _title;
        }

    }
}
