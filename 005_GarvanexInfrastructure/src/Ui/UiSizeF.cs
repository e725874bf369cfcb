using System.ComponentModel;
using System.Globalization;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>
    /// A size shown in property grids as "Width; Height" with its two parts expandable.
    /// </summary>
    [TypeConverter(typeof(ValueTypeTypeConverter))]
    public struct UiSizeF
    {
        public UiSizeF(float width, float height) : this()
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }

        public float Height { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}; {1}", Width, Height);
        }
    }
}
