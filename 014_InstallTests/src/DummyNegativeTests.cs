/*
 * Registers two sample tests that always fail, giving a test list that can never pass.
 */
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    using System.Collections.Generic;

    [UsedImplicitly]
    public class DummyNegativeTests : ITestList
    {
        #region Public Properties

        public IList<ITest> Tests { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The titles differ, but both entries use Test1 as their Action.
        /// </summary>
        public DummyNegativeTests()
        {
            List<ITest> tests = new List<ITest>
                {
                    new Test
                    {
                        Title = "Sample test 1",
                        Action = Test1
                    },
                    new Test
                    {
                        Title = "Sample test 2",
                        Action = Test1
                    }
                };

            Tests = tests;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Ignores everything but the Test it is given: each call sets the same fixed warning and
        /// Passed false, so both entries report identical results.
        /// </summary>
        private void Test1(Test test)
        {
            test.Message = "Warning: [ProductNameMonitor] minimal requirement test failed! [ProductNameMonitor] cannot be installed on this system.\r\n"
                           + "\r\nPlease make sure the system is installed with:\r\n"
                           +"    - DirectX 10 support\r\n"
                           +"    - Graphics card with at least 256 MB of memory\r\n"
                           + "    - Latest driver version of the graphics card\r\n "
                          + "\r\nYou can install [ProductNameMonitor] later after the above requirements have been met. To do this please go to Control Panel, then to \r\n"
                          + "the Programs and Features section and select Change for the [ProductName] or run the same installation package."; 
                          test.Passed = false;
            }
       #endregion
        }
}
