/*
 * Detail page of a data source profile editor that keeps the editable title and moves it between
 * the page and the server object. The two-argument Load only stores the object, so it must run
 * before the parameterless Load, which reads that object into Title and marks the page unchanged.
 * Save writes Title back into whichever object the caller passes.
 */
using System;
using System.Linq.Expressions;

using DevExpress.XtraEditors;

using CentralServer;

using Garvanex.Controls.Buttons;
using Garvanex.Controls.Layouts;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
	[Garvanex.Infrastructure.Bindings.ViewAttribute(typeof(DataSourceProfileDetailPageView))]
	public class DataSourceProfileDetailViewModel : PageViewModel, ISaveLoadUpdateRequest, ITitleProvider
	{
		private DataSourceProfileViewModel _parent;
		private string _title;
		private CentralServer.DataSourceProfile _resource;

		public DataSourceProfileDetailViewModel(DataSourceProfileViewModel parent)
		{
			_parent = parent;
			// The title must contain at least one non-whitespace character, or the page fails
			// validation.
			AddValidationRule(() => Title, () => this, x => !String.IsNullOrWhiteSpace(x.Title),
				x => String.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

			// While the object is new, the page reports itself as changed even before any edit.
			RegisterGetIsChangedDelegate(() => IsNew);
		}

		[TrackChangesAttribute]
		public string Title
		{
			get { return _title; }
			set { SetProperty(ref _title, value); }
		}

		[NotifyPropertyChangedAttribute(false)]
		public bool IsNew { get; private set; }

		public void Load(ICSObject resource, ObjectResult response)
		{
			_resource = (CentralServer.DataSourceProfile)resource;
		}

		public void Save(ICSObject resource, UpdateRequest request)
		{
			var r = (CentralServer.DataSourceProfile)resource;
			r.Title = Title;
		}

		public override void Load()
		{
			// A negative Id marks an object the server has not yet stored.
			IsNew = _resource.Id < 0;
			Title = _resource.Title;

			// Clears change tracking after Title is filled, so values read from the server do not
			// count as user edits.
			ResetChanges();
			UpdateState();
		}
	}
}
