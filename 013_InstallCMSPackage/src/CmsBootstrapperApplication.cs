using Install.Bootstrapper;
using Install.CMSPackage;
using Install.Tests;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

[assembly: BootstrapperApplication(typeof(CmsBootstrapperApplication))]

namespace Install.CMSPackage
{
    /// <summary>
    /// The bootstrapper application of the CMS bundle: its wizard, and the license and server
    /// configuration it looks for on the machine.
    /// </summary>
    public class CmsBootstrapperApplication : DvrBootstrapperApplication
    {
        /// <summary>
        /// True when the bundle installs the client alone (the bundle variable CLIENTONLY is
        /// nonzero); no server service is started then.
        /// </summary>
        public bool GetIsClientOnly()
        {
            return Engine.NumericVariables.Contains("CLIENTONLY") && Engine.NumericVariables["CLIENTONLY"] != 0;
        }

        protected override SetupWizardViewModel CreateWizard()
        {
            return new CmsSetupWizardViewModel(this);
        }

        protected override ExistingData CreateExistingData()
        {
            return new CmsExistingData();
        }
    }
}
