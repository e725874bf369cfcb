using DevExpress.Skins;
using DevExpress.UserSkins;

namespace Garvanex.Controls.Controls
{
    public class SkinManager : System.ComponentModel.Component
    {
        public SkinManager()
        {
            // Placing this component on a form registers the Garvanex skin assembly.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.Garvanex.Skins).Assembly);
        }
    }
}
