/*
 * Connects a native viewport's render callbacks to a managed scene pipeline. The constructor
 * registers the handler with the ManagedViewPortRender, and each controller Updated event asks
 * that viewport to repaint. On each OnRender call the native pointers are wrapped as SharpDX
 * objects, scene resources are initialized once if needed, a scene for the current time is fetched
 * from the controller and drawn. _renderLock guards _scene, _isInitialized and _isDisposed across
 * render, deinitialize and dispose, and OnRender takes the controller lock before it.
 */
using System;
using System.Threading;
using System.Windows;
using Garvanex.D2D;
using Garvanex.Infrastructure.Annotations;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using Factory = SharpDX.DirectWrite.Factory;
using ViewPortRendering;

namespace Garvanex.Shell.Helpers.Rendering
{
    public class ManagedViewPortRenderHandler : IDisposable, IManagedViewPortRenderHandler
    {
        private readonly IController _controller;
        /// <summary>
        /// Monitor locks are reentrant, so OnRender can call InitializeRendering, ComputeScene and
        /// RenderScene, which take this lock again, while already holding it.
        /// </summary>
        private readonly object _renderLock = new object();
        private readonly ManagedViewPortRender _managedViewPortRender;
        private readonly ISceneRenderer _renderer;
        private readonly ISceneResources _resources;
        private bool _isDisposed;
        /// <summary>
        /// Set by InitializeResources, even when resource setup throws, and cleared by
        /// DeinitializeRendering, so resources are rebuilt on the next render.
        /// </summary>
        private volatile bool _isInitialized;
        private IScene _scene;

        public ManagedViewPortRenderHandler(ManagedViewPortRender managedViewPortRender, ISceneRenderer sceneRenderer,
                                            ISceneResources resources, IController controller)
        {
            _controller = controller;
            _renderer = sceneRenderer;
            _resources = resources;

            _managedViewPortRender = managedViewPortRender;
            // Routes the viewport's native callbacks to this object; Dispose detaches it again by
            // passing null.
            _managedViewPortRender.SetManagedViewPortRenderHandler(this);
            _controller.Updated += _controller_Updated;
        }

        /// <summary>
        /// True when the most recent resource initialization threw; rendering still goes ahead
        /// afterwards.
        /// </summary>
        public bool IsError { get; private set; }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        [UsedImplicitly]
        public void ComputeScene(RenderTarget renderTarget,
                                 ISceneResources resources,
                                 TimeSpan renderTime,
                                 bool requestUpdate = true
            )
        {
            lock (_renderLock)
            {
                CheckDisposed();
                // Only the controller is consulted here; the stored scene is what RenderScene
                // later draws.
                IScene scene = _controller.GetScene(renderTime);
                _scene = scene;
            }
        }

        public void RenderScene(RenderTarget renderTarget, Rect bounds)
        {
            lock (_renderLock)
            {
                CheckDisposed();

                // Nothing is drawn until resources are initialized and at least one scene has been
                // computed.
                if (!_isInitialized) return;
                if (_scene == null) return;
                IScene scene = _scene;
                _renderer.RenderPart(renderTarget, _resources, scene, bounds);
            }
        }

        protected virtual void Dispose(bool isDisposing)
        {
            lock (_renderLock)
            {
                // Setting the flag under the lock makes cleanup run once, even if Dispose is
                // called twice or from two threads.
                if (_isDisposed) return;
                _isDisposed = true;
            }

            // On the finalizer path only the flag is set, and other managed objects are left
            // alone.
            if (!isDisposing) return;
            _controller.Updated -= _controller_Updated;
            if (_managedViewPortRender != null)
            {
                _managedViewPortRender.SetManagedViewPortRenderHandler(null);
                _managedViewPortRender.Dispose();
            }
            _resources.Release();
        }

        private void _controller_Updated(object sender, EventArgs e)
        {
            _managedViewPortRender.RequestRendering();
        }

        private void CheckDisposed()
        {
            if (_isDisposed)
                throw new ObjectDisposedException(ToString());
        }

        private void DeinitializeRendering()
        {
            lock (_renderLock)
            {
                // Returning here makes deinitializing after Dispose a quiet no-op, so the
                // CheckDisposed below never throws.
                if (_isDisposed) return;

                CheckDisposed();
                _resources.Release();
                _isInitialized = false;
            }
        }

        private void InitializeRendering(RenderTarget renderTarget, Factory directWriteFactory)
        {
            lock (_renderLock)
            {
                CheckDisposed();

                InitializeResources(renderTarget, directWriteFactory);
            }
        }

        private void InitializeResources(RenderTarget renderTarget, Factory directWriteFactory)
        {
            lock (_renderLock)
            {
                if (_isDisposed) return;

                CheckDisposed();
                // A second call while initialized is skipped; otherwise any leftover resources are
                // released first so initialization starts clean.
                if (_isInitialized) return;

                _resources.Release();

                try
                {
                    IsError = false;
                    _resources.Initialize(renderTarget, directWriteFactory);
                }
                catch (Exception)
                {
                    IsError = true;
                }

                // Marked initialized even after a failure, so later frames don't retry; IsError
                // records the failure instead.
                _isInitialized = true;
            }
        }

        #region Finalizer

        ~ManagedViewPortRenderHandler()
        {
            Dispose(false);
        }

        #endregion

        #region IManagedViewPortRenderHandler Members

        void IManagedViewPortRenderHandler.OnRenderInitialize(IntPtr renderTargetPtr, IntPtr directWriteFactoryPtr)
        {
        }

        /// <summary>
        /// Always lets the viewport go ahead with rendering.
        /// </summary>
        bool IManagedViewPortRenderHandler.OnPreRender(IntPtr renderingTarget, Rect rect, bool forced)
        {
            return true;
        }

        bool IManagedViewPortRenderHandler.OnRender(IntPtr renderTargetPtr, IntPtr directWriteFactoryPtr, Rect rect)
        {
            // The controller lock is taken before _renderLock, so the controller's state stays
            // fixed for the whole frame.
            using (IDisposable controllerLock = _controller.Lock())
            {
                // Updated before the scene is computed, so the scene is built for this frame's
                // bounds.
                _controller.ClientRect = rect;
                using (var renderTarget = new RenderTarget(renderTargetPtr))
                {
                    // Disposing the wrapper releases one COM reference; this AddReference balances
                    // it so the native owner's reference survives.
                    renderTarget.AddReference();
                    using (var directWriteFactory = new Factory(directWriteFactoryPtr))
                    {
                        directWriteFactory.AddReference();

                        lock (_renderLock)
                        {
                            if (_isDisposed) return false;

                            if (!_isInitialized)
                            {
                                InitializeRendering(renderTarget, directWriteFactory);
                            }

                            // Returns false, with nothing drawn, if initialization did not mark
                            // the handler ready.
                            if (!_isInitialized)
                            {
                                return false;
                            }

                            // The current local time's ticks become a TimeSpan measured from year
                            // 1, which serves as the scene's time.
                            ComputeScene(renderTarget, _resources, new TimeSpan(DateTime.Now.Ticks));
                            RenderScene(renderTarget, rect);

                            return true;
                        }
                    }
                }
            }
        }

        public void OnRenderDeinitialize()
        {
            // Releases resources and clears the initialized flag, so the next OnRender builds them
            // again.
            DeinitializeRendering();
        }

        public void OnSetBackgroundColor(float r, float g, float b)
        {
        }

        void IManagedViewPortRenderHandler.OnSetDPtzPosition(PtzPosition position)
        {
        }

        PtzPosition IManagedViewPortRenderHandler.OnGetDPtzPosition()
        {
            // Returns a default position, since this handler keeps none.
            return new PtzPosition();
        }

        #endregion
    }
}
