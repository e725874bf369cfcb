/*
 * Detects an existing license.dat in a folder and loads it through InstallHelpers.License. It
 * reports whether the license can run and is valid for the package being installed, along with
 * display text. The constructor fills Info with default values so the text exists before Detect
 * runs; Detect rebuilds it from the values read from the license.
 */
using System;
using System.IO;
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    public class CmsExistingLicense : ExistingLicense
    {
        const string LicenseFileName = "license.dat";

        PackageInfo InstallInfo;
        string LicensePath = "";
        /// <summary>
        /// These display strings keep their defaults unless the license loads with result 0.
        /// </summary>
        public string Channels = "0";

        public string ExpiryDate = "never";
        public string SupportExpiryDate = "never";
        public string Type = "unknown";


        public CmsExistingLicense()
        {
            Info = string.Join(Environment.NewLine,
                               string.Format("{0} server license file found", Type),
                               string.Format("Channels: {0}", Channels),
                               string.Format("Expiry date: {0}", ExpiryDate),
                               string.Format("End of support date: {0}", SupportExpiryDate));

            Caption = "Product license detected";

        }

        public override void Detect(string licenseFolder, PackageInfo info)
        {
            InstallInfo = info;
            LicensePath = licenseFolder;

            // IsDetected depends only on the file existing; loading is attempted either way.
            if (File.Exists(Path.Combine(LicensePath, LicenseFileName)))
                IsDetected = true;

            int ret;
            InstallHelpers.License lic;

            try
            {
                lic = new InstallHelpers.License();
                ret = lic.Load(Path.Combine(LicensePath, LicenseFileName));
            }
            catch (Exception ex)
            {
                // Returning early here keeps the constructor's Info and Caption.
                IsUsable = false;
                IsValid = false;
                return;
            }

            // Any non-zero load result skips every check: IsUsable and IsValid keep their earlier
            // values, and Info is rebuilt from the defaults.
            if (ret == 0)
            {
                bool CanRun;

                bool IsExpired = false;

                // A zero ExpirationDate means no expiry. Then any end-of-support date that is set
                // must be valid, and a build date after it marks the license expired without
                // stopping it from running.
                if (0 == lic.ExpirationDate.Ticks)
                {
                    if (0 == lic.EndOfSupportDate.Ticks)
                        CanRun = true;
                    else
                    {
                        CanRun = true;
                        if (lic.IsEndOfSupportDateValid)
                        {
                            DateTime licBuildDate = lic.BuildDate;
                            DateTime licEos = lic.EndOfSupportDate;
                            SupportExpiryDate = lic.EndOfSupportDate.ToString();
                            if (licBuildDate > licEos)
                                IsExpired = true;
                        }
                        else
                            CanRun = false;
                    }
                }
                else
                {
                    // With an expiry date, the license can run only if that date is valid and not
                    // yet passed; for example, a date of yesterday gives false.
                    CanRun = lic.IsExpirationDateValid && DateTime.Now <= lic.ExpirationDate;
                    ExpiryDate = lic.ExpirationDate.ToString();
                }

                // True when the license's global flag matches whether the package is "Central": a
                // global license fits only Central, and a non-global one fits any other package
                // type.
                bool IsGlobalServer = lic.IsGlobal == (InstallInfo.PackageType == "Central");

                Type = lic.IsGlobal ? "Central" : "Standalone";
                Channels = lic.ChannelCount.ToString();

                IsUsable = CanRun && IsGlobalServer;
                // Valid needs usable and not expired; for example, a runnable license whose end of
                // support precedes its build date is usable but not valid.
                IsValid = !IsUsable || IsExpired ? false : true;
            }

            Info = string.Join(Environment.NewLine,
                               string.Format("Info on {0} server license file found:", Type),
                               string.Format("Channels: {0}", Channels),
                               string.Format("Expiry date: {0}", ExpiryDate),
                               string.Format("End of support date: {0}", SupportExpiryDate));

            Caption = "Product license detected";
        }
    }

    public class ExistingLicense
    {
        public string Caption { get; protected set; }
        public string Info { get; protected set; }

        public bool IsDetected { get; protected set; }
        public bool IsUsable { get; protected set; }
        public bool IsValid { get; protected set; }

        public virtual void Detect(string licenseFolder, PackageInfo info) { }

    }

}
