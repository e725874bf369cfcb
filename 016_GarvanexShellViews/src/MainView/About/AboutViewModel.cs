/*
 * Collects the about text once, at construction: the product name and caption from fixed sources,
 * the console version from the running assembly, and the server version from the current session's
 * connection. OK closes the dialog with true.
 */
using System.Reflection;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.MainView.About
{
    /// <summary>
    /// The product name, the console's version and, while logged in, the server's version.
    /// </summary>
    public class AboutViewModel : DialogViewModel
    {
        public AboutViewModel()
        {
            ProductName = Oem.FullProductName;
            Caption = Properties.Resources.MainView_About_Caption;
            // Assembly versions have four parts, so ToString gives text such as 2.1.0.57.
            ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            var session = Globals.CurrentSession;
            // ServerVersion ends up empty when there is no session, no connection, no version info
            // or no product version, and the view then shows a blank line.
            if (session != null && session.Connection != null)
            {
                var info = session.Connection.GetServerVersionInfo();
                ServerVersion = info != null && info.ProductVersion != null ? info.ProductVersion.ToString() : string.Empty;
            }
            else
            {
                ServerVersion = string.Empty;
            }

            var okCommand = new HardCommand(() => Close(true));
            OkCommand = okCommand;
            RegisterCommand(okCommand);
        }

        public ICommand OkCommand { get; private set; }

        public string ProductName { get; private set; }

        public string ClientVersion { get; private set; }

        public string ServerVersion { get; private set; }
    }
}
