/*
 * Holds a channel's dewarp settings between Load and Save. Load copies them into tracked fields,
 * but puts in a default circle when the stored diameter is not positive, then resets change
 * tracking. Save writes all five values back, so a channel that had no circle gets the defaults
 * saved even if nobody edits them. The validation rules keep the center coordinates within 0 to 1
 * and the diameter above 0 and at most 1.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// The channel's Dewarp page: whether the fisheye picture is dewarped, how the camera is
    /// mounted and where the fisheye circle lies (center and diameter relative to the picture,
    /// 0 to 1). Title is the page heading.
    /// </summary>
    public class DewarpConfigurationViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        /// <summary>
        /// Each of the five fields is tracked, so editing any of them through its setter marks the
        /// page as changed.
        /// </summary>
        [TrackChanges]
        private bool _isEnabled;

        [TrackChanges]
        private MountTypes _mountType;

        [TrackChanges]
        private float _centerX;

        [TrackChanges]
        private float _centerY;

        [TrackChanges]
        private float _diameter;

        /// <summary>
        /// The center coordinates accept both 0 and 1. The diameter must be above 0, so 0 fails, 1
        /// passes and 1.2 fails. All three messages show the same 0-to-1 range.
        /// </summary>
        public DewarpConfigurationViewModel()
        {
            AddValidationRule(() => CenterX, () => this, x => x.CenterX >= 0 && x.CenterX <= 1,
                x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 1));
            AddValidationRule(() => CenterY, () => this, x => x.CenterY >= 0 && x.CenterY <= 1,
                x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 1));
            AddValidationRule(() => Diameter, () => this, x => x.Diameter > 0 && x.Diameter <= 1,
                x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 1));
        }

        /// <summary>
        /// The heading that DewarpConfigurationView shows. It is not part of the channel and is not
        /// saved.
        /// </summary>
        public string Title { get; set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty2(ref _isEnabled, value, "IsEnabled"); }
        }

        public MountTypes MountType
        {
            get { return _mountType; }
            set { SetProperty2(ref _mountType, value, "MountType"); }
        }

        public float CenterX
        {
            get { return _centerX; }
            set { SetProperty2(ref _centerX, value, "CenterX"); }
        }

        public float CenterY
        {
            get { return _centerY; }
            set { SetProperty2(ref _centerY, value, "CenterY"); }
        }

        public float Diameter
        {
            get { return _diameter; }
            set { SetProperty2(ref _diameter, value, "Diameter"); }
        }

        /// <summary>
        /// A channel never dewarped starts from a centered circle filling the picture's height.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            // The stored diameter alone decides whether all three circle values are taken from the
            // channel.
            var channel = (DeviceChannel)resource;
            _isEnabled = channel.IsDewarpEnabled;
            _mountType = channel.DewarpMountType;
            // For example, a stored diameter of 0 with a center of (0.3, 0.7) loads as center
            // (0.5, 0.5) and diameter 1. A stored diameter of 0.8 keeps the stored center.
            _centerX = channel.DewarpDiameter > 0 ? channel.DewarpCenterX : 0.5f;
            _centerY = channel.DewarpDiameter > 0 ? channel.DewarpCenterY : 0.5f;
            _diameter = channel.DewarpDiameter > 0 ? channel.DewarpDiameter : 1f;
            // This runs after the defaults are filled in, so the default circle counts as
            // unchanged until the user edits it.
            ResetChanges();
            UpdateState();
        }

        /// <summary>
        /// Copies the values as they are, with no range check here. The validation rules are the
        /// only guard on the saved values.
        /// </summary>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            var channel = (DeviceChannel)resource;
            channel.IsDewarpEnabled = IsEnabled;
            channel.DewarpMountType = MountType;
            channel.DewarpCenterX = CenterX;
            channel.DewarpCenterY = CenterY;
            channel.DewarpDiameter = Diameter;
        }
    }
}
