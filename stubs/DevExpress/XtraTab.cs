// Stand-in for the DevExpress WinForms suite: the tab control (DevExpress.XtraTab), shown as a Windows Forms tab control.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl
    {
    }
}
