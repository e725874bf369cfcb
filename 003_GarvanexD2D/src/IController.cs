/*
 * Controller contract: a client rectangle, a scene per render time, a disposable lock, and update
 * calls with an Updated event.
 */
using System;
using System.Windows;

namespace Garvanex.D2D
{
    public interface IController
    {
        Rect ClientRect { get; set; }
        IScene GetScene(TimeSpan renderTime);
        IDisposable Lock();
        void RequestUpdate();
        void ResetUpdate();
        void Update();
        event EventHandler Updated;
    }
}
