/*
 * Runs two server-side installer prerequisite checks: InstallerOSTest, and
 * WindowsServerDesktopEnabled, whose failure message asks for the Desktop Experience feature. The
 * constructor registers both as Test entries whose Action is a private method, and each method
 * writes Message and Passed into the Test it is given. A success sets "OK" with Passed true, and a
 * failure sets a user-facing explanation with Passed false.
 */
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Setup;
using Install.Tests.Compatibility;

namespace Install.Tests
{
    using System;
    using System.Collections.Generic;

    [UsedImplicitly]
    public class CmsPackageCompatibilityTests : ITestList
        {
        #region Public Properties

        public IList<ITest> Tests { get; private set; }

        #endregion

        #region Constructor

        public CmsPackageCompatibilityTests()
        {
            List<ITest> tests = new List<ITest>
                {
                    new Test
                    {
                        Title = "CmsPackageCompatibilityTest",
                        Action = CmsPackageCompatibilityTest
                    },
                    new Test
                    {
                        Title = "ServerComptibilityTest",
                        Action = ServerComptibilityTest
                    }
                };

            Tests = tests;
        }

        /// <summary>
        /// There is no try/catch here, unlike the other check: an exception from InstallerOSTest
        /// leaves Message and Passed unset and propagates out of Test.Run.
        /// </summary>
        private void CmsPackageCompatibilityTest(Test test)
        {
            InstallerOSTest ostest = new InstallerOSTest();
            bool ret = ostest.PerformTest();
            if (ret == true)
            {
                test.Message = "OK";
                test.Passed = true;
            }
            else
            {
                test.Message =
                        "Detected Microsoft Windows version is not compatible with the [ProductName]. Please refer to [ProductName] User manual for supported Microsoft Windows versions.";
                test.Passed = false;
            }
            }
        /// <summary>
        /// A false result fails the test with steps for adding the feature; an exception is only
        /// reported in Message, and Passed stays true.
        /// </summary>
        private void ServerComptibilityTest(Test test)
        {
            try
            {
                WindowsServerDesktopEnabled wsdsk = new WindowsServerDesktopEnabled();
                bool ret = wsdsk.PerformTest();

                if (ret == true)
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    test.Message = "[ProductName] compatibility verification failed!"
                                   + "\r\n"
                                   + "\r\nPlease make sure 'Desktop Experience' feature is installed!"
                                   + "\r\n     "
                                   + "\r\nPlease go to Server Manager Dashboard, then press 'Add Roles and Features' and press Next until you will see Features selection.\r\n"
                                   + "Find a 'Desktop Experience' feature under User Interfaces and Infrastructure . Install it and launch the [ProductName] installation again.";
                    test.Passed = false;
                }
            }
            catch (Exception ex)
            {
                test.Message = string.Format("Installation wizard was unable to perform pre-requirement test.Exception message: {0}", ex.Message);
                test.Passed = true;
            }
        }


        #endregion
    }
}
