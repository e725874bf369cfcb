/*
 * A table layout panel with all-painting-in-WM_PAINT and optimized double buffering. It exposes
 * GarvanexControlProperties bound to itself with ControlStyle None.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Layouts
{
    public class GarvanexTableLayoutPanel : TableLayoutPanel, IGarvanexControl
    {
        #region C-tors

        public GarvanexTableLayoutPanel()
        {
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

            GarvanexControlProperties = new GarvanexControlProperties(this) { ControlStyle = ControlStyleKind.None };
        }

        #endregion C-tors

        #region Properties

		/// <summary>
		/// Content serialization makes the designer write this object's settings rather than a new
		/// instance, which fits the private setter.
		/// </summary>
		[Category("Appearance")]
		[UsedImplicitly]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexControlProperties GarvanexControlProperties { get; private set; }

        #endregion Properties

    }
}
