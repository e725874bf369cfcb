using System.ComponentModel;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>Questions about a control's place in the user interface.</summary>
    public static class UiExtensions
    {
        /// <summary>True when the control, or one of its parents, is being edited in a designer.</summary>
        public static bool IsDesignMode(this Control control)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return true;

            for (var current = control; current != null; current = current.Parent)
            {
                if (current.Site != null && current.Site.DesignMode)
                    return true;
            }

            return false;
        }
    }
}
