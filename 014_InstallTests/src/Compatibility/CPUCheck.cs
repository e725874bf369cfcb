using System;

namespace Install.Tests.Compatibility
{
    /// <summary>
    /// The licence plate recognition package needs at least two logical processors.
    /// </summary>
    public class CPUCheck
    {
        const int MinimalProcessorCount = 2;

        public bool PerformTest()
        {
            return Environment.ProcessorCount >= MinimalProcessorCount;
        }
    }
}
