/*
 * Holds the editing state for a channel's video overlay and passes the actual apply and
 * reset-to-defaults work to delegates given by the owner. A private flag feeds the change-tracking
 * base through the delegate registered in the constructor, and UpdateState reports it.
 * SetIsChanged raises the flag, and ApplyChanges lowers it only after the apply delegate succeeds.
 */
using System;
using System.Collections.Generic;
using Garvanex.D2D.VideoOverlay;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers.Rendering;

namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
    public class DataOverlayViewModel : ChangeableViewModel, IApplyChanges
    {
        private readonly Func<bool> _applyDelegate;
        private readonly System.Action _resetToDefaultsDelagate;
        private bool _isChanged = false;
        private VideoOverlayData _videoOverlayData;

        public DataOverlayViewModel(VideoSource videoSource, Func<bool> applyDelegate, System.Action resetToDefaultsDelagate)
        {
            AllowMaintanAspectRatioChange = true;

            ResetToDefaultCommand = new HardCommand(ExecuteResetToDefaultCommand);
            RegisterCommand(ResetToDefaultCommand);

            // The base reads the dirty state through this delegate, so it sees the current value
            // of _isChanged at each call.
            RegisterGetIsChangedDelegate(() => _isChanged);

            VideoSource = videoSource;
            VideoOverlayItemTypes = new List<VideoOverlayItemType>();

            _applyDelegate = applyDelegate;
            _resetToDefaultsDelagate = resetToDefaultsDelagate;
        }

        public IList<VideoOverlayItemType> VideoOverlayItemTypes { get; set; }

        public bool AllowMaintanAspectRatioChange { get; set; }

        public ICommand ResetToDefaultCommand { get; private set; }

        public ICommand DeleteItemCommand { get; private set; }

        public VideoOverlayData VideoOverlayData
        {
            get { return _videoOverlayData; }
            set { SetProperty2(ref _videoOverlayData, value, "VideoOverlayData"); }
        }

        public VideoSource VideoSource { get; private set; }

        public bool ApplyChanges()
        {
            // On failure the flag and tracked state stay as they were, so the edits remain
            // pending.
            if (!_applyDelegate())
            {
                return false;
            }

            _isChanged = false;

            ResetChanges();
            UpdateState();
            return true;
        }

        public void SetIsChanged(bool value)
        {
            // Once the flag is true this call does nothing, so passing false cannot clear it; only
            // a successful ApplyChanges does.
            if (_isChanged)
                return;

            _isChanged = value;
            UpdateState();
        }

        private void ExecuteResetToDefaultCommand()
        {
            _resetToDefaultsDelagate();
        }
    }
}
