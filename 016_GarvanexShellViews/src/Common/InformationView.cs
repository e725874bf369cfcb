/*
 * Shows a bold caption above a content text. Both are copied from the view model on binding and
 * blanked on unbinding; they are set only at that moment, so they are not refreshed while bound.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Shows a <see cref="InformationViewModel"/>: the caption above the content.
    /// </summary>
    public class InformationView : GarvanexXtraView
    {
        private Label _caption;
        private Label _content;

        public InformationView()
        {
            InitializeComponent();
            // A derived view such as LimitiationView sets this again in its own constructor, which
            // runs after this one.
            ViewModelType = typeof(InformationViewModel);
        }

        private InformationViewModel InformationViewModel
        {
            get { return (InformationViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _caption.Text = InformationViewModel.Caption;
            _content.Text = InformationViewModel.Content;
        }

        protected override void UnbindViewModel()
        {
            _caption.Text = string.Empty;
            _content.Text = string.Empty;
        }

        /// <summary>
        /// _content is added before _caption, so the Top caption is docked first and the Fill
        /// content takes the remaining space.
        /// </summary>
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
            Name = "InformationView";
            Size = new System.Drawing.Size(400, 120);
            ResumeLayout(false);
        }
    }
}
