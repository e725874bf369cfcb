/*
 * Ranks message severities by number, from Critical at 30 up to Verbose at 100, each shown through
 * a resource string. A test such as level <= Warning therefore selects Warning, Error and
 * Critical.
 */
using System.ComponentModel.DataAnnotations;
using CSM.Common.Properties;

namespace CSM.Common {
    public enum SeverityLevel {
        [Display (ResourceType = typeof (Resources), Name = "STR_SeverityLevel_Critical")]
        Critical = 30,
        [Display (ResourceType = typeof (Resources), Name = "STR_SeverityLevel_Error")]
        Error = 40,
        [Display (ResourceType = typeof (Resources), Name = "STR_SeverityLevel_Warning")]
        Warning = 50,
        [Display (ResourceType = typeof (Resources), Name = "STR_SeverityLevel_Info")]
        Information = 80,

        [Display (ResourceType = typeof (Resources), Name = "STR_SeverityLevel_Verbose")]
        Verbose = 100,
    }
}
