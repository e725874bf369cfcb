using System;

namespace Garvanex.Shell.Views.TableViews.Monitoring
{
    /// <summary>
    /// Performance figures of a machine and its process as shown in the monitoring tables.
    /// A value the server did not report stays null.
    /// </summary>
    public class PerformanceData
    {
        public double? CpuLoad { get; set; }

        public TimeSpan? ProcessUptime { get; set; }

        public double? ProcessCpuLoad { get; set; }

        public double? MemoryLoad { get; set; }

        public long? MemoryPhysTotal { get; set; }

        public long? MemoryPhysAvailable { get; set; }

        public long? ProcessMemoryPrivateWorkingSet { get; set; }

        public long? ProcessMemoryWorkingSet { get; set; }

        public double? MaxNetworkLoad { get; set; }

        public long? NetworkTransferRate { get; set; }
    }
}
