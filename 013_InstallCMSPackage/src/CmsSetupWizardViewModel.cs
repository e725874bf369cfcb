/*
 * Copies the wizard's choices into the installer engine's string and numeric variables and
 * overrides two base wizard hooks: the message shown when another OEM package is installed, and
 * the answer to a license check. FlushValues writes the folder, the locales and the keep/ignore
 * flags. STARTSERVICES comes from an existing bootstrapper variable when one is present. Otherwise
 * it is derived, and client-only installs leave it unset.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvanex.Controls;
using System.ServiceProcess;
using System.ServiceModel;
using Garvanex.Infrastructure.Bindings;
using System.Windows.Forms;

namespace Install.CMSPackage
{
    public class CmsSetupWizardViewModel : Install.Bootstrapper.SetupWizardViewModel
    {
        /// <summary>
        /// Kept as the derived type so Variables, GetIsClientOnly and the package info stay
        /// reachable; the base class receives the same object.
        /// </summary>
        private readonly CmsBootstrapperApplication _ba;

        public CmsSetupWizardViewModel(CmsBootstrapperApplication ba)
            : base(ba)
        {
            _ba = ba;
        }

        public override void FlushValues()
        {
            _ba.Engine.StringVariables["INSTALLFOLDER"] = this.InstallFolder;
            _ba.Engine.NumericVariables["INSTALLLOCALE"] = (long)InstallLocale;
            _ba.Engine.NumericVariables["LOCALE"] = (long)Locale;
            _ba.Engine.NumericVariables["KEEPLICENSE"] = this.KeepLicense ? 1 : 0;
            _ba.Engine.NumericVariables["KEEPCONFIGURATION"] = this.KeepConfiguration ? 1 : 0;
            // IGNORELICENSE is 0 only when the existing license is usable and the user has not
            // chosen to ignore it. For example, a usable license with IgnoreExistingLicense false
            // gives 0, and every other combination gives 1.
            _ba.Engine.NumericVariables["IGNORELICENSE"] = (CanExecuteUseExistingLicenseCommand(true) && !this.IgnoreExistingLicense) ? 0 : 1;
            _ba.Engine.NumericVariables["IGNORECONFIGURATION"] = (CanExecuteUseExistingConfigurationCommand(true) && !this.IgnoreExistingConfiguration) ? 0 : 1;

            object startServices;
            // An existing value takes precedence and is unboxed as long, so a boxed value of
            // another type throws InvalidCastException.
            if (_ba.Variables.TryGetValue("STARTSERVICES", out startServices))
                _ba.Engine.NumericVariables["STARTSERVICES"] = (long)startServices;
            else
            {
                // Services start only when the existing configuration is reused, which is the same
                // condition that sets IGNORECONFIGURATION to 0.
                if (!_ba.GetIsClientOnly())
                    _ba.Engine.NumericVariables["STARTSERVICES"] = (CanExecuteUseExistingConfigurationCommand(true) && !this.IgnoreExistingConfiguration) ? 1 : 0;
            }
        }

        protected override string GetAnotherOemIsInstalledMessage()
        {
            // An ordinal, case-insensitive match on one specific edition selects a message that
            // names the installed package's edition. Any other edition falls back to the base
            // message.
            if (string.Compare(_ba.PackageInfo.Edition, "Privaza CORTROL", StringComparison.OrdinalIgnoreCase) == 0)
                return UiGlobals.ToUi(string.Format(Install.Bootstrapper.Properties.Resources.SetupWizardViewModel_Message_AnotherOemInstalled_Format2, _ba.InstalledPackageInfo.Edition));
            else
                return base.GetAnotherOemIsInstalledMessage();
        }

        protected override bool OnCheckLicense()
        {
            var result = DialogUtils.ShowConfirmation("Incompatible license", "Your license subscription has run out and your license will not operate for this software version. You can purchase a subscription upgrade in order to use this version, or you can continue using an older version without any additional fees. Press Yes, if you have already purchased or are going to obtain a subscription upgrade: after the installation is completed, run the software activation and choose the license upgrade option to renew the license details. Press No to exit installation and continue using the older version.", "Warning", MessageBoxIcon.Exclamation, null);
            // Only Yes returns true; closing the dialog or pressing No gives false.
            return result == DialogResult.Yes;
        }
    }
}
