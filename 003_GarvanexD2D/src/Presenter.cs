/*
 * Renders scenes from a controller on a dedicated thread that sleeps until signalled. Present runs
 * when called directly or when the controller or resources raise Updated. It asks the controller
 * for a scene at the current time, stores it in one shared slot and sets an auto-reset event. The
 * rendering thread then wakes, takes the slot and renders under a lock on the render target. A
 * scene stored before the thread wakes is replaced by the next one, so only the latest is drawn.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D
{
    public class Presenter : IDisposable
    {
        /// <summary>
        /// Incremented for each construction and decremented only by an explicit Dispose.
        /// </summary>
        private static long _counter;
        

        private readonly IController _controller;
        private readonly ISceneRenderer _renderer;
        private readonly Thread _renderingThread;
        private readonly RenderTarget _renderTarget;
        private readonly ISceneResources _resources;
        private readonly AutoResetEvent _event = new AutoResetEvent(false);
        private volatile bool _isRendering = true;

        private bool _isDisposed;
        private IScene _scene;

        public Presenter (RenderTarget renderTarget, IController controller, ISceneRenderer renderer, ISceneResources resources)
        {
            Interlocked.Increment(ref _counter);

            _controller = controller;
            _renderer = renderer;
            _renderTarget = renderTarget;
            _resources = resources;
            _resources.Updated += resourcesUpdated;

            _renderingThread = new Thread(RenderLoop);
            _renderingThread.Start();
            _controller.Updated += controllerUpdated;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Present()
        {
            // Converts Stopwatch ticks to TimeSpan ticks; with a frequency of 3,000,000 per
            // second, a timestamp of 3,000,000 becomes 10,000,000 ticks, which is one second.
            TimeSpan time = new TimeSpan((long)(Stopwatch.GetTimestamp() * ((double)TimeSpan.TicksPerSecond / Stopwatch.Frequency)));
            IScene scene = _controller.GetScene(time);

            if (scene == null) 
                return;

            Interlocked.Exchange(ref _scene, scene);
            _event.Set();
        }

        public event EventHandler RecreateTarget;

        protected virtual void Dispose(bool isDisposing)
        {
            // Locking the render target makes the disposed check and set atomic, and it waits for
            // any render in progress to finish.
            lock (_renderTarget)
            {
                if (_isDisposed)
                    return;

                _isDisposed = true;
            }

            // The finalizer stops here; unsubscribing, stopping and joining the thread happen only
            // on Dispose().
            if (!isDisposing)
                return;

            Interlocked.Decrement(ref _counter);
            _controller.Updated -= controllerUpdated;
            _resources.Updated -= resourcesUpdated;

            _isRendering = false;

            // Wakes the loop from WaitOne so it sees the cleared flag and exits; without the
            // signal Join would block while the loop waits.
            if (_renderingThread.IsAlive)
                _event.Set();

            _renderingThread.Join();
            _event.Dispose();
            Interlocked.Exchange(ref _scene, null);
        }

        protected virtual void OnRecreateTarget()
        {
            EventHandler handler = RecreateTarget;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void controllerUpdated(object sender, EventArgs e)
        {
            Present();
        }

        private void resourcesUpdated(object sender, EventArgs e)
        {
            Present();
        }

        private void RenderLoop()
        {
            IScene scene;

            while (true)
            {
                _event.WaitOne();

                lock (_renderTarget)
                {
                    if (!_isRendering || _isDisposed)
                        break;

                    try
                    {
                        // Taking and clearing the slot in one step means each scene is rendered
                        // once.
                        scene = Interlocked.Exchange(ref _scene, null);
                        if (scene != null)
                            _renderer.Render(_renderTarget, _resources, scene);
                    }
                    catch (SharpDXException e)
                    {
                        // On RecreateTarget the loop stops for good, and handlers run on this
                        // thread while the render target is still locked. Any other SharpDX error
                        // is rethrown out of the rendering thread.
                        if (e.Descriptor == ResultCode.RecreateTarget)
                        {
                            _isRendering = false;

                            OnRecreateTarget();
                            break;
                        }
                        throw;
                    }
                }
            }
        }

        ~Presenter()
        {
            Dispose(false);
        }
    }
}
