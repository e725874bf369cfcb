// Stand-in for the DevExpress WinForms suite: namespaces that the project's files import.
namespace DevExpress
{
}

namespace DevExpress.Office
{
    internal static class OfficeNamespaceMarker
    {
    }
}

namespace DevExpress.Office.Utils
{
    public static class Units
    {
        public static int DocumentsToPixels(int value, float dpi)
        {
            return (int)System.Math.Round(value * dpi / 300f);
        }
    }
}
