/*
 * Supplies the main window title, built on each read from the localized caption, the connected
 * host and the server text, joined by " - ".
 */
using Garvanex.Controls;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views
{
    public class MainFormViewModel : CommandViewModel
    {
        [NotifyPropertyChanged(false)]
        public string Text
        {
            // Example: caption A, host B and formatted server C give "A - B - C".
            get { return string.Format("{0} - {1} - {2}", Resources.MainFormViewModel_MainFormViewModel_Text.ToUi(), Globals.CurrentSession.Connection.Host, Globals.CurrentSession.Server.FormatWith(Globals.Formatters.ResourceFormatter)); }
        }
    }
}
