using System;

namespace Install.Bootstrapper
{
    /// <summary>
    /// Overall progress of the running phase in percent.
    /// </summary>
    public class InstallProgressEventArgs : EventArgs
    {
        public InstallProgressEventArgs(int progressPercentage)
        {
            ProgressPercentage = progressPercentage;
        }

        public int ProgressPercentage { get; private set; }
    }
}
