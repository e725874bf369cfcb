using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper
{
    /// <summary>
    /// The end of an engine phase: its status (0 or an HRESULT), and for Apply the engine's result
    /// and whether a restart is needed.
    /// </summary>
    public class PhaseCompletedEventArgs : EventArgs
    {
        public PhaseCompletedEventArgs(Phase phase, int status, Result result, ApplyRestart restart)
        {
            Phase = phase;
            Status = status;
            Result = result;
            Restart = restart;
        }

        public Phase Phase { get; private set; }

        public int Status { get; private set; }

        public Result Result { get; private set; }

        public ApplyRestart Restart { get; private set; }
    }
}
