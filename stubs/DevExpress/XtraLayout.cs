// Stand-in for the DevExpress WinForms suite: the layout control's namespace (DevExpress.XtraLayout), which the project only imports.
namespace DevExpress.XtraLayout
{
    internal static class NamespaceMarker
    {
    }
}
