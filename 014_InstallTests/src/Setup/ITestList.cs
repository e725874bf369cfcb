using System.Collections.Generic;

namespace Garvanex.Infrastructure.Setup
{
    /// <summary>
    /// A list of checks that the setup wizard creates by type name and runs in list order.
    /// </summary>
    public interface ITestList
    {
        IList<ITest> Tests { get; }
    }
}
