/*
 * Registers a single installer prerequisite check that asks CPUCheck about the processor. It
 * reports "OK" with a pass, or a fixed message with a failure.
 */
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Setup;
using Install.Tests.Compatibility;

namespace Install.Tests
{
    using System.Collections.Generic;

    [UsedImplicitly]
    public class LPRPackageCompatibilityTests : ITestList
        {
        #region Public Properties

        public IList<ITest> Tests { get; private set; }

        #endregion

        #region Constructor

        public LPRPackageCompatibilityTests()
        {
            List<ITest> tests = new List<ITest>
                {
                    new Test
                    {
                        Title = "LPRPackageCompatibilityTest",
                        Action = LPRPackageCompatibilityTest
                    }
                };

            Tests = tests;
        }

        /// <summary>
        /// There is no exception handling: if CPUCheck throws, Message and Passed stay unset and
        /// the exception leaves Test.Run.
        /// </summary>
        private void LPRPackageCompatibilityTest(Test test)
        {
            CPUCheck cpu= new CPUCheck();
            bool ret= cpu.PerformTest();
            if (ret == true)
            {
                test.Message = "OK";
                test.Passed = true;
            }
            else
            {
                test.Message =
                        "Sorry, it appears that system CPU does not match minimum system requirements, please refer to user manual for additional information.";
                test.Passed = false;
            }
        }

        #endregion
    }
}
