namespace Garvanex.Controls.NavBar
{
   /// <summary>
   /// описывает группу навигации
   /// </summary>
   public class NavBarGroupViewModel : NavBarObjectViewModel, INavBarGroup
   {
    }
}
