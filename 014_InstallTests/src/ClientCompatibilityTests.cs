/*
 * Runs two installer prerequisite checks for the client: one delegates to ClientTest, the other to
 * ClientOSTest. The constructor registers both as Test entries whose Action points at a private
 * method, so calling Run on an entry hands that Test back to the method, which writes the outcome
 * into it. Each check sets Message to "OK" and Passed to true on success, and a user-facing
 * explanation with Passed false on failure. When the check throws, the exception text goes into
 * Message and Passed stays true.
 */
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Setup;
using Install.Tests.Compatibility;

namespace Install.Tests
{
    using System;
    using System.Collections.Generic;
    using InstallHelpers;

    [UsedImplicitly]
    public class ClientCompatibilityTests : ITestList
    {
        #region Public Properties
        /// <summary>
        /// Filled once in the constructor; the private setter keeps callers from replacing the
        /// list, though the List itself can still be changed.
        /// </summary>
        public IList<ITest> Tests { get; private set; }
        #endregion

        #region Constructor
        public ClientCompatibilityTests()
        {
            var tests = new List<ITest>
                {
                    new Test
                    {
                        Title = "ClientComptibilityTest",
                        Action = ClientComptibilityTest
                    },
                    new Test
                    {
                        Title = "OSComptibilityTest",
                        Action = OSComptibilityTest
                    }
                };

            Tests = tests;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Passed is false only when ClientTest.PerformTest returns false; an exception is reported
        /// through Message but still leaves Passed true.
        /// </summary>
        private void ClientComptibilityTest(Test test)
        {
            try
            {

                ClientTest clienttest = new ClientTest();
                bool ret = clienttest.PerformTest();
    
               if (ret == true)
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    // The bracketed names in this text are left exactly as written; nothing here
                    // substitutes them.
                    test.Message = "Warning: [InstallFeaturesCsmName] minimal requirement test failed! [InstallFeaturesCsmName] cannot be installed on this system.\r\n"
                                   + "\r\nPlease make sure the system is installed with:\r\n"
                                   + "    - DirectX 10 support\r\n"
                                   + "    - Graphics card with at least 256 MB of memory\r\n"
                                   + "    - Latest driver version of the graphics card\r\n "
                                   + "\r\nYou can install [InstallFeaturesCsmName] later after the above requirements have been met. To do this please go to Control Panel, then to \r\n"
                                   + "the Programs and Features section and select Change for the [ProductName] or run the same installation package.";
                    test.Passed = false;
                }
            }
            catch (Exception ex)
            {
                test.Message = string.Format("Installation wizard was unable to perform pre-requirement test.Exception message: {0}", ex.Message);
                test.Passed = true;
            }
        }
        /// <summary>
        /// Same pattern as the client check, but the result comes from ClientOSTest, which compares
        /// the running Windows version against a minimum chosen by whether the edition is a server.
        /// </summary>
        private void OSComptibilityTest(Test test)
        {
            try
            {
                
                ClientOSTest clientostest = new ClientOSTest();
                bool ret = clientostest.PerformTest();

                if (ret == true)
                {
                    test.Message = "OK";
                    test.Passed = true;
                }
                else
                {
                    test.Message = "Detected Microsoft Windows version is not compatible with the [ProductName]. Please refer to [ProductName] User manual for supported Microsoft Windows versions.";
                    test.Passed = false;
                }
            }
            catch (Exception ex)
            {
                // Only the raw exception text is reported, without the prefix the client check
                // adds; OSHelpers throws "Could not determine OS Version" when GetVersionEx fails,
                // and that would surface here.
                test.Message = string.Format("{0}", ex.Message);
                test.Passed = true;
            }
        }
        #endregion
    }
}
