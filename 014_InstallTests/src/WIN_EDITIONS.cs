/*
 * Reports which Windows edition the machine runs by chaining two kernel32 calls and a static
 * lookup table. Identify fills an OsVersionInfoEx through GetVersionEx, passes its major, minor
 * and service pack numbers to GetProductInfo to get a numeric product code, and hands that code to
 * Lookup. Lookup scans the table and returns the matching row's symbolic name and description
 * joined by a space, or an empty string when no row matches. The table is the only shared state
 * and nothing here changes it after initialization.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

//Windows Editions => https://msdn.microsoft.com/en-us/library/windows/desktop/ms724358(v=vs.85).aspx

    public static class WIN_EDITIONS
    {
        /// <summary>
        /// Sequential layout keeps the fields in declaration order so the native call can write
        /// straight into them; the struct travels by ref so those writes reach the caller.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)] public struct OsVersionInfoEx { 
            /// <summary>
            /// Must hold the struct's byte size before the native call; Identify sets it from
            /// Marshal.SizeOf just before GetVersionEx.
            /// </summary>
            public int dwOSVersionInfoSize; 
            public uint dwMajorVersion; 
            public uint dwMinorVersion; 
            public uint dwBuildNumber;
            public uint dwPlatformId; 
            /// <summary>
            /// Marshalled as a fixed inline buffer of 128 characters rather than a pointer, so it
            /// counts toward the size Marshal.SizeOf reports for dwOSVersionInfoSize.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string szCSDVersion; 
            public ushort wServicePackMajor; 
            public ushort wServicePackMinor; 
            public ushort wSuiteMask; public byte wProductType; 
            public byte wReserved; 
        }
        
        /// <summary>
        /// A false return is turned into an exception by Identify, so a failed call never reaches
        /// the product lookup.
        /// </summary>
        [DllImport("kernel32")] public static extern bool GetVersionEx(ref OsVersionInfoEx osVersionInfoEx);

        /// <summary>
        /// The product code comes back through the out parameter; Identify reads only that
        /// parameter and passes whatever it holds to Lookup.
        /// </summary>
        [DllImport("kernel32.dll")] public static extern bool GetProductInfo( int dwOSMajorVersion, int dwOSMinorVersion, int dwSpMajorVersion, int dwSpMinorVersion, out int pdwReturnedProductType);
        
        /// <summary>
        /// Each row holds a boxed int code at index 0, a symbolic name at index 1 and a description
        /// at index 2. Lookup unboxes index 0 as int, so each code must stay an int literal or the
        /// cast throws InvalidCastException. Rows are not sorted by code, which is why Lookup scans
        /// every row in order.
        /// </summary>
        private static object[][] _array = new object[][]
        {
            new object[] { 0x00000006, "PRODUCT_BUSINESS", "Business" },
            new object[] { 0x00000010, "PRODUCT_BUSINESS_N", "Business N" },
            new object[] { 0x00000012, "PRODUCT_CLUSTER_SERVER", "HPC Edition" },
            new object[] { 0x00000040, "PRODUCT_CLUSTER_SERVER_V", "Server Hyper Core V" },
            new object[] { 0x00000065, "PRODUCT_CORE", "Windows 8" },
            new object[] { 0x00000062, "PRODUCT_CORE_N", "Windows 8 N" },
            new object[] { 0x00000063, "PRODUCT_CORE_COUNTRYSPECIFIC", "Windows 8 China" },
            new object[] { 0x00000064, "PRODUCT_CORE_SINGLELANGUAGE", "Windows 8 Single Language" },
            new object[] { 0x00000050, "PRODUCT_DATACENTER_EVALUATION_SERVER", "Server Datacenter (evaluation installation)" },
            new object[] { 0x00000008, "PRODUCT_DATACENTER_SERVER", "Server Datacenter (full installation)" },
            new object[] { 0x0000000C, "PRODUCT_DATACENTER_SERVER_CORE", "Server Datacenter (core installation)" },
            new object[] { 0x00000027, "PRODUCT_DATACENTER_SERVER_CORE_V", "Server Datacenter without Hyper-V (core installation)" },
            new object[] { 0x00000025, "PRODUCT_DATACENTER_SERVER_V", "Server Datacenter without Hyper-V (full installation)" },
            new object[] { 0x00000004, "PRODUCT_ENTERPRISE", "Enterprise" },
            new object[] { 0x00000046, "PRODUCT_ENTERPRISE_E", "Not supported" },
            new object[] { 0x00000054, "PRODUCT_ENTERPRISE_N_EVALUATION", "Enterprise N (evaluation installation)" },
            new object[] { 0x0000001B, "PRODUCT_ENTERPRISE_N", "Enterprise N" },
            new object[] { 0x00000048, "PRODUCT_ENTERPRISE_EVALUATION", "Server Enterprise (evaluation installation)" },
            new object[] { 0x0000000A, "PRODUCT_ENTERPRISE_SERVER", "Server Enterprise (full installation)" },
            new object[] { 0x0000000E, "PRODUCT_ENTERPRISE_SERVER_CORE", "Server Enterprise (core installation)" },
            new object[] { 0x00000029, "PRODUCT_ENTERPRISE_SERVER_CORE_V", "Server Enterprise without Hyper-V (core installation)" },
            new object[] { 0x0000000F, "PRODUCT_ENTERPRISE_SERVER_IA64", "Server Enterprise for Itanium-based Systems" },
            new object[] { 0x00000026, "PRODUCT_ENTERPRISE_SERVER_V", "Server Enterprise without Hyper-V (full installation)" },
            new object[] { 0x0000003B, "PRODUCT_ESSENTIALBUSINESS_SERVER_MGMT", "Windows Essential Server Solution Management" },
            new object[] { 0x0000003C, "PRODUCT_ESSENTIALBUSINESS_SERVER_ADDL", "Windows Essential Server Solution Additional" },
            new object[] { 0x0000003D, "PRODUCT_ESSENTIALBUSINESS_SERVER_MGMTSVC", "Windows Essential Server Solution Management SVC" },
            new object[] { 0x0000003E, "PRODUCT_ESSENTIALBUSINESS_SERVER_ADDLSVC", "Windows Essential Server Solution Additional SVC" },
            new object[] { 0x00000002, "PRODUCT_HOME_BASIC", "Home Basic" },
            new object[] { 0x00000043, "PRODUCT_HOME_BASIC_E", "Not supported" },
            new object[] { 0x00000005, "PRODUCT_HOME_BASIC_N", "Home Basic N" },
            new object[] { 0x00000003, "PRODUCT_HOME_PREMIUM", "Home Premium" },
            new object[] { 0x00000044, "PRODUCT_HOME_PREMIUM_E", "Not supported" },
            new object[] { 0x0000001A, "PRODUCT_HOME_PREMIUM_N", "Home Premium N" },
            new object[] { 0x00000022, "PRODUCT_HOME_PREMIUM_SERVER", "Windows Home Server 2011" },
            new object[] { 0x00000013, "PRODUCT_HOME_SERVER", "Windows Storage Server 2008 R2 Essentials" },
            new object[] { 0x0000002A, "PRODUCT_HYPERV", "Microsoft Hyper-V Server" },
            new object[] { 0x0000001E, "PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT", "Windows Essential Business Server Management Server" },
            new object[] { 0x00000020, "PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING", "Windows Essential Business Server Messaging Server" },
            new object[] { 0x0000001F, "PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY", "Windows Essential Business Server Security Server" },
            new object[] { 0x0000004C, "PRODUCT_MULTIPOINT_STANDARD_SERVER", "Windows MultiPoint Server Standard (full installation)" },
            new object[] { 0x0000004D, "PRODUCT_MULTIPOINT_PREMIUM_SERVER", "Windows MultiPoint Server Premium (full installation)" },
            new object[] { 0x00000030, "PRODUCT_PROFESSIONAL", "Professional" },
            new object[] { 0x00000045, "PRODUCT_PROFESSIONAL_E", "Not supported" },
            new object[] { 0x00000031, "PRODUCT_PROFESSIONAL_N", "Professional N" },
            new object[] { 0x00000067, "PRODUCT_PROFESSIONAL_WMC", "Professional with Media Center" },
            new object[] { 0x00000036, "PRODUCT_SB_SOLUTION_SERVER_EM", "Server For SB Solutions EM" },
            new object[] { 0x00000033, "PRODUCT_SERVER_FOR_SB_SOLUTIONS", "Server For SB Solutions" },
            new object[] { 0x00000037, "PRODUCT_SERVER_FOR_SB_SOLUTIONS_EM", "Server For SB Solutions EM" },
            new object[] { 0x00000018, "PRODUCT_SERVER_FOR_SMALLBUSINESS", "Windows Server 2008 for Windows Essential Server Solutions" },
            new object[] { 0x00000023, "PRODUCT_SERVER_FOR_SMALLBUSINESS_V", "Windows Server 2008 without Hyper-V for Windows Essential Server Solutions" },
            new object[] { 0x00000021, "PRODUCT_SERVER_FOUNDATION", "Server Foundation" },
            new object[] { 0x00000032, "PRODUCT_SB_SOLUTION_SERVER", "Windows Small Business Server 2011 Essentials" },
            new object[] { 0x00000009, "PRODUCT_SMALLBUSINESS_SERVER", "Windows Small Business Server" },
            new object[] { 0x00000019, "PRODUCT_SMALLBUSINESS_SERVER_PREMIUM", "Small Business Server Premium" },
            new object[] { 0x0000003F, "PRODUCT_SMALLBUSINESS_SERVER_PREMIUM_CORE", "Small Business Server Premium (core installation)" },
            new object[] { 0x00000038, "PRODUCT_SOLUTION_EMBEDDEDSERVER", "Windows MultiPoint Server" },
            new object[] { 0x0000004F, "PRODUCT_STANDARD_EVALUATION_SERVER", "Server Standard (evaluation installation)" },
            new object[] { 0x00000007, "PRODUCT_STANDARD_SERVER", "Server Standard" },
            new object[] { 0x0000000D, "PRODUCT_STANDARD_SERVER_CORE", "Server Standard (core installation)" },
            new object[] { 0x00000024, "PRODUCT_STANDARD_SERVER_V", "Server Standard without Hyper-V" },
            new object[] { 0x00000028, "PRODUCT_STANDARD_SERVER_CORE_V", "Server Standard without Hyper-V (core installation)" },
            new object[] { 0x00000034, "PRODUCT_STANDARD_SERVER_SOLUTIONS", "Server Solutions Premium" },
            new object[] { 0x00000035, "PRODUCT_STANDARD_SERVER_SOLUTIONS_CORE", "Server Solutions Premium (core installation)" },
            new object[] { 0x0000000B, "PRODUCT_STARTER", "Starter" },
            new object[] { 0x00000042, "PRODUCT_STARTER_E", "Not supported" },
            new object[] { 0x0000002F, "PRODUCT_STARTER_N", "Starter N" },
            new object[] { 0x00000017, "PRODUCT_STORAGE_ENTERPRISE_SERVER", "Storage Server Enterprise" },
            new object[] { 0x0000002E, "PRODUCT_STORAGE_ENTERPRISE_SERVER_CORE", "Storage Server Enterprise (core installation)" },
            new object[] { 0x00000014, "PRODUCT_STORAGE_EXPRESS_SERVER", "Storage Server Express" },
            new object[] { 0x0000002B, "PRODUCT_STORAGE_EXPRESS_SERVER_CORE", "Storage Server Express (core installation)" },
            new object[] { 0x00000060, "PRODUCT_STORAGE_STANDARD_EVALUATION_SERVER", "Storage Server Standard (evaluation installation)" },
            new object[] { 0x00000015, "PRODUCT_STORAGE_STANDARD_SERVER", "Storage Server Standard" },
            new object[] { 0x0000002C, "PRODUCT_STORAGE_STANDARD_SERVER_CORE", "Storage Server Standard (core installation)" },
            new object[] { 0x0000005F, "PRODUCT_STORAGE_WORKGROUP_EVALUATION_SERVER", "Storage Server Workgroup (evaluation installation)" },
            new object[] { 0x00000016, "PRODUCT_STORAGE_WORKGROUP_SERVER", "Storage Server Workgroup" },
            new object[] { 0x0000002D, "PRODUCT_STORAGE_WORKGROUP_SERVER_CORE", "Storage Server Workgroup (core installation)" },
            new object[] { 0x00000000, "PRODUCT_UNDEFINED", "An unknown product" },
            new object[] { 0x00000001, "PRODUCT_ULTIMATE", "Ultimate" },
            new object[] { 0x00000047, "PRODUCT_ULTIMATE_E", "Not supported" },
            new object[] { 0x0000001C, "PRODUCT_ULTIMATE_N", "Ultimate N" },
            new object[] { 0x00000011, "PRODUCT_WEB_SERVER", "Web Server (full installation)" }
        };

        /// <summary>
        /// Row count of the product table, re-read by Lookup as its loop bound on every pass.
        /// </summary>
        public static int Length() { return _array.Length; }

        /// <summary>
        /// Maps a product code to its label by linear search in declaration order. For example,
        /// 0x30 matches the PRODUCT_PROFESSIONAL row and yields "PRODUCT_PROFESSIONAL
        /// Professional"; a negative code matches no row and yields String.Empty rather than null.
        /// </summary>
        public static string Lookup(int id)
        {

            for (int v = 0; v < Length(); v++)
            {

               // Unboxes the stored code and compares by value; the first matching row ends the
               // search, so a later row with the same code would never be returned.
               if ((((int)_array[v][0]) == (id)))
               {
                   // Reads the symbolic name column, for example PRODUCT_BUSINESS for code 6.
                   String major_version = ((String)_array[v][1]);
                   // Reads the description column, for example "Business" for that same row.
                   String minor_version = ((String)_array[v][2]);

                   // Joins both columns with one space, so code 6 gives "PRODUCT_BUSINESS
                   // Business".
                   return String.Format("{0} {1}", major_version, minor_version);
               }

            }

            // Reached only after every row was compared without a match; an empty string, not
            // null, signals an unknown code.
            return String.Empty;
        }

        /// <summary>
        /// Queries the running OS and returns Lookup's label for its product code; throws when
        /// GetVersionEx fails and returns an empty string when the code has no row.
        /// </summary>
        public static String Identify()
        {
            // A new struct starts with every numeric field zero and szCSDVersion null until the
            // native call fills them.
            OsVersionInfoEx osVersionInfo = new OsVersionInfoEx();

            // Set before GetVersionEx runs because the native call reads this field to learn the
            // size of the buffer it was handed.
            osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(osVersionInfo);
            // A false return means the fields can't be relied on, so the method stops with a plain
            // Exception instead of looking up a product from zeroed values.
            if (!GetVersionEx(ref osVersionInfo))
                throw new Exception("Could not determine OS Version");

            // Starts at 0, which the table maps to "PRODUCT_UNDEFINED An unknown product", so if
            // the out value stays 0 the result names an unknown product rather than being empty.
            int productType = 0;
            // The unsigned major and minor numbers are cast to int and the ushort service pack
            // numbers widen implicitly; for example major 6, minor 1 and service pack 1.0 are
            // passed as 6, 1, 1, 0.
            GetProductInfo((int)osVersionInfo.dwMajorVersion, (int)osVersionInfo.dwMinorVersion, osVersionInfo.wServicePackMajor, osVersionInfo.wServicePackMinor, out productType);

            // The result is exactly Lookup's string for the code, so an unrecognized code surfaces
            // as String.Empty.
            return Lookup(productType);

        }

}
