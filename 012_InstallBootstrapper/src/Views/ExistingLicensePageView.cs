/*
 * Shows what the wizard found about a license already on the machine and lets the user ignore it,
 * writing the check box to IgnoreExistingLicense unless a refresh is running. The title is the
 * wizard's current step caption rather than a resource text.
 */
using System.Windows.Forms;

using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.Views
{
    /// <summary>
    /// A license found on the machine: what it holds, and whether the installation ignores it. A
    /// license that cannot be used is always ignored.
    /// </summary>
    public class ExistingLicensePageView : SetupPageView
    {
        private readonly Label _info;
        private readonly CheckBox _ignore;

        public ExistingLicensePageView()
        {
            _info = new Label {Name = "_info", Dock = DockStyle.Fill};
            _ignore = new CheckBox {Name = "_ignore", Dock = DockStyle.Bottom, Height = 32, Text = Resources.SetupWizardPage_ExistingLicense_Ignore};
            _ignore.CheckedChanged += (s, e) =>
                {
                    if (!IsRefreshing && ViewModel != null)
                        SetupWizardViewModel.IgnoreExistingLicense = _ignore.Checked;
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
            _info.Text = SetupWizardViewModel.ExistingLicenseInformation;
            _ignore.Checked = SetupWizardViewModel.IgnoreExistingLicense;
            // The box is enabled only while UseExistingLicenseCommand can execute with true;
            // otherwise it is greyed and stays at whatever IgnoreExistingLicense holds.
            _ignore.Enabled = SetupWizardViewModel.UseExistingLicenseCommand.CanExecute(true);
        }
    }
}
