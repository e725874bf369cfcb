/*
 * Chooses how pie report values are grouped, per counter or into time buckets; None has no display
 * name and is rejected.
 */
using System.ComponentModel.DataAnnotations;

using VMSManagedReports.Properties;

namespace ManagedReports.Counters
{
  public enum GroupingMode
  {
    None,

    [Display(ResourceType = typeof(Resources), Name = "STR_GroupingMode_ByTime")]
    ByTime,

    [Display(ResourceType = typeof(Resources), Name = "STR_GroupingMode_ByCounters")]
    ByCounters
  }
}
