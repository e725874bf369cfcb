using System;
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    public class Test : ITest
    {
        #region Public Properties

        public string Title { get; set; }
        /// <summary>
        /// Result message
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// If test passed flag's set to true
        /// </summary>
        public bool Passed { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Action must be set before Run is called.
        /// </summary>
        public void Run()
        {
            Action.Invoke(this);
        }

        #endregion
        /// <summary>
        /// Callback action for test
        /// </summary>
        public Action<Test> Action { get; set; }


    }
}
