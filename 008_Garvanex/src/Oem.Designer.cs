namespace Garvanex {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Oem {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Oem() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garvanex.Oem", typeof(Oem).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AutoDiscoveryCredentials {
            get {
                return ResourceManager.GetString("AutoDiscoveryCredentials", resourceCulture);
            }
        }
        
        public static string DefaultGlobalServerName {
            get {
                return ResourceManager.GetString("DefaultGlobalServerName", resourceCulture);
            }
        }
        
        public static string DefaultServerName {
            get {
                return ResourceManager.GetString("DefaultServerName", resourceCulture);
            }
        }
        
        public static string FullProductName {
            get {
                return ResourceManager.GetString("FullProductName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesCoreName {
            get {
                return ResourceManager.GetString("InstallFeaturesCoreName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesGarvanexName {
            get {
                return ResourceManager.GetString("InstallFeaturesGarvanexName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesCsmName {
            get {
                return ResourceManager.GetString("InstallFeaturesCsmName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesDemoName {
            get {
                return ResourceManager.GetString("InstallFeaturesDemoName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesDependenciesName {
            get {
                return ResourceManager.GetString("InstallFeaturesDependenciesName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesFRName {
            get {
                return ResourceManager.GetString("InstallFeaturesFRName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesServerName {
            get {
                return ResourceManager.GetString("InstallFeaturesServerName", resourceCulture);
            }
        }
        
        public static string LicenseTypesFreeName {
            get {
                return ResourceManager.GetString("LicenseTypesFreeName", resourceCulture);
            }
        }
        
        public static string LicenseTypesGlobalName {
            get {
                return ResourceManager.GetString("LicenseTypesGlobalName", resourceCulture);
            }
        }
        
        public static string LicenseTypesStandaloneName {
            get {
                return ResourceManager.GetString("LicenseTypesStandaloneName", resourceCulture);
            }
        }
        
        public static string ManufacturerName {
            get {
                return ResourceManager.GetString("ManufacturerName", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
    }
}
