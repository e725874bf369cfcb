/*
 * Builds the upgrade settings navigation: one group, an Upgrade Tasks page that appears only under
 * an Upgrade license, then a read-only file locations page. Once every page is added, each page's
 * property changes trigger this model's UpdateState.
 */
using System;
using System.Drawing;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    public class SystemUpgradeViewModel : MultiPageViewModel
    {
        #region Constructors

        public SystemUpgradeViewModel()
        {
            Groups.Add(new NavBarGroupViewModel
            {
                Image = ImageHelper.GetImage16(ImageType.Upgrade),
                Text = Resources.UpgradeSettingsViewModel_Caption
            });

            // itemId is both the item's Value and its index into Items. Under an Upgrade license,
            // the tasks page takes 0 and file locations takes 1. Otherwise, file locations takes
            // 0.
            int itemId = 0;

            if ( Globals.CurrentSession.License.Type == CentralServer.LicenseTypes.Upgrade )
            {
                Items.Add(new NavBarItemViewModel
                {
                    Text = Resources.UpgradeSettingsViewModel_UpgradeSettingsViewModel_UpgradeTasks,
                    Image = UiGlobals.ImageStore16[ImageType.Notes],
                    Group = Groups[0],
                    Value = itemId
                });

                Pages.Add(new UpgradeTasksPageViewModel(this) { NavBarItem = Items[itemId] });

                itemId++;
            }

            Items.Add(new NavBarItemViewModel
            {
                Text = Resources.UpgradeSettingsPageViewModel_Text,
                Image = UiGlobals.ImageStore16[ImageType.FileExplorer],
                Group = Groups[0],
                Value = itemId
            });

            // The page is created read-only, so its file entries change only through its Edit
            // dialog.
            var page = BaseFileLocationsPageViewModel.CreateViewModel(true);
            page.NavBarItem = Items[itemId];
            Pages.Add(page);

            // Subscribing happens after both pages are added, so whichever pages exist are
            // covered.
            foreach ( PageViewModel pageViewModel in Pages )
            {
                pageViewModel.PropertyChanged += pageViewModel_PropertyChanged;
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Every property change from any page updates this model's state, whatever the property
        /// name.
        /// </summary>
        void pageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.UpdateState();
        }

        #endregion
    }
}
