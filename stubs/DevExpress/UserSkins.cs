// Stand-in for the DevExpress WinForms suite: DevExpress.UserSkins (the console's own skin library).
namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register()
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(BonusSkins).Assembly);
        }
    }
}

namespace DevExpress.UserSkins.Garvanex
{
    public class Skins
    {
    }
}
