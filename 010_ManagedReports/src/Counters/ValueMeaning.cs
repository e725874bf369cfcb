/*
 * Lists which figure of a raw counter value a report charts, each with a localized display name:
 * end reading, change over the interval, rounded average, minimum or maximum.
 */
using System.ComponentModel.DataAnnotations;

using VMSManagedReports.Properties;

namespace ManagedReports.Counters
{
  public enum ValueMeaning
  {
    [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Absolute")]
    Absolute,

    [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Relative")]
    Relative,

    [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Average")]
    Average,

    [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Minimum")]
    Minimum,

    [Display(ResourceType = typeof(Resources), Name = "STR_ValueMeaning_Maximum")]
    Maximum
  }
}
