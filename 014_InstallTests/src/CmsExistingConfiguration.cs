/*
 * Finds an existing server installation's SQLite databases and decides whether they can be
 * upgraded by the package being installed. Detect first reads database file names from the HKLM
 * Central key, trying the package's own registry view and then the opposite one. If that fails, it
 * falls back to fixed names under a Config subfolder of the given path. Each lookup resets and
 * refills the shared Databases entries, so the last lookup to run defines the paths used
 * afterwards. Detect then reads the clean flag and the schema versions and applies
 * per-package-type rules to set IsDetected, IsValid, Info and Caption.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Garvanex.Infrastructure.Setup;
using Garvanex.Infrastructure.Utililities;

namespace Install.Tests
{
    public class CmsExistingConfiguration : ExistingConfiguration
    {
        public enum DbFileType
        {
            LocalConfig,
            Config,
            Events,
            LocalAudit,
            Audit,
            Vca
        }

        /// <summary>
        /// Per-database state: the three readonly fields fix which database this is; the rest is
        /// filled by a lookup and cleared by Reset.
        /// </summary>
        public class DbFile
        {
            public readonly DbFileType DbFileType;
            /// <summary>
            /// Name of the registry value under CentralKey that holds this database's file name;
            /// only TryReadRegistgryConfig reads it.
            /// </summary>
            public readonly string Registry;
            /// <summary>
            /// File name LookupInConfig uses under the Config folder when the registry gives
            /// nothing.
            /// </summary>
            public readonly string TemplateName;
            public bool FileExists;
            public string FileName;
            public bool IsClean;
            public string Path;
            public bool RegistryExists;
            public RegistryView RegistryView;
            /// <summary>
            /// Schema version from GetDbVersion; -1 when reading failed, and 0 when no read took
            /// place.
            /// </summary>
            public Int32 Version;

            public DbFile(DbFileType fileType, string template, string registry)
            {
                DbFileType = fileType;
                TemplateName = template;
                Registry = registry;
            }

            /// <summary>
            /// Called at the start of every lookup pass so nothing from an earlier pass, such as a
            /// registry-based path, leaks into the next one.
            /// </summary>
            public void Reset()
            {
                RegistryView = RegistryView.Default;
                RegistryExists = false;
                FileExists = false;
                FileName = null;
                Path = null;
                IsClean = false;
                Version = 0;
            }
        }
        public const string CentralKey = @"SOFTWARE\A&H\RalsaVel\Server\Central";

        public readonly Dictionary<DbFileType, DbFile> Databases;
        /// <summary>
        /// Registry view matching the package platform; Detect sets it and GetConfigFromRegistry
        /// reads it, so Detect must run first.
        /// </summary>
        RegistryView _currentView;

        /// <summary>
        /// Record which lookup found the installation; Detect sets at most one of them, and only to
        /// true.
        /// </summary>
        public bool HasConfig = false;
        public bool HasRegistry = false;

        String _path;

        public CmsExistingConfiguration()
        {
            IsDetected = false;
            IsValid = false;
            Info = "";
            Caption = "";

            Databases = new Dictionary<DbFileType, DbFile>
                {
                    { DbFileType.LocalConfig, new DbFile(DbFileType.LocalConfig, "VMSLocalConfig.db", "Local Configuration DB") },
                    { DbFileType.Config, new DbFile(DbFileType.Config, "VMSConfig.db", "Configuration DB") },
                    { DbFileType.Events, new DbFile(DbFileType.Events, "VMSEvents.db", "Events DB") },
                    { DbFileType.LocalAudit, new DbFile(DbFileType.LocalAudit, "VMSLocalAudit.db", "Local Audit DB") },
                    { DbFileType.Audit, new DbFile(DbFileType.Audit, "VMSAggregatedAudit.db", "Global Audit DB") },
                    { DbFileType.Vca, new DbFile(DbFileType.Vca, "VMSVCA.db", "VCA DB") }
                };
        }

        public RegistryView CurrentView
        {
            get { return _currentView; }
        }

        public string WorkingFolder
        {
            get { return _path; }
        }

        /// <summary>
        /// Returns what DbHelper.GetDbVersion reports for the full path, or -1 on any exception; -1
        /// lies outside every version range Detect accepts.
        /// </summary>
        private static int GetDbVersion(string file)
        {
            try
            {
                  FileInfo info = new FileInfo(file);
                  int ret = InstallHelpers.DbHelper.GetDbVersion(info.FullName);
                  return ret;
             }
            catch (Exception ex)
              {
                  return -1;
              }
        }
        /// <summary>
        /// Direct SQLite variant: opens the file read-only and reads DbVersion from DBDetails; a
        /// missing row or any error gives -1.
        /// </summary>
        private static int GetDbVersion_old(FileSystemInfo file)
        {
            try
            {
                using (var sqlConn =
                    new System.Data.SQLite.SQLiteConnection("Data Source=" + file.FullName + ";Read Only=True"))
                {
                    sqlConn.Open();
                    using (var sqlCmd = new System.Data.SQLite.SQLiteCommand("SELECT DbVersion FROM DBDetails", sqlConn))
                    {
                        object res = sqlCmd.ExecuteScalar();
                        return (res == null) ? -1 : Convert.ToInt32(res);
                    }
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// Clean means DbHelper.IsDbClean returned 0; any other value, or an exception, counts as
        /// not clean.
        /// </summary>
        private static bool IsDbClean(string file)
        {
            try
            {
                FileInfo info = new FileInfo(file);
                int ret = InstallHelpers.DbHelper.IsDbClean(info.FullName);
                return ret == 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Read-only SQLite variant: clean when the first ResourceId in ServerConfiguration is 0;
        /// no row or an error counts as not clean.
        /// </summary>
        private static bool IsDbClean_old(FileSystemInfo file)
        {
            try
            {
                using (var sqlConn =
                    new System.Data.SQLite.SQLiteConnection("Data Source=" + file.FullName + ";Read Only=True"))
                {
                    sqlConn.Open();
                    using (var sqlCmd = new System.Data.SQLite.SQLiteCommand("SELECT ResourceId FROM ServerConfiguration", sqlConn))
                    {
                        object res = sqlCmd.ExecuteScalar();
                        return res != null && Convert.ToInt32(res) == 0;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Points every database at path\Config\TemplateName and records whether that file exists.
        /// Only LocalConfig decides the result; for example, Config present but LocalConfig missing
        /// returns false.
        /// </summary>
        private bool LookupInConfig(string path)
        {
            foreach (var i in Databases)
            {
                i.Value.Reset();
                i.Value.FileName = i.Value.TemplateName;
                string p = Path.Combine(path, "Config", i.Value.TemplateName);
                i.Value.Path = p;
                i.Value.FileExists = File.Exists(p);
            }

            return Databases[DbFileType.LocalConfig].FileExists;
        }

        public override void Detect(string path, PackageInfo info)
        {
            _path = path;
            // x86 maps to the 32-bit view and x64 to the 64-bit view. Any other platform maps to
            // Default, which turns off the fallback to the other view.
            _currentView = info.Platform == Platform.x86 ? RegistryView.Registry32 : (info.Platform == Platform.x64 ? RegistryView.Registry64 : RegistryView.Default);

            // A registry hit wins even when the files it names are missing; the Config folder is
            // searched only when the LocalConfig value is absent from every view tried.
            if (GetConfigFromRegistry(path, info))
            {
                IsDetected = true;
                HasRegistry = true;
            }
            else
                if (LookupInConfig(path))
                {
                    IsDetected = true;
                    HasConfig = true;
                }

            if (!IsDetected)
                return;

            // Only these three databases are read. Databases whose files were not found keep
            // IsClean false and Version 0 from Reset.
            if (Databases[DbFileType.LocalConfig].FileExists)
                Databases[DbFileType.LocalConfig].IsClean = IsDbClean(Databases[DbFileType.LocalConfig].Path);
            if (Databases[DbFileType.Config].FileExists)
                Databases[DbFileType.Config].Version = GetDbVersion(Databases[DbFileType.Config].Path);
            if (Databases[DbFileType.Events].FileExists)
                Databases[DbFileType.Events].Version = GetDbVersion(Databases[DbFileType.Events].Path);


            // Any other package type leaves IsValid unchanged (false on a fresh instance) while
            // IsDetected stays true.
            switch (info.PackageType)
            {
                case "Central":
                case "Standalone":
                {
                    // Central and Standalone need both config files, a Config version from 52 to
                    // 100, and a LocalConfig that is not clean. For example, version 60 and not
                    // clean is valid; version 51, or a failed read giving -1, is not.
                    if (Databases[DbFileType.Config].FileExists && Databases[DbFileType.LocalConfig].FileExists)
                    {
                        IsDetected = true;
                        if (Databases[DbFileType.Config].Version >= 52 && Databases[DbFileType.Config].Version <= 100 &&
                            !Databases[DbFileType.LocalConfig].IsClean)
                            IsValid = true;
                    }
                    // An Events database outside versions 2 to 7 cancels validity; for example,
                    // version 8 turns an otherwise valid result invalid. A missing Events file has
                    // no effect.
                    if (Databases[DbFileType.Events].FileExists && (Databases[DbFileType.Events].Version < 2 || Databases[DbFileType.Events].Version > 7))
                        IsValid = false;
                }
                    break;
                case "Recording":
                    {
                    // Recording accepts either a clean LocalConfig with no Config file, or a
                    // non-clean LocalConfig with a Config file of version 52 to 100. A clean
                    // LocalConfig next to a Config file is never valid.
                    if (Databases[DbFileType.LocalConfig].FileExists)
                    {
                        IsDetected = true;
                        if (Databases[DbFileType.LocalConfig].IsClean && !Databases[DbFileType.Config].FileExists)
                            IsValid = true;

                        if (!Databases[DbFileType.LocalConfig].IsClean && Databases[DbFileType.Config].FileExists && Databases[DbFileType.Config].Version >= 52 && Databases[DbFileType.Config].Version <= 100)
                            IsValid = true;
                    }
                }
                break;
            }
                // string.Join over a single string returns it unchanged, so Info is one line, e.g.
                // "Existing server's database detected. Is valid for upgrade."
                Info = !IsDetected ? string.Join(Environment.NewLine, "Nothing detected") : string.Join(Environment.NewLine, string.Format("Existing server's database detected. {0}.", IsValid ? "Is valid for upgrade" : "Is not valid for upgrade"));

            Caption = IsDetected ? "Product configuration found" : "";
        }

        /// <summary>
        /// Tries the current view first. With Default there is no second view; otherwise the
        /// opposite 32/64-bit view is read, so an x86 package whose key exists only in the 64-bit
        /// view is found on the second try.
        /// </summary>
        private bool GetConfigFromRegistry(string path, PackageInfo info)
        {
            RegistryView view = _currentView;
            if (TryReadRegistgryConfig(path, view))
                return true;

            if (_currentView == RegistryView.Default)
                return false;

            view = _currentView == RegistryView.Registry32 ? RegistryView.Registry64 : RegistryView.Registry32;
            return TryReadRegistgryConfig(path, view);
        }

        /// <summary>
        /// Refills every entry from one registry view. An existing value is combined with path, and
        /// Path.Combine returns the value unchanged when it is an absolute path.
        /// </summary>
        private bool TryReadRegistgryConfig(string path, RegistryView registryView)
        {
            foreach (var i in Databases)
            {
                string fileName;
                i.Value.Reset();
                i.Value.RegistryExists = Misc.TryGetRegistryValue(RegistryHive.LocalMachine, CentralKey,
                                                                  i.Value.Registry, registryView, out fileName);
                i.Value.FileName = fileName;
                i.Value.RegistryView = registryView;

                if (!i.Value.RegistryExists)
                {
                    i.Value.Path = null;
                    i.Value.FileExists = false;
                    continue;
                }

                i.Value.Path = Path.Combine(path, fileName);
                i.Value.FileExists = File.Exists(i.Value.Path);
            }

            // Success depends only on the LocalConfig registry value existing, not on its file.
            return Databases[DbFileType.LocalConfig].RegistryExists;
        }
    }
}
