using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Holds back a view model's state updates until disposed; then resumes them, updating the
    /// state once when asked to.
    /// </summary>
    public sealed class Updater : IDisposable
    {
        private CommandViewModel _viewModel;
        private readonly bool _update;

        public Updater(CommandViewModel viewModel, bool update)
        {
            _viewModel = viewModel;
            _update = update;
            if (_viewModel != null)
                _viewModel.SuspendUpdates();
        }

        public void Dispose()
        {
            var viewModel = _viewModel;
            _viewModel = null;
            if (viewModel != null)
                viewModel.ResumeUpdates(_update);
        }
    }
}
