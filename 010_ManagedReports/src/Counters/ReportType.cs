/*
 * Chart shape that a counters report asks for: lines, bars or pie.
 */
namespace ManagedReports.Counters
{
  public enum ReportType
  {
    Lines,
    Bars,
    Pie
  }
}
