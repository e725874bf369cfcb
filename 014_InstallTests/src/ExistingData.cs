/*
 * Base types for detecting an existing installation's configuration and license.
 * ExistingData.Detect builds both through virtual factory methods, then runs each one's Detect on
 * the same folder; CmsExistingData swaps in the CMS implementations. The base
 * ExistingConfiguration and ExistingLicense detect nothing, so their flags stay false and their
 * strings stay null.
 */
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    public class ExistingData
    {
        public ExistingConfiguration Configuration { get; private set; }
        public ExistingLicense License { get; private set; }

        protected ExistingData() { }

        /// <summary>
        /// New instances are created on every call, so a previous call's results are replaced
        /// rather than updated. A factory that returns null makes that part be skipped.
        /// </summary>
        public void Detect(string programDataFolder, PackageInfo info)
        {
            Configuration = CreateConfiguration();
            License = CreateLicense();

            if (Configuration != null)
                Configuration.Detect(programDataFolder, info);

            if (License != null)
                License.Detect(programDataFolder, info);
        }

        protected virtual ExistingConfiguration CreateConfiguration()
        {
            return new ExistingConfiguration();
        }

        protected virtual ExistingLicense CreateLicense()
        {
            return new ExistingLicense();
        }
    }

    public class CmsExistingData : ExistingData
    {
        protected override ExistingConfiguration CreateConfiguration()
        {
            return new CmsExistingConfiguration();
        }

        protected override ExistingLicense CreateLicense()
        {
            return new CmsExistingLicense();
        }
    }

    public class ExistingConfiguration
    {
        public string Caption { get; protected set; }
        public string Info { get; protected set; }
        public bool IsDetected { get; protected set; }
        public bool IsValid { get; protected set; }

        public virtual void Detect(string path, PackageInfo info) { }
        public virtual void Update() { }
    }
}
