using System;

namespace Garvanex.Infrastructure.Utililities
{
    public static class VersionExtensions
    {
        /// <summary>
        /// The version cut to its first fieldCount parts (1 to 4), e.g. 5.2.1.840 with 3 gives
        /// 5.2.1. Parts the version lacks count as 0.
        /// </summary>
        /// <summary>No version, or 0.0.</summary>
        public static bool IsEmpty(this Version version)
        {
            return version == null || version == new Version(0, 0);
        }

        public static Version NewVersion(this Version version, int fieldCount)
        {
            var parts = new[] { version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0) };
            switch (fieldCount)
            {
                case 1:
                    return new Version(parts[0], 0);
                case 2:
                    return new Version(parts[0], parts[1]);
                case 3:
                    return new Version(parts[0], parts[1], parts[2]);
                case 4:
                    return new Version(parts[0], parts[1], parts[2], parts[3]);
                default:
                    throw new ArgumentOutOfRangeException("fieldCount");
            }
        }
    }
}
