/*
 * Shows an AutomatedBackupStatusPageViewModel as three read-only lines. Binding subscribes to the
 * model's PropertyChanged, and any change redraws all three lines. Unbinding removes the handler
 * so the labels stop following the model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration
{
    /// <summary>
    /// When the last automatic backup ran, when the next one runs and the last error code.
    /// </summary>
    public class AutomatedBackupStatusPageView : DetailPageView
    {
        private Label _lastTime;
        private Label _nextTime;
        private Label _lastError;

        public AutomatedBackupStatusPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(AutomatedBackupStatusPageViewModel);
        }

        private AutomatedBackupStatusPageViewModel PageViewModel
        {
            get { return (AutomatedBackupStatusPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            var viewModel = PageViewModel;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            // The lines are drawn once right away, because the handler only runs on later changes.
            ShowValues();
        }

        protected override void UnbindViewModel()
        {
            PageViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ShowValues();
        }

        private void ShowValues()
        {
            var viewModel = PageViewModel;
            _lastTime.Text = "Last backup: " + Format(viewModel.LastTime);
            _nextTime.Text = "Next backup: " + Format(viewModel.NextTime);
            // The error code is shown as its number, or "-" when there is none.
            _lastError.Text = "Last error: " + (viewModel.LastError.HasValue ? viewModel.LastError.Value.ToString() : "-");
        }

        /// <summary>
        /// A missing time shows "-". Otherwise "g" gives the short date and short time pattern of
        /// the current culture.
        /// </summary>
        private static string Format(DateTime? time)
        {
            return time.HasValue ? time.Value.ToString("g") : "-";
        }

        private void InitializeComponent()
        {
            _lastTime = new Label { Name = "_lastTime", Dock = DockStyle.Top, Height = 24 };
            _nextTime = new Label { Name = "_nextTime", Dock = DockStyle.Top, Height = 24 };
            _lastError = new Label { Name = "_lastError", Dock = DockStyle.Top, Height = 24 };
            Panel.Controls.Add(_lastError);
            Panel.Controls.Add(_nextTime);
            Panel.Controls.Add(_lastTime);
            Name = "AutomatedBackupStatusPageView";
            Size = new Size(520, 200);
        }
    }
}
