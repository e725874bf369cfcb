// Stand-in for the DevExpress WinForms suite: DevExpress.UserSkins (the console's own skin library).
namespace DevExpress.UserSkins
{
}

namespace DevExpress.UserSkins.Garvanex
{
    public class Skins
    {
    }
}
