/*
 * Generic title-only detail page for any IResource type: a flow layout holds one captioned text
 * box bound to DefaultDetailPageViewModel<T>.Title, and that view model's validation errors are
 * shown on the editor. The constructor creates its own view model, so the page works without one
 * being assigned, though a caller can replace it through ViewModel before load.
 */
namespace Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail {
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using CentralServer;
    using Garvanex.Controls.Controls;
    using Garvanex.Controls.Helpers;
    using Garvanex.Controls.Layouts;
    using Garvanex.Controls.UserControls;
    using Garvanex.Infrastructure.Annotations;

    [UsedImplicitly]
    public class DefaultDetailView<T> : DetailPageView where T : IResource {
        private DefaultDetailPageViewModel<T> _viewModel;
        private IContainer components;
        private GarvanexFlowLayoutPanel _flowLayoutPanel;
        private GarvanexTextBox _titleDetailedTextbox;

        public DefaultDetailView() {
            InitializeComponent();
            // This runs after InitializeComponent, so the localized description replaces the fixed
            // text set there.
            Description = Properties.Resources.DefaultDetailView_Description;
            _viewModel = new DefaultDetailPageViewModel<T>();
        }

        [Localizable(true), UsedImplicitly]
        public string Description {
            get { return _titleDetailedTextbox.Description; }
            set { _titleDetailedTextbox.Description = value; }
        }

        public override object ViewModel {
            get { return _viewModel; }
            set { _viewModel = (DefaultDetailPageViewModel<T>)value; }
        }

        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);

            BindViewModel();

            // The error manager reads from the instance that ViewModel returns at load time, which
            // is the same one bound just above.
            var propertyErrorManager = new DxPropertyErrorManager(this) {DataSource = ViewModel};
            DxBiningUtils.SetupErrorProvider(_titleDetailedTextbox.TextEdit, propertyErrorManager);
        }

        private void BindViewModel() {
            Expression<System.Func<GarvanexTextEdit, string>> textEditExpression = x => x.Text;
            ControlBindings.AddBinding(_titleDetailedTextbox.TextEdit, textEditExpression, _viewModel, x => x.Title, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box docks to the top with a 400 pixel minimum width. The flow panel stacks its
        /// children top-down without wrapping and scrolls when they overflow.
        /// </summary>
        private void InitializeComponent() {
            _titleDetailedTextbox = new GarvanexTextBox();
            _flowLayoutPanel = new GarvanexFlowLayoutPanel();
            ((ISupportInitialize)Panel).BeginInit();
            Panel.SuspendLayout();
            ScrollableControl.SuspendLayout();
            _flowLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // Panel
            // 
            Panel.AutoSize = true;
            Panel.Controls.Add(_flowLayoutPanel);
            Panel.Size = new Size(420, 100);
            // 
            // ScrollableControl
            // 
            ScrollableControl.Size = new Size(808, 499);
            // 
            // _titleDetailedTextbox
            // 
            _titleDetailedTextbox.AutoSize = true;
            _titleDetailedTextbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _titleDetailedTextbox.Caption = "Title";
            _titleDetailedTextbox.Description = "Title as seen by others";
            _titleDetailedTextbox.Dock = DockStyle.Top;
            _titleDetailedTextbox.EditMaximumSize = new Size(0, 0);
            _titleDetailedTextbox.Location = new Point(0, 0);
            _titleDetailedTextbox.Margin = new Padding(0);
            _titleDetailedTextbox.MinimumSize = new Size(400, 0);
            _titleDetailedTextbox.Name = "_titleDetailedTextbox";
            _titleDetailedTextbox.Size = new Size(400, 77);
            _titleDetailedTextbox.TabIndex = 0;
            // 
            // _flowLayoutPanel
            // 
            _flowLayoutPanel.AutoScroll = true;
            _flowLayoutPanel.AutoSize = true;
            _flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _flowLayoutPanel.Controls.Add(_titleDetailedTextbox);
            _flowLayoutPanel.Dock = DockStyle.Fill;
            _flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            _flowLayoutPanel.Location = new Point(10, 10);
            _flowLayoutPanel.Margin = new Padding(0);
            _flowLayoutPanel.Name = "_flowLayoutPanel";
            _flowLayoutPanel.Size = new Size(400, 80);
            _flowLayoutPanel.TabIndex = 3;
            _flowLayoutPanel.WrapContents = false;
            // 
            // DefaultDetailView
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Name = "DefaultDetailView";
            Size = new Size(808, 499);
            ((ISupportInitialize)Panel).EndInit();
            Panel.ResumeLayout(false);
            Panel.PerformLayout();
            ScrollableControl.ResumeLayout(false);
            ScrollableControl.PerformLayout();
            _flowLayoutPanel.ResumeLayout(false);
            _flowLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
