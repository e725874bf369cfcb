using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A page of a wizard or multi-page dialog: a header stripe on top and a content panel below.
    /// Pages add their own controls to the panel and their own footer; the dialog hands each page
    /// the parent view model.
    /// </summary>
    public class PageView : GarvanexXtraView
    {
        protected GarvanexViewHeaderControl _header;
        protected GarvanexPanel _panel;

        public PageView()
        {
            _header = new GarvanexViewHeaderControl();
            _panel = new GarvanexPanel();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            SuspendLayout();

            _header.Dock = DockStyle.Top;
            _header.AutoSize = true;
            _header.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Stripe;
            _header.Margin = new Padding(0);
            _header.Name = "_header";

            _panel.Dock = DockStyle.Fill;
            _panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _panel.Margin = new Padding(0);
            _panel.Name = "_panel";

            Controls.Add(_panel);
            Controls.Add(_header);

            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            ResumeLayout(false);
        }
    }
}
