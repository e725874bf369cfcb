using System.ComponentModel;
using System.Windows.Forms;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The header above a table: the view header whose button panel and line can be hidden.
    /// </summary>
    public class GarvanexTableHeaderControl : GarvanexViewHeaderControl
    {
        private bool _isButtonPanelVisible = true;
        private bool _lineVisiblity = true;

        [Category("Appearance")]
        [DefaultValue(true)]
        public bool IsButtonPanelVisible
        {
            get { return _isButtonPanelVisible; }
            set
            {
                _isButtonPanelVisible = value;
                ControlPanel.Visible = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        public bool LineVisiblity
        {
            get { return _lineVisiblity; }
            set
            {
                _lineVisiblity = value;
                _headerLine.Visible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel Panel
        {
            get { return ControlPanel; }
        }
    }
}
