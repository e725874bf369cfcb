/*
 * Sets up one navigation group, one item in that group and one file-locations page linked to that
 * item. The page comes from BaseFileLocationsPageViewModel.CreateViewModel. The constructor
 * subscribes to PropertyChanged on every page in Pages, so any page property change makes the
 * container recompute its state through UpdateState.
 */
using System.ComponentModel;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    public class FileLocationsViewModel : MultiPageViewModel
    {
        public FileLocationsViewModel()
        {
            Groups.Add(new NavBarGroupViewModel
            {
                Image = Helpers.ImageHelper.GetImage16(ImageType.UpgradeSettings),
                Text = Resources.UpgradeSettingsViewModel_Caption
            });

            Items.Add(new NavBarItemViewModel
            {
                Text = Resources.UpgradeSettingsPageViewModel_Text,
                Image = Garvanex.Controls.UiGlobals.ImageStore16[ImageType.TableConfiguration],
                Group = Groups[0],
                Value = 1
            });

            // The false argument is passed straight to the factory. The item is assigned before
            // the page is added, so the page already has its navigation entry when it joins Pages.
            var pageViewModel = BaseFileLocationsPageViewModel.CreateViewModel(false);
            pageViewModel.NavBarItem = Items[0];
            Pages.Add(pageViewModel);

            // This runs after Pages is filled, so only pages added in the constructor get the
            // handler.
            foreach (PageViewModel viewModel in Pages)
            {
                viewModel.PropertyChanged += pageViewModel_PropertyChanged;
            }
        }

        private void pageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateState();
        }
    }
}
