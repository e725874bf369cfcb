using System.Windows.Forms;

using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.Views
{
    /// <summary>
    /// A configuration found on the machine: what was found, and whether the installation ignores
    /// it. A configuration that is not valid for an upgrade is always ignored.
    /// </summary>
    public class ExistingConfigurationPageView : SetupPageView
    {
        private readonly Label _info;
        private readonly CheckBox _ignore;

        public ExistingConfigurationPageView()
        {
            _info = new Label {Name = "_info", Dock = DockStyle.Fill};
            _ignore = new CheckBox {Name = "_ignore", Dock = DockStyle.Bottom, Height = 32, Text = Resources.SetupWizardPage_ExistingConfiguration_Ignore};
            _ignore.CheckedChanged += (s, e) =>
                {
                    if (!IsRefreshing && ViewModel != null)
                        SetupWizardViewModel.IgnoreExistingConfiguration = _ignore.Checked;
                };
            Content.Controls.Add(_info);
            Content.Controls.Add(_ignore);
        }

        protected override string GetTitle()
        {
            return SetupWizardViewModel.StepCaption;
        }

        protected override void RefreshContent()
        {
            _info.Text = SetupWizardViewModel.ExistingConfigurationInformation;
            _ignore.Checked = SetupWizardViewModel.IgnoreExistingConfiguration;
            _ignore.Enabled = SetupWizardViewModel.UseExistingConfigurationCommand.CanExecute(true);
        }
    }
}
