namespace Garvanex.Infrastructure.Setup
{
    /// <summary>
    /// The processor architecture a package is built for.
    /// </summary>
    public enum Platform
    {
        x86,
        x64
    }
}
