/*
 * Shows a setup wizard from a WizardViewModel: header, description, one row per step, a text for
 * the current step's action, and three buttons. BindViewModel binds label texts and button
 * captions one way from the view model and ties the three buttons to its commands. It also builds
 * the step rows from Steps, each with a bound description. UnbindViewModel clears the bindings
 * first, then the rows, so no row keeps a binding once the view is unbound. Step rows are made
 * once per bind, from the Steps present at that time.
 */
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    /// <summary>
    /// Shows a setup wizard: its header and description, one row per step with the step's image,
    /// caption and current description, and the buttons that run the next step, start the client
    /// or leave the wizard.
    /// </summary>
    public class WizardView : GarvanexXtraView, IDialogView
    {
        private Label _header;
        private Label _description;
        private Label _stepsDescription;
        private FlowLayoutPanel _steps;
        private Label _currentStepActionDescription;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _executeNextStepButton;
        private GarvanexSimpleButton _launchClientButton;
        private GarvanexSimpleButton _exitButton;

        public WizardView()
        {
            InitializeComponent();
            ViewModelType = typeof(WizardViewModel);
        }

        /// <summary>
        /// A hard cast, so a view model of any other type makes every access throw.
        /// </summary>
        private WizardViewModel WizardViewModel
        {
            get { return (WizardViewModel)ViewModel; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return WizardViewModel; }
        }

        /// <summary>
        /// The next-step button is the accept button and the exit button the cancel button of the
        /// dialog that hosts this view.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return _executeNextStepButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _exitButton; }
        }

        protected override void BindViewModel()
        {
            var viewModel = WizardViewModel;
            // Never means these labels only show view model values; nothing is written back.
            ControlBindings.AddBinding(_header, x => x.Text, viewModel, x => x.Header, DataSourceUpdateMode.Never);
            ControlBindings.AddBinding(_description, x => x.Text, viewModel, x => x.Description, DataSourceUpdateMode.Never);
            ControlBindings.AddBinding(_stepsDescription, x => x.Text, viewModel, x => x.StepsDescription, DataSourceUpdateMode.Never);
            ControlBindings.AddBinding(_currentStepActionDescription, x => x.Text, viewModel, x => x.CurrentStepActionDescription, DataSourceUpdateMode.Never);
            ControlBindings.AddBinding(_executeNextStepButton, x => x.Text, viewModel, x => x.CurrentStepCommandText, DataSourceUpdateMode.Never);
            ControlBindings.AddBinding(_exitButton, x => x.Text, viewModel, x => x.ExitCommandText, DataSourceUpdateMode.Never);

            ControlBindings.AddCommandBinding(_executeNextStepButton, viewModel.ExecuteNextStepCommand);
            ControlBindings.AddCommandBinding(_launchClientButton, viewModel.LaunchClientCommand);
            ControlBindings.AddCommandBinding(_exitButton, viewModel.ExitCommand);

            // Rows are cleared before they are rebuilt, so binding twice does not duplicate them.
            _steps.Controls.Clear();
            foreach (var step in viewModel.Steps)
            {
                _steps.Controls.Add(CreateStepRow(step));
            }
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
            _steps.Controls.Clear();
        }

        private Control CreateStepRow(WizardStepViewModel step)
        {
            // A 40-pixel image column spans both rows, with the caption above the description; a
            // width of 520 fits inside the 556 pixels left by the view's 580 width and 12-pixel
            // padding.
            var row = new TableLayoutPanel { ColumnCount = 2, RowCount = 2, Width = 520, Height = 52, Margin = new Padding(0, 0, 0, 6) };
            row.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));
            row.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            var image = new PictureBox { Image = step.Image, Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom };
            var caption = new Label { Text = step.Caption, AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            // A maximum height of 0 leaves the height free, so the AutoSize label wraps at 470
            // pixels instead of running past the row.
            var description = new Label { AutoSize = true, MaximumSize = new Size(470, 0) };
            row.Controls.Add(image, 0, 0);
            row.SetRowSpan(image, 2);
            row.Controls.Add(caption, 1, 0);
            row.Controls.Add(description, 1, 1);
            // Only the description follows the step; image and caption are copied once, when the
            // row is made.
            ControlBindings.AddBinding(description, x => x.Text, step, x => x.Description, DataSourceUpdateMode.Never);
            return row;
        }

        /// <summary>
        /// Docking runs from the last added control to the first, so the Fill panel is added first
        /// to take the space left over. The header ends up on top, above the description and the
        /// steps text, and the button bar sits below the action text. In the right-to-left button
        /// bar the first added button is rightmost, so the order from left to right is next step,
        /// launch client, exit.
        /// </summary>
        private void InitializeComponent()
        {
            _header = new Label();
            _description = new Label();
            _stepsDescription = new Label();
            _steps = new FlowLayoutPanel();
            _currentStepActionDescription = new Label();
            _buttons = new FlowLayoutPanel();
            _executeNextStepButton = new GarvanexSimpleButton();
            _launchClientButton = new GarvanexSimpleButton();
            _exitButton = new GarvanexSimpleButton();
            _buttons.SuspendLayout();
            SuspendLayout();

            _header.Dock = DockStyle.Top;
            _header.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            _header.Height = 30;
            _header.Name = "_header";
            _description.Dock = DockStyle.Top;
            _description.Height = 48;
            _description.Name = "_description";
            _stepsDescription.Dock = DockStyle.Top;
            _stepsDescription.Height = 24;
            _stepsDescription.Name = "_stepsDescription";
            _steps.Dock = DockStyle.Fill;
            _steps.FlowDirection = FlowDirection.TopDown;
            _steps.WrapContents = false;
            _steps.AutoScroll = true;
            _steps.Name = "_steps";
            _currentStepActionDescription.Dock = DockStyle.Bottom;
            _currentStepActionDescription.Height = 40;
            _currentStepActionDescription.Name = "_currentStepActionDescription";

            _executeNextStepButton.Name = "_executeNextStepButton";
            _executeNextStepButton.Width = 200;
            _launchClientButton.Name = "_launchClientButton";
            _launchClientButton.Text = "Launch client";
            _launchClientButton.Width = 120;
            _exitButton.Name = "_exitButton";
            _exitButton.Width = 100;
            _buttons.Controls.Add(_exitButton);
            _buttons.Controls.Add(_launchClientButton);
            _buttons.Controls.Add(_executeNextStepButton);
            _buttons.Dock = DockStyle.Bottom;
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Height = 36;
            _buttons.Name = "_buttons";

            Controls.Add(_steps);
            Controls.Add(_stepsDescription);
            Controls.Add(_description);
            Controls.Add(_header);
            Controls.Add(_currentStepActionDescription);
            Controls.Add(_buttons);
            Name = "WizardView";
            Padding = new Padding(12);
            Size = new Size(580, 520);

            _buttons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
