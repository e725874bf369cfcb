/*
 * Dialog shell around a DataSourceProfileViewModel. It builds that multi-page model, shares its
 * Result object, and exposes it as the object editor. On each Updating event it rebuilds the
 * caption from the object type name and the current title, picking the changed or unchanged
 * format.
 */
using System;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Data;
namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
	public sealed class DataSourceProfileDialogViewModel : MultiPageDialogViewModel, ICsObjectEditorProvider
	{
		public DataSourceProfileDialogViewModel()
		{
			Caption = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSourceProfile).Name;
			MultiPageViewModel = new DataSourceProfileViewModel();

			Updating += DataSourceProfileDialogViewModel_Updating;
			// Both models point to the same result instance, so the Id and applied flag that Apply
			// sets are visible through the dialog.
			Result = DataSourceProfileViewModel.Result;
			IconBitmap = Images.icon_16_data_source_profile;
		}

		public DataSourceProfileViewModel DataSourceProfileViewModel
		{
			get { return (DataSourceProfileViewModel)MultiPageViewModel; }
		}

		public ICsObjectEditor CsObjectEditor
		{
			get { return DataSourceProfileViewModel; }
		}

		private void DataSourceProfileDialogViewModel_Updating(object sender, EventArgs e)
		{
			Caption = String.Format(IsChanged ? Resources.GarvanexObjectViewModel_Caption_Changed_Format : Resources.GarvanexObjectViewModel_Caption_NotChanged_Format,
				GetDisplayName(), DataSourceProfileViewModel.Title);
		}

		private string GetDisplayName()
		{
            return ServerModelHelpers.GetCsObjectName(CSObjectTypes.DataSourceProfile);
		}
	}
}
