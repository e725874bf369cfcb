using System.Windows.Forms;
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Shows a <see cref="LimitiationViewModel"/>: the caption above the content.
    /// </summary>
    public class LimitiationView : GarvanexXtraView
    {
        private Label _caption;
        private Label _content;

        public LimitiationView()
        {
            InitializeComponent();
            ViewModelType = typeof(LimitiationViewModel);
        }

        private LimitiationViewModel LimitiationViewModel
        {
            get { return (LimitiationViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _caption.Text = LimitiationViewModel.Caption;
            _content.Text = LimitiationViewModel.Content;
        }

        protected override void UnbindViewModel()
        {
            _caption.Text = string.Empty;
            _content.Text = string.Empty;
        }

        private void InitializeComponent()
        {
            _caption = new Label();
            _content = new Label();
            SuspendLayout();
            _caption.Dock = DockStyle.Top;
            _caption.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
            _caption.Height = 24;
            _caption.Name = "_caption";
            _content.Dock = DockStyle.Fill;
            _content.Name = "_content";
            Controls.Add(_content);
            Controls.Add(_caption);
            Name = "LimitiationView";
            Size = new System.Drawing.Size(400, 120);
            ResumeLayout(false);
        }
    }
}
