namespace Install.Tests
{
    /// <summary>
    /// Wrapper for the cms version defines. Should be used in Defines, but defines implementation inside per setup is questionable.
    /// So just wrap it in this simple class until wider refactoring is done.
    /// </summary>
    public static class InstallationDefines
    {
        /// <summary>
        /// An upgrade across OEM packages is allowed for exactly one pair. Every other pair returns
        /// false, including null values, which go to the default case.
        /// </summary>
        public static bool CrossOEMUpgradeAllowed(string InstalledPackage, string Package)
        {
            switch (Package)
            {
                case "Ralsavel":
                    switch (InstalledPackage)
                    {
                        case "ObdaLor View Pro":
                            return true;
                        default:
			    return false;
                    }
                default:
                    return false;
            }
        }
    }
}
