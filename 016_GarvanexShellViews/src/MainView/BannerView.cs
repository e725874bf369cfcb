/*
 * Shows the centred, docked banner label that InitializeComponent sets up.
 */
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.MainView
{
	public partial class BannerView : GarvanexXtraView
	{
		public BannerView()
		{
			InitializeComponent();
		}
	}
}
