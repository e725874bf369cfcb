/*
 * Exposes a user button's location to a property grid as a read-only value under the Appearance
 * category, converting the owner's double-precision point to a float point on every read.
 */
using System.ComponentModel;

using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using System.Drawing;
using System.Windows;

using Point2 = System.Windows.Point;

namespace Garvanex.D2D.Maps
{
    public class UserButtonUiProperties : UiProperties<UserButton>
    {
        public UserButtonUiProperties(UserButton owner)
            : base(owner)
        { }

        [Category("Appearance")]
        [DisplayName("Location")]
        public Garvanex.Infrastructure.Ui.UiPointF Location
        {
            get
            {
                Point2 p = Owner.Location;
                return new Garvanex.Infrastructure.Ui.UiPointF(((float)p.X), (float)Owner.Location.Y);
            }
        }
    }
}
