/*
 * Two-page editor for one data source profile, a details page and a configuration page, each bound
 * to a navigation item. LoadObject keeps the given object, clones it and feeds the clone to every
 * page. All page loads and saves go through that clone. Apply gathers page values into the clone,
 * sends it as an update request and records the resulting Id in Result.
 */
using System;
using CentralServer;
using Garvanex.Controls.NavBar;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
	public class DataSourceProfileViewModel : MultiPageViewModel, ITitleProvider, ICsObjectEditor, ISaveLoadUpdateRequest
	{
		/// <summary>
		/// Working copy that the pages read and write; _object is the instance passed to
		/// LoadObject.
		/// </summary>
		private CentralServer.DataSourceProfile _clone;
		private CentralServer.DataSourceProfile _object;

		public DataSourceProfileViewModel()
		{
			Groups.Add(new NavBarGroupViewModel
			{
				Image = ImageHelper.GetImage16(ImageType.DataSourceProfile),
				Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSourceProfile).Name
			});

			Items.Add(new NavBarItemViewModel
			{
				Image = ImageHelper.GetImage16(ImageType.Settings),
                Text = Resources.DataSourceProfileView_Details,
				Group = Groups[0],
				Value = 0
			});

			Items.Add(new NavBarItemViewModel
			{
                Image = ImageHelper.GetImage16(ImageType.Configuration),
                Text = Resources.DataSourceProfileView_Configuration,
				Group = Groups[0],
				Value = 1
			});

			Pages.Add(DataSourceProfileDetailViewModel = new DataSourceProfileDetailViewModel(this) { NavBarItem = Items[0] });

			Pages.Add(DataSourceProfileConfigurationViewModel = new DataSourceProfileConfigurationViewModel(this) { NavBarItem = Items[1] });

			RegisterSubModel(() => DataSourceProfileDetailViewModel);
			RegisterSubModel(() => DataSourceProfileConfigurationViewModel);

			Result = new CsObjectViewDialogResult();
		}

		public DataSourceProfileConfigurationViewModel DataSourceProfileConfigurationViewModel { get; private set; }
		public DataSourceProfileDetailViewModel DataSourceProfileDetailViewModel { get; private set; }
		public CsObjectViewDialogResult Result { get; private set; }

		public void LoadObject(object @object)
		{
			_object = (CentralServer.DataSourceProfile)@object;
			_clone = _object.CloneEx();
			// Each page must first receive and store the clone, because the page-level Load that
			// follows reads from it.
			Load(_clone, null);
			Load();
		}

		public void CreateObject()
		{
			var resource = new CentralServer.DataSourceProfile { Id = Globals.CurrentSession.ObjectFactory.GetNextId() };
			LoadObject(resource);
		}

		public ResourceContext Context { get; set; }

		/// <summary>
		/// The resource argument is ignored; every page always gets _clone.
		/// </summary>
		public void Load(CentralServer.ICSObject resource, ObjectResult response)
		{
			foreach (var page in Pages)
				((ISaveLoadUpdateRequest)page).Load(_clone, response);
		}

		public void Save(CentralServer.ICSObject resource, UpdateRequest request)
		{
			foreach (var page in Pages)
				((ISaveLoadUpdateRequest)page).Save(_clone, request);
		}

		public string Title
		{
			get { return DataSourceProfileDetailViewModel.Title; }
		}

		public override bool Apply()
		{
			try
			{
				var request = CreateUpdateRequest();
				// A null result or a non-zero error code returns false without any message; only
				// an exception shows an error dialog.
				var result = Common.Utils.UpdateObjects(request);
				if (result == null || result.ErrorCode != 0)
				{
					return false;
				}

				// For a new object the server result maps the local Id to the stored Id, and the
				// clone takes that Id before it is reported in Result.
				if (_clone.IsNew())
				{
					var newId = result.Map[_clone.Id];
					_clone.Id = newId;
				}

				Result.Id = _clone.Id;
				Result.IsApplied = true;

				return true;
			}
			catch (Exception e)
			{
				DialogUtils.ShowError(e.Message);
				return false;
			}
		}

		public override bool Closing(bool result)
		{
			// Runs the configuration page's stop command before the dialog closes, whatever the
			// result.
			DataSourceProfileConfigurationViewModel.StopCommand.Execute(null);
			return base.Closing(result);
		}

		protected virtual UpdateRequest CreateUpdateRequest()
		{
			var request = new UpdateRequest();
			// Pages must write into the clone before it is converted below; otherwise the request
			// would carry stale values.
			Save(_clone, request);

			request.UpdateRequestObjects.Add(_clone.ToUpdateRequestObject());
			return request;
		}
	}
}
