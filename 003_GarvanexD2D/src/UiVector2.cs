/*
 * Property-grid-friendly copy of a SharpDX Vector2, with editable X and Y under the Appearance
 * category and a ValueTypeTypeConverter attribute. It converts back explicitly and formats itself
 * for display.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Ui;

using Garvanex.Infrastructure.Utililities;
using SharpDX;
using Vector2 = SharpDX.Vector2;

namespace Garvanex.D2D
{
    [TypeConverter(typeof(ValueTypeTypeConverter))]
    public struct UiVector2
    {
        /// <summary>
        /// Chaining to this() initializes the auto-property backing fields before X and Y are
        /// assigned, as a struct constructor requires.
        /// </summary>
        public UiVector2(Vector2 point) : this()
        {
            X = point.X;
            Y = point.Y;
        }

        [Category("Appearance")]
        [DisplayName("X")]
        public float X { get; set; }

        [Category("Appearance")]
        [DisplayName("Y")]
        public float Y { get; set; }

        public static explicit operator Vector2(UiVector2 uiVector)
        {
            return new Vector2(uiVector.X, uiVector.Y);
        }

        public override string ToString()
        {
            // Uses the current culture, so 1.5 and 2 give "X=1.5, Y=2" or, under a comma-decimal
            // culture, "X=1,5, Y=2".
            return string.Format("X={0}, Y={1}", X, Y);
        }
    }
}
