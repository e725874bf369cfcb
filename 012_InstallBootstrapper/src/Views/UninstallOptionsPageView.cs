/*
 * Lets the user choose whether removal keeps the license and the configuration, mirroring
 * KeepLicense and KeepConfiguration both ways. The handlers skip writing while a refresh copies
 * values in, so the refresh does not echo them back.
 */
using System.Windows.Forms;

using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.Views
{
    /// <summary>Whether removing the product keeps its license and its configuration.</summary>
    public class UninstallOptionsPageView : SetupPageView
    {
        private readonly Label _text;
        private readonly CheckBox _keepLicense;
        private readonly CheckBox _keepConfiguration;

        public UninstallOptionsPageView()
        {
            _text = new Label {Name = "_text", Dock = DockStyle.Top, Height = 32};
            _keepLicense = new CheckBox {Name = "_keepLicense", Dock = DockStyle.Top, Height = 28, Text = Resources.SetupWizardPage_UninstallOptions_KeepLicense};
            _keepConfiguration = new CheckBox {Name = "_keepConfiguration", Dock = DockStyle.Top, Height = 28, Text = Resources.SetupWizardPage_UninstallOptions_KeepConfiguration};
            _keepLicense.CheckedChanged += (s, e) =>
                {
                    if (!IsRefreshing && ViewModel != null)
                        SetupWizardViewModel.KeepLicense = _keepLicense.Checked;
                };
            _keepConfiguration.CheckedChanged += (s, e) =>
                {
                    if (!IsRefreshing && ViewModel != null)
                        SetupWizardViewModel.KeepConfiguration = _keepConfiguration.Checked;
                };
            // All three are docked to the top and added in reverse, so the text shows first, then
            // the license box, then the configuration box.
            Content.Controls.Add(_keepConfiguration);
            Content.Controls.Add(_keepLicense);
            Content.Controls.Add(_text);
        }

        protected override void RefreshContent()
        {
            // The text comes from the resource key built from this page's kind and the part Text.
            _text.Text = GetPageText("Text");
            _keepLicense.Checked = SetupWizardViewModel.KeepLicense;
            _keepConfiguration.Checked = SetupWizardViewModel.KeepConfiguration;
        }
    }
}
