/*
 * Hosts a borderless Panel inside a scrollable control that fills the whole view, all built by
 * InitializeComponent.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Common
{
    public partial class ScrollableView : GarvanexXtraUserControl
    {
        public ScrollableView()
        {
            InitializeComponent(); 
        }
    }
}
