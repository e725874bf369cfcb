/*
 * Shows the license agreement file named by the wizard and an accept box whose state is written to
 * IsLicenseAgreementAccepted unless a refresh is running.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.Views
{
    /// <summary>The license agreement (LicenseAgreement.rtf beside the application) and its acceptance.</summary>
    public class LicenseAgreementPageView : SetupPageView
    {
        private readonly RichTextBox _agreement;
        private readonly CheckBox _accept;
        /// <summary>
        /// The file name last loaded; comparing against it means a refresh reloads the text only
        /// when the wizard names another file, not on every property change.
        /// </summary>
        private string _loadedFile;

        public LicenseAgreementPageView()
        {
            _agreement = new RichTextBox {Name = "_agreement", Dock = DockStyle.Fill, ReadOnly = true};
            _accept = new CheckBox {Name = "_accept", Dock = DockStyle.Bottom, Height = 32, Text = Resources.SetupWizardPage_LicenseAgreement_Accept};
            _accept.CheckedChanged += (s, e) =>
                {
                    if (!IsRefreshing && ViewModel != null)
                        SetupWizardViewModel.IsLicenseAgreementAccepted = _accept.Checked;
                };
            Content.Controls.Add(_agreement);
            Content.Controls.Add(_accept);
        }

        protected override void RefreshContent()
        {
            string fileName = SetupWizardViewModel.LicenseAgreementFilename;
            if (fileName != _loadedFile)
            {
                _loadedFile = fileName;
                // Cleared before the existence check, so a missing file leaves the box empty
                // rather than showing the previous agreement.
                _agreement.Clear();
                if (File.Exists(fileName))
                {
                    try
                    {
                        _agreement.LoadFile(fileName, RichTextBoxStreamType.RichText);
                    }
                    catch (Exception)
                    {
                        // When the file cannot be loaded as rich text, its raw contents are shown
                        // as plain text instead.
                        _agreement.Text = File.ReadAllText(fileName);
                    }
                }
            }
            _accept.Checked = SetupWizardViewModel.IsLicenseAgreementAccepted;
        }
    }
}
