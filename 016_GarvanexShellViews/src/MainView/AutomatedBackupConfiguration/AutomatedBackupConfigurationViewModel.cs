/*
 * Hosts the two automated-backup pages, configuration and status, in one multi-page view with a
 * single navigation group. Each nav item's Value (0 or 1) matches the position of its page in
 * Pages. The Loading event fetches the server configuration into AutoBackupConfigurationData,
 * which both pages read in their Load. Any property change on either page makes this container
 * call UpdateState.
 */
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration
{
	public class AutomatedBackupConfigurationViewModel : MultiPageViewModel
	{
		public AutomatedBackupConfigurationViewModel()
		{
			Groups.Add(new NavBarGroupViewModel
			           	{
			           		Image = ImageHelper.GetImage16(ImageType.AutoRefresh),
			           		Text = Resources.AutomatedBackupConfigurationViewModel_Caption,
			           	});
			Items.Add(new NavBarItemViewModel
			          	{
			          		Text = Resources.AutomatedBackupConfigurationPageViewModel_Text,
			          		Image = UiGlobals.ImageStore16[ImageType.Settings],
			          		Group = Groups[0],
			          		Value = 0,
			          	});
			Items.Add(new NavBarItemViewModel
			          	{
			          		Text = Resources.AutomatedBackupStatusPageViewModel_Text,
			          		Image = UiGlobals.ImageStore16[ImageType.Details],
			          		Group = Groups[0],
			          		Value = 1,
			          	});

			// Passing this gives each page access to the shared configuration data; pages are
			// added in the same order as the nav items.
			Pages.Add(_configurationViewModel = new AutomatedBackupConfigurationPageViewModel(this){NavBarItem = Items[0]});
			Pages.Add(_statusViewModel = new AutomatedBackupStatusPageViewModel(this){NavBarItem = Items[1]});

			foreach (var page in Pages)
			{
				page.PropertyChanged += pageViewModel_PropertyChanged;
			}
			Loading += AutomatedBackupConfigurationViewModel_Loading;
		}

		void AutomatedBackupConfigurationViewModel_Loading(object sender, System.EventArgs e)
		{
			// Runs on Loading so the data exists before the pages' Load methods read it.
			AutoBackupConfigurationData = Globals.CurrentSession.DataManager.Do(x => x.GetAutoBackupConfiguration());
		}

		public AutoBackupConfigurationData AutoBackupConfigurationData
		{
			get; private set;
		}

		private void pageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			UpdateState();
		}

		private readonly AutomatedBackupConfigurationPageViewModel _configurationViewModel;
		private readonly AutomatedBackupStatusPageViewModel _statusViewModel;
	}
}
