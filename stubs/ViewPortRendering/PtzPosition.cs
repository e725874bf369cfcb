// Stand-in for the operator client's viewport renderer (ViewPortRendering): a digital pan/tilt/zoom position.
namespace ViewPortRendering
{
    public struct PtzPosition
    {
        public PtzPosition(double pan, double tilt, double zoom)
            : this()
        {
            Pan = pan;
            Tilt = tilt;
            Zoom = zoom;
        }

        public double Pan { get; set; }

        public double Tilt { get; set; }

        public double Zoom { get; set; }
    }
}
