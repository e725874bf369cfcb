/*
 * Edits the motion-detector settings of a channel bulk edit. Load fills the mode list from the
 * parent's BulkData capabilities, maps the stored detector mode to an update mode, and resets
 * every property from BulkData. Save copies only changed properties into the parent's
 * SaveBulkData. Between the two, choosing an update mode rewrites or reverts
 * MDMinimalFrameInterval through UpdateMode_PropertyChanged. Load and Save both do nothing while
 * NavBarItem is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using CentralServer;
using DevExpress.Utils;

namespace Garvanex.Shell.Views.BulkEdit.Channel
{
    [ViewAttribute(typeof(MotionDetector))]
    public class MotionDetectorDetailViewModel : Garvanex.Views.PageViewModel
    {
        /// <summary>
        /// Backing list for UpdateModes; it is cleared and rebuilt on every Load that runs.
        /// </summary>
        private readonly List<LookupEntry<MotionDetectorUpdateMode>> _updateModes;
        /// <summary>
        /// Gives BulkData as the source on load and SaveBulkData as the target on save.
        /// </summary>
        private readonly ChannelViewModel _parent;

        public MotionDetectorDetailViewModel(ChannelViewModel parent)
        {
            _updateModes = new List<LookupEntry<MotionDetectorUpdateMode>>();
            _parent = parent;

            UpdateMode = new BaseProperty<MotionDetectorUpdateMode>();
            RegisterSubModel(() => UpdateMode);
            // Subscribing here lets a mode change drive the frame interval from the first edit on.
            UpdateMode.PropertyChanged += UpdateMode_PropertyChanged;
            MDMinimalFrameInterval = new BaseProperty<int>();
            RegisterSubModel(() => MDMinimalFrameInterval);
            MDSensitivity = new BaseProperty<int>();
            RegisterSubModel(() => MDSensitivity);
            MDUseLowResolutionStream = new BaseProperty<bool>();
            RegisterSubModel(() => MDUseLowResolutionStream);

            // All four values are registered with TrackChanges, so the page's change state covers
            // each of them.
            TrackChanges(() => UpdateMode.Value);
            TrackChanges(() => MDMinimalFrameInterval.Value);
            TrackChanges(() => MDSensitivity.Value);
            TrackChanges(() => MDUseLowResolutionStream.Value);
        }

        private void UpdateMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications for other properties are ignored; only a new Value selects an
            // interval.
            if (e.PropertyName != "Value")
                return;
            // A null mode, which Load sets when MDMode is null or unmapped, leaves the interval as
            // it is.
            if (UpdateMode.Value == null)
                return;

            MotionDetectorUpdateMode modeUpdate = (MotionDetectorUpdateMode)UpdateMode.Value;
            switch (modeUpdate)
            {
                // None and Hardware call RevertChanges on the interval, while the other modes
                // overwrite it with a default for the matching detector mode.
                case MotionDetectorUpdateMode.None:
                    MDMinimalFrameInterval.RevertChanges();
                    break;
                case MotionDetectorUpdateMode.Disabled:
                    MDMinimalFrameInterval.Value = Helpers.CsObjectHelpers.GetDefaultMDMinimalFrameInterval(MotionDetectorModes.Disabled);
                    break;
                case MotionDetectorUpdateMode.HardwareOrSoftwareHighPerformance:
                    MDMinimalFrameInterval.Value = Helpers.CsObjectHelpers.GetDefaultMDMinimalFrameInterval(MotionDetectorModes.HardwareOrSoftwareHighPerformance);
                    break;
                case MotionDetectorUpdateMode.HardwareOrSoftwareHighAccuracy:
                    MDMinimalFrameInterval.Value = Helpers.CsObjectHelpers.GetDefaultMDMinimalFrameInterval(MotionDetectorModes.HardwareOrSoftwareHighAccuracy);
                    break;
                case MotionDetectorUpdateMode.Hardware:
                    MDMinimalFrameInterval.RevertChanges();
                    break;
                // The Software modes reuse the HardwareOrSoftware defaults, so choosing
                // SoftwareHighPerformance gives the same interval as
                // HardwareOrSoftwareHighPerformance.
                case MotionDetectorUpdateMode.SoftwareHighPerformance:
                    MDMinimalFrameInterval.Value = Helpers.CsObjectHelpers.GetDefaultMDMinimalFrameInterval(MotionDetectorModes.HardwareOrSoftwareHighPerformance);
                    break;
                case MotionDetectorUpdateMode.SoftwareHighAccuracy:
                    MDMinimalFrameInterval.Value = Helpers.CsObjectHelpers.GetDefaultMDMinimalFrameInterval(MotionDetectorModes.HardwareOrSoftwareHighAccuracy);
                    break;
                default:
                    // Any other enum value throws, so a newly added mode must get a case here.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public BaseProperty UpdateMode { get; private set; }

        public BaseProperty MDMinimalFrameInterval { get; private set; }
        public BaseProperty MDSensitivity { get; private set; }
        public BaseProperty MDUseLowResolutionStream { get; private set; }

        public IList<LookupEntry<MotionDetectorUpdateMode>> UpdateModes
        {
            get { return _updateModes; }
        }

        public override void Load()
        {
            // A hidden page keeps its previous values and does not rebuild the mode list.
            if (!NavBarItem.IsVisible)
                return;

            var bulkData = _parent.BulkData;

            // Disabled is always the first entry. When the selection has the hardware capability
            // and all devices share it, Hardware is added. When only some share it, the two
            // HardwareOrSoftware modes are added instead. The two Software modes always come last.
            // For example, a mixed selection yields five entries: Disabled,
            // HardwareOrSoftwareHighPerformance, HardwareOrSoftwareHighAccuracy,
            // SoftwareHighPerformance and SoftwareHighAccuracy.
            _updateModes.Clear();
            _updateModes.Add(new LookupEntry<MotionDetectorUpdateMode>(MotionDetectorUpdateMode.Disabled, Garvanex.Data.Localization.Utils.GetDisplayName(MotionDetectorUpdateMode.Disabled)));

            if (bulkData.Capabilities.HasAnyFlag(DeviceModelCapabilities.MotionDetectorHardware))
            {
                if (bulkData.SameCapabilities.HasAnyFlag(DeviceModelCapabilities.MotionDetectorHardware))
                {
                    _updateModes.Add(new LookupEntry<MotionDetectorUpdateMode>(MotionDetectorUpdateMode.Hardware, Garvanex.Data.Localization.Utils.GetDisplayName(MotionDetectorUpdateMode.Hardware)));
                }
                else
                {
                    _updateModes.Add(new LookupEntry<MotionDetectorUpdateMode>(MotionDetectorUpdateMode.HardwareOrSoftwareHighPerformance, Garvanex.Data.Localization.Utils.GetDisplayName(MotionDetectorUpdateMode.HardwareOrSoftwareHighPerformance)));
                    _updateModes.Add(new LookupEntry<MotionDetectorUpdateMode>(MotionDetectorUpdateMode.HardwareOrSoftwareHighAccuracy, Garvanex.Data.Localization.Utils.GetDisplayName(MotionDetectorUpdateMode.HardwareOrSoftwareHighAccuracy)));
                }
            }

            _updateModes.Add(new LookupEntry<MotionDetectorUpdateMode>(MotionDetectorUpdateMode.SoftwareHighPerformance, Garvanex.Data.Localization.Utils.GetDisplayName(MotionDetectorUpdateMode.SoftwareHighPerformance)));
            _updateModes.Add(new LookupEntry<MotionDetectorUpdateMode>(MotionDetectorUpdateMode.SoftwareHighAccuracy, Garvanex.Data.Localization.Utils.GetDisplayName(MotionDetectorUpdateMode.SoftwareHighAccuracy)));

            // Stored HardwareOrSoftware modes are shown as their Software counterparts. Any other
            // value, or a null MDMode, resets the mode to null.
            if (bulkData.MDMode != null)
            {
                switch (bulkData.MDMode.Value)
                {
                    case MotionDetectorModes.Disabled:
                        UpdateMode.Reset(MotionDetectorUpdateMode.Disabled);
                        break;
                    case MotionDetectorModes.Hardware:
                        UpdateMode.Reset(MotionDetectorUpdateMode.Hardware);
                        break;
                    case MotionDetectorModes.HardwareOrSoftwareHighAccuracy:
                        UpdateMode.Reset(MotionDetectorUpdateMode.SoftwareHighAccuracy);
                        break;
                    case MotionDetectorModes.HardwareOrSoftwareHighPerformance:
                        UpdateMode.Reset(MotionDetectorUpdateMode.SoftwareHighPerformance);
                        break;
                    default:
                        UpdateMode.Reset(null);
                        break;
                }
            }
            else
            {
                UpdateMode.Reset(null);
            }

            // The remaining fields come straight from BulkData and may be null when no single
            // value is available.
            MDMinimalFrameInterval.Reset(bulkData.MDMinimalFrameInterval);
            MDSensitivity.Reset(bulkData.MDSensitivity);
            MDUseLowResolutionStream.Reset(bulkData.MDUseLowResolutionStream);
            // ResetChanges runs after every Reset, so the values just loaded form the unchanged
            // baseline before UpdateState runs.
            ResetChanges();
            UpdateState();
        }

        public override void Save()
        {
            // A hidden page writes nothing into SaveBulkData.
            if (!NavBarItem.IsVisible)
                return;

            // Only changed properties are written, and untouched ones leave the matching
            // SaveBulkData member as it was.
            if (UpdateMode.IsChanged)
                _parent.SaveBulkData.MDModeUpdate = (MotionDetectorUpdateMode?)UpdateMode.Value;
            if (MDMinimalFrameInterval.IsChanged)
                _parent.SaveBulkData.MDMinimalFrameInterval = (int?)MDMinimalFrameInterval.Value;
            if (MDSensitivity.IsChanged)
                _parent.SaveBulkData.MDSensitivity = (int?)MDSensitivity.Value;
            if (MDUseLowResolutionStream.IsChanged)
                _parent.SaveBulkData.MDUseLowResolutionStream = (bool?)MDUseLowResolutionStream.Value;
        }
    }
}
