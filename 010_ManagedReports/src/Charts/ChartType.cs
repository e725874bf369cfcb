/*
 * Chart kinds that a report view model selects for drawing.
 */
namespace ManagedReports.Charts
{
  public enum ChartType
  {
    None,
    Lines,
    Bars,
    StackedBars,
    Pie
  }
}
