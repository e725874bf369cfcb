/*
 * Edit page for a global event's title: one text box inside a table layout, bound two-way to
 * GlobalEventDetailViewModel.Title, with that view model's validation errors shown beside the
 * editor. The view model must be assigned through ViewModel before the control loads, since OnLoad
 * binds to the stored instance and attaches the error manager to it.
 */
namespace Garvanex.Shell.Views.DetailViews.GlobalEvent {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using Garvanex.Controls.Helpers;
    using Garvanex.Controls.Layouts;
    using Garvanex.Controls.UserControls;

    public class GlobalEventDetailView : DetailPageView {
        private GlobalEventDetailViewModel _viewModel;
        private IContainer components;
        private GarvanexTableLayoutPanel _innerTableLayoutPanel;
        private GarvanexTextBox _titleDetailedTextbox;

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalEventDetailView"/> class.
        /// </summary>
        public GlobalEventDetailView() {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public override object ViewModel {
            get { return _viewModel; }
            // The setter casts, so assigning any other type throws InvalidCastException, while
            // null passes the cast.
            set { _viewModel = (GlobalEventDetailViewModel)value; }
        }

        protected override void OnLoad(EventArgs e) {
            // The designer has no view model to bind, so loading stops here in design mode.
            if (DesignMode) {
                return;
            }
            base.OnLoad(e);

            BindViewModel();

            var errorManager = new DxPropertyErrorManager(this) {DataSource = _viewModel};
            DxBiningUtils.SetupErrorProvider(_titleDetailedTextbox.TextEdit, errorManager);
        }

        private void BindViewModel() {
            // OnPropertyChanged pushes each edit into Title as the user types, so its non-blank
            // rule is re-checked without leaving the field.
            ControlBindings.AddBinding(_titleDetailedTextbox.TextEdit, x => x.Text, _viewModel, x => x.Title, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(GlobalEventDetailView));
            _innerTableLayoutPanel = new GarvanexTableLayoutPanel();
            _titleDetailedTextbox = new GarvanexTextBox();
            ((ISupportInitialize)Panel).BeginInit();
            Panel.SuspendLayout();
            ScrollableControl.SuspendLayout();
            _innerTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(Panel, "Panel");
            Panel.Controls.Add(_innerTableLayoutPanel);
            resources.ApplyResources(ScrollableControl, "ScrollableControl");
            resources.ApplyResources(_innerTableLayoutPanel, "_innerTableLayoutPanel");
            _innerTableLayoutPanel.Controls.Add(_titleDetailedTextbox, 0, 0);
            _innerTableLayoutPanel.Name = "_innerTableLayoutPanel";
            resources.ApplyResources(_titleDetailedTextbox, "_titleDetailedTextbox");
            _titleDetailedTextbox.EditMaximumSize = new Size(380, 0);
            _titleDetailedTextbox.Name = "_titleDetailedTextbox";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "GlobalEventDetailView";
            ((ISupportInitialize)Panel).EndInit();
            Panel.ResumeLayout(false);
            Panel.PerformLayout();
            ScrollableControl.ResumeLayout(false);
            ScrollableControl.PerformLayout();
            _innerTableLayoutPanel.ResumeLayout(false);
            _innerTableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
