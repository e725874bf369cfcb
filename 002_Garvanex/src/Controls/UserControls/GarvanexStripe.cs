using System.ComponentModel;
using System.Drawing;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The coloured stripe at the top of a dialog: the header colour, or the warning colour.
    /// </summary>
    public class GarvanexStripe : GarvanexLine
    {
        private StripeKind _stripeKind;

        [DefaultValue(StripeKind.Default)]
        public StripeKind StripeKind
        {
            get { return _stripeKind; }
            set
            {
                _stripeKind = value;
                BackColor = LineColor;
            }
        }

        protected override Color LineColor
        {
            get { return _stripeKind == StripeKind.Warning ? UiGlobals.WarningBackColor : UiGlobals.HeaderBackColor; }
        }
    }
}
