/*
 * Event data naming the engine Phase that begins, set once in the constructor.
 */
using System;

namespace Install.Bootstrapper
{
    public class PhaseBeginEventArgs : EventArgs
    {
        public PhaseBeginEventArgs(Phase phase)
        {
            Phase = phase;
        }

        public Phase Phase { get; private set; }
    }
}
