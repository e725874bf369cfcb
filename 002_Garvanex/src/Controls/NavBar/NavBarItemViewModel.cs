/*
 * Navigation item view model that also names the group it belongs to.
 */
namespace Garvanex.Controls.NavBar
{
    public class NavBarItemViewModel : NavBarObjectViewModel, INavBarItem
    {
        public INavBarGroup Group { get; set; }
        
     }
}
