using System;
using Garvanex.D2D.ExclusionGrid;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers.Rendering;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// Editor state for a channel's motion exclusion grid; applying is done by the delegate passed
    /// in, this model only holds the grid and tracks the changed flag.
    /// </summary>
    public class MotionExclusionGridViewModel : ChangeableViewModel, IApplyChanges
    {
        private readonly Func<ExclusionGridData, bool> _applyDelegate;
        private bool _isChanged;

        public MotionExclusionGridViewModel(VideoSource videoSource, Func<ExclusionGridData, bool> applyDelegate)
        {
            VideoSource = videoSource;
            _applyDelegate = applyDelegate;

            RegisterGetIsChangedDelegate(() => _isChanged);
        }

        public VideoSource VideoSource { get; private set; }

        public int ColumnCount { get; set; }

        public int RowCount { get; set; }

        public ExclusionGridData ExclusionGridData { get; set; }

        public bool ApplyChanges()
        {
            // A failed apply leaves the flag set, so the edits still count as pending.
            if (!_applyDelegate(ExclusionGridData))
                return false;

            _isChanged = false;
            ResetChanges();
            UpdateState();
            return true;
        }

        public void SetIsChanged(bool value)
        {
            if (_isChanged == value)
                return;

            _isChanged = value;
            UpdateState();
        }
    }
}
