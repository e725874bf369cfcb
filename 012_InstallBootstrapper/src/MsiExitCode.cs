namespace Install.Bootstrapper
{
    /// <summary>
    /// The exit codes of Windows Installer that the setup wizard ends with. An engine status that
    /// is none of these (an HRESULT) is kept as its number.
    /// </summary>
    public enum MsiExitCode
    {
        ERROR_SUCCESS = 0,
        ERROR_INSTALL_USEREXIT = 1602,
        ERROR_INSTALL_FAILURE = 1603,
        ERROR_PRODUCT_UNINSTALLED = 1614,
        ERROR_INSTALL_PLATFORM_UNSUPPORTED = 1633,
        ERROR_PRODUCT_VERSION = 1638,
        ERROR_SUCCESS_REBOOT_INITIATED = 1641,
        ERROR_SUCCESS_REBOOT_REQUIRED = 3010
    }
}
