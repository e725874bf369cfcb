namespace Garvanex.D2D.Maps
{
    using System.ComponentModel;

    using Garvanex.Infrastructure.Ui;

    using Point = System.Windows.Point;

    /// <summary>
    ///     The camera ui properties.
    /// </summary>
    public class CameraUiProperties : UiProperties<Camera>
    {
        /// <summary>Initializes a new instance of the <see cref="CameraUiProperties"/> class.</summary>
        /// <param name="owner">The owner.</param>
        public CameraUiProperties(Camera owner)
            : base(owner)
        {
        }

        /// <summary>
        ///     Gets or sets the location.
        /// </summary>
        [DisplayName("Location")]
        [Category("Appearance")]
        public UiPointF Location
        {
            // Location, Radius and Angle have getters only, so the property grid shows them
            // read-only.
            get
            {
                var location = Owner.Location;
                return new UiPointF((float)location.X, (float)Owner.Location.Y);
            }
        }

        /// <summary>
        ///     Gets or sets the radius.
        /// </summary>
        [DisplayName("Radius")]
        [Category("Appearance")]
        public float Radius
        {
            get
            {
                return (float)Owner.RadiusVector.Length;
            }
        }

        /// <summary>
        ///     Gets or sets the angle.
        /// </summary>
        [Category("Appearance")]
        [DisplayName("Rotation angle")]
        public float Angle
        {
            get
            {
                return (float)Owner.Angle;
            }
        }

        /// <summary>
        ///     Gets or sets the angle1.
        /// </summary>
        [Category("Appearance")]
        [DisplayName("View angle")]
        public float ViewAngle
        {
            get
            {
                return (float)Owner.ViewAngle;
            }

            set
            {
                Owner.ViewAngle = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is sector visible.
        /// </summary>
        [DisplayName("Show sector")]
        [Category("Appearance")]
        public bool IsSectorVisible
        {
            get
            {
                return Owner.IsSectorVisible;
            }

            set
            {
                Owner.IsSectorVisible = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is icon rotatable.
        /// </summary>
        [DisplayName("Rotate image")]
        [Category("Appearance")]
        public bool IsIconRotatable
        {
            get
            {
                return Owner.IsIconRotatable;
            }

            set
            {
                // Setting values here changes the camera directly; Updated is raised only when
                // RaiseUpdated is called.
                Owner.IsIconRotatable = value; 
            }
        }
    }
}
