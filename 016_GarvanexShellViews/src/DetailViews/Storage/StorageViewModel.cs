using System;
using System.Collections.Generic;
using CentralServer;
using Garvanex.Controls.NavBar;
using Garvanex.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Server;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    /// <summary>
    /// The pages of a server's storage dialog: its recording directories, the duration quota and
    /// the retention. The pages edit the server and the directory list given here.
    /// </summary>
    public class StorageViewModel : MultiPageViewModel
    {
        public StorageViewModel(GarvanexConnection connection, ResourceContext resourceContext, CentralServer.Server server, IList<StorageDirectoryData> directories)
        {
            Connection = connection;
            ResourceContext = resourceContext;
            Server = server;
            Directories = directories;

            Groups.Add(new NavBarGroupViewModel { Image = ImageHelper.GetImage16(ImageType.Storage), Text = Resources.StorageDialogViewModel_Caption });
            Items.Add(new NavBarItemViewModel { Image = ImageHelper.GetImage16(ImageType.Storage), Text = Resources.StorageViewModel_Directories_Text, Group = Groups[0], Value = 0 });
            Items.Add(new NavBarItemViewModel { Image = ImageHelper.GetImage16(ImageType.Storage), Text = Resources.StorageViewModel_DurationQuota_Text, Group = Groups[0], Value = 1 });
            Items.Add(new NavBarItemViewModel { Image = ImageHelper.GetImage16(ImageType.Storage), Text = Resources.StorageViewModel_RetentionQuota_Text, Group = Groups[0], Value = 2 });

            Pages.Add(new DirectoriesPageViewModel(this) { NavBarItem = Items[0] });
            Pages.Add(new DurationQuotaPageViewModel(server) { NavBarItem = Items[1] });
            Pages.Add(new RetentionQuotaPageViewModel(server) { NavBarItem = Items[2] });
        }

        public GarvanexConnection Connection { get; private set; }

        public ResourceContext ResourceContext { get; private set; }

        public CentralServer.Server Server { get; private set; }

        public IList<StorageDirectoryData> Directories { get; private set; }

        /// <summary>
        /// Raised when a storage of the server was created or changed from one of the pages.
        /// </summary>
        public event EventHandler StoragesChanged;

        public void RaiseStoragesChanged()
        {
            var handler = StoragesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
