/*
 * Holds only the text a breadcrumb entry shows.
 */
using System.Windows.Forms;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.MainView.Controls
{
    public class BreadCrumbItem
    {
        public string Text { get; set; }
    }
}
