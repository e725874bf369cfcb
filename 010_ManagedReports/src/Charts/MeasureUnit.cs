/*
 * Lists the time units used to bucket counter values and to space chart grid marks, each with a
 * localized display name.
 */
using System.ComponentModel.DataAnnotations;

using VMSManagedReports.Properties;

namespace ManagedReports.Charts
{
  /// <summary>
  /// Member order matters: ReportViewModel compares units with &lt; and &gt;, finest first.
  /// </summary>
  public enum MeasureUnit
  {
    [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Minute")]
    Minute,

    [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Hour")]
    Hour,

    [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Day")]
    Day,

    [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Week")]
    Week,

    [Display(ResourceType = typeof(Resources), Name = "STR_MeasureUnit_Month")]
    Month,
  }
}
