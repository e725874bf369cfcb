/*
 * User control hosting one docked BetterWfHost from its designer part; the host's back color
 * follows the control's on each change, and WfHost exposes it.
 */
using System.Windows.Forms;
using Garvanex.D2D;

namespace Garvanex.Controls.LayoutTemplate
{
    using DevExpress.XtraEditors;

    public partial class GarvanexLayoutTemplate : XtraUserControl
    {
        public GarvanexLayoutTemplate()
        {
            this.InitializeComponent();
            this.BackColorChanged += (sender, e) =>
                this._wfHost.BackColor = this.BackColor;
        }

        public BetterWfHost WfHost
        {
            get { return _wfHost; }
        }
    }
}
