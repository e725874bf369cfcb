using System.ComponentModel;
using System.Globalization;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>
    /// A point shown in property grids as "X; Y" with its two parts expandable.
    /// </summary>
    [TypeConverter(typeof(ValueTypeTypeConverter))]
    public struct UiPointF
    {
        public UiPointF(float x, float y) : this()
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}; {1}", X, Y);
        }
    }
}
