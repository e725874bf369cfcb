/*
 * Generic repository item that sets ControlType to T, the hosted user-control type.
 */
using System.Windows.Forms;

namespace Garvanex.Controls.CustomRepositoryItem.Generic
{
    public class CustomRepositoryItem<T> : CustomRepositoryItem
        where T : UserControl, IEditValue
    {
        public CustomRepositoryItem()
        {
            ControlType = typeof (T);
        }
    }
}
