/*
 * Main application window: it hosts a MainView with a MainViewModel it creates, binds its caption
 * to MainFormViewModel.Text, and asks that view model to update on each refresh event while
 * loaded. The refresh subscription is made in Load and removed in Closed, which also disposes the
 * child view model. Window state is restored from settings or, with nothing saved, maximized.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views
{
    public class MainFormView : RestorableXtraForm, IView
    {
        private readonly MainFormViewModel _viewModel;

        private System.ComponentModel.IContainer components;
        private MainView.MainView _main;
        private DevExpress.LookAndFeel.DefaultLookAndFeel _defaultLookAndFeel;

        public MainFormView()
        {
            InitializeComponent();
            Icon = Garvanex.Controls.UiGlobals.DefaultDialogIcon;

            Garvanex.Infrastructure.Tools.Tools.ParseControl(this);

            _viewModel = new MainFormViewModel();
            _main.ViewModel = new MainView.MainViewModel();

            Load += MainFormView_Load;
            Closed += MainFormView_Closed;
        }

        /// <summary>
        /// The view model is fixed at construction; assignments are ignored.
        /// </summary>
        public object ViewModel
        {
            get { return _viewModel; }
            set
            {
                // ignore
            }
        }

        private void MainFormView_Closed(object sender, EventArgs e)
        {
            // Removes the handler added in Load, so the two must stay paired.
            Globals.Events.RefreshRequested -= Events_RefreshRequested;

            // Disposes the child view model created in the constructor and detaches it from the
            // view.
            if (_main.MainViewModel != null)
                _main.MainViewModel.Dispose();

            _main.ViewModel = null;
        }

        private void MainFormView_Load(object sender, EventArgs e)
        {
            ControlBindings.AddBinding<MainFormView, string, MainFormViewModel, string>(
                this, x => x.Text, 
                (MainFormViewModel)ViewModel, x => x.Text, 
                null, null, DataSourceUpdateMode.OnPropertyChanged);

            // With no saved restore state, the window opens maximized.
            if (!WindowRestoreState.IsSet)
                WindowState = FormWindowState.Maximized;

            Globals.Events.RefreshRequested += Events_RefreshRequested;
        }

        private void Events_RefreshRequested(object sender, EventArgs e)
        {
            MainFormViewModel mainFormViewModel = (MainFormViewModel)ViewModel;
            mainFormViewModel.UpdateState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the skin and resources and binds WindowRestoreState to the
        /// MainFormRestoreWindowState setting in OnPropertyChanged mode, so changes to the window
        /// state are written back to the setting.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormView));
            _defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel();
            _main = new MainView.MainView();
            SuspendLayout();

            _defaultLookAndFeel.LookAndFeel.SkinName = "GARVANEX Default";

            resources.ApplyResources(_main, "_main");
            _main.Name = "_main";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_main);
            DataBindings.Add(new System.Windows.Forms.Binding("WindowRestoreState", Settings.Default, "MainFormRestoreWindowState", true, DataSourceUpdateMode.OnPropertyChanged));
            DoubleBuffered = true;
            Name = "MainFormView";
            WindowRestoreState = Settings.Default.MainFormRestoreWindowState;
            ResumeLayout(false);
        }
    }
}
