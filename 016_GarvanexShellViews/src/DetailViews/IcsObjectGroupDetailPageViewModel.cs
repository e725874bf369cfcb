/*
 * Page view model that edits the title of a group resource T: Load copies the title and tracks it
 * for changes, the validation rule rejects a null, empty or whitespace title, and Save writes the
 * title back.
 */
using System;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews
{
	public class IcsObjectGroupDetailPageViewModel<T> :GarvanexPageViewModel, ICSObjectPageViewModel where T:IResource
	{
		 private ICSObject _resource;
		 private string _title;

		 public IcsObjectGroupDetailPageViewModel()
		 {
			 AddValidationRule(()=>
			                      {
									   return this;
			                      },x=>!String.IsNullOrWhiteSpace(x.Title),x=> Properties.Resources.ResourceGroupDetailPageViewModel_TitleField_Error);
		 }

		 public bool IsEditable{get;protected set;}

		 public string Title
		 {
			get { return _title; }
			[UsedImplicitly]
			set { SetProperty2(ref _title, value, "Title"); }
		 }

		 public void Load(ICSObject resource, ObjectResult response)
		 {
			 _resource = resource;
			 var gr=(T) _resource;
			 _title = gr.Title;
			 TrackChanges(()=>_title);
			 IsEditable = !gr.IsSystemObject;
			 UpdateState();
		 }

		public void Save(ICSObject resource, UpdateRequest request)
		{
			// Writes to the object stored by Load, not to the resource argument, so Load must come
			// first.
			var gr = (T)_resource;
			gr.Title = _title;
		}

	}
}
