/*
 * Builds the user page. After designer setup it registers a Details view entry and attaches a
 * UserViewModel.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.User
{
    /// <summary>
    /// Represents a specific view of the <see cref="UserDetailView"/> kind which displays a user.
    /// </summary>
    public partial class UserView : CsObjectView
    {
        public UserView()
        {
            InitializeComponent();
            // The Activator builds a new wrapper, detail view and UserDetailViewModel each time it
            // is called, rather than reusing one instance.
            ViewInfos.Add(PageViewType.Details, new ViewInfo { Text = Resources.UserView_Text, Image = ImageHelper.GetImage16(ImageType.User), Activator = () => new ViewWrapper { Caption = Resources.UserView_Caption, View = new UserDetailView { ViewModel = new UserDetailViewModel(), Margin = new Padding(0) } } });

            ViewModel = new UserViewModel();
        }
    }
}
