/*
 * Shows the about dialog for an AboutViewModel. The constructor builds the labels and the OK
 * button. BindViewModel copies the model's text into the labels once and ties OK to the model's
 * command, and UnbindViewModel clears that binding. The same OK button is returned as both the
 * accept button and the cancel button.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.MainView.About
{
    /// <summary>
    /// Shows an AboutViewModel: product name and versions, and an OK button.
    /// </summary>
    public class AboutView : GarvanexXtraView, IDialogView
    {
        private Label _product;
        private Label _clientVersion;
        private Label _serverVersion;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _ok;

        public AboutView()
        {
            InitializeComponent();
            ViewModelType = typeof(AboutViewModel);
        }

        private AboutViewModel AboutViewModel
        {
            get { return (AboutViewModel)ViewModel; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return AboutViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return _ok; }
        }

        public IButtonControl CancelButton
        {
            get { return _ok; }
        }

        protected override void BindViewModel()
        {
            var viewModel = AboutViewModel;
            _product.Text = viewModel.ProductName;
            _clientVersion.Text = "Console version: " + viewModel.ClientVersion;
            // When the model has no server version, which is the case without a connected session,
            // the line is left blank instead of showing the prefix with nothing after it.
            _serverVersion.Text = string.IsNullOrEmpty(viewModel.ServerVersion) ? string.Empty : "Server version: " + viewModel.ServerVersion;
            ControlBindings.AddCommandBinding(_ok, viewModel.OkCommand);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        /// <summary>
        /// The children are added in reverse of their on-screen order, because WinForms docks the
        /// last added control first. The buttons take the bottom edge, then the product, console
        /// and server lines stack down from the top.
        /// </summary>
        private void InitializeComponent()
        {
            _product = new Label();
            _clientVersion = new Label();
            _serverVersion = new Label();
            _buttons = new FlowLayoutPanel();
            _ok = new GarvanexSimpleButton();
            _buttons.SuspendLayout();
            SuspendLayout();

            _product.Dock = DockStyle.Top;
            _product.Font = new System.Drawing.Font(Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            _product.Height = 30;
            _product.Name = "_product";
            _clientVersion.Dock = DockStyle.Top;
            _clientVersion.Height = 22;
            _clientVersion.Name = "_clientVersion";
            _serverVersion.Dock = DockStyle.Top;
            _serverVersion.Height = 22;
            _serverVersion.Name = "_serverVersion";

            _ok.Name = "_ok";
            _ok.Text = "OK";
            _buttons.Controls.Add(_ok);
            _buttons.Dock = DockStyle.Bottom;
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Height = 34;
            _buttons.Name = "_buttons";

            Controls.Add(_serverVersion);
            Controls.Add(_clientVersion);
            Controls.Add(_product);
            Controls.Add(_buttons);
            Name = "AboutView";
            Padding = new Padding(12);
            Size = new System.Drawing.Size(380, 150);

            _buttons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
