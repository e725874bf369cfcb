/*
 * Disposable scene resources set up from a render target and a DirectWrite factory by Initialize
 * and freed by Release, with state flags and an Updated event.
 */
using System;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using Factory = SharpDX.DirectWrite.Factory;

namespace Garvanex.D2D
{
    public interface ISceneResources : IDisposable
    {
        void Initialize(RenderTarget renderTarget, Factory directWriteFactory);
        void Release();
        event EventHandler Updated;
        bool IsInitialized { get; }
        bool IsDisposed { get; }
    }
}
