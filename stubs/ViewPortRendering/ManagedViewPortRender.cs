// Stand-in for the operator client's viewport renderer (ViewPortRendering): a viewport that draws its plug-in into an off-screen frame.
using System;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.WIC;
using Bitmap = SharpDX.WIC.Bitmap;
using D2DFactory = SharpDX.Direct2D1.Factory;
using DWriteFactory = SharpDX.DirectWrite.Factory;
using PixelFormat = SharpDX.Direct2D1.PixelFormat;

namespace ViewPortRendering
{
    /// <summary>
    /// A viewport of the given pixel size with one plug-in. The plug-in asks for frames with
    /// RequestRendering; a frame is drawn when Render is called: the viewport is cleared to its
    /// background color and the plug-in draws into it. Frame gives a copy of the last drawn frame.
    /// </summary>
    public class ManagedViewPortRender : IDisposable
    {
        private readonly object _sync = new object();
        private readonly AutoResetEvent _renderingRequested = new AutoResetEvent(false);
        private readonly D2DFactory _factory;
        private readonly DWriteFactory _directWriteFactory;
        private readonly ImagingFactory _imagingFactory;
        private readonly Bitmap _frame;
        private readonly WicRenderTarget _renderTarget;
        private readonly Rect _rect;
        private IManagedViewPortRenderHandler _handler;
        private Color4 _backgroundColor = new Color4(0, 0, 0, 1);
        private volatile bool _isDisposed;
        private volatile bool _isRenderingRequested;

        public ManagedViewPortRender(int width, int height)
        {
            _factory = new D2DFactory(FactoryType.MultiThreaded, DebugLevel.None);
            _directWriteFactory = new DWriteFactory();
            _imagingFactory = new ImagingFactory();
            _frame = new Bitmap(_imagingFactory, width, height, SharpDX.WIC.PixelFormat.Format32bppPBGRA,
                BitmapCreateCacheOption.CacheOnLoad);
            _renderTarget = new WicRenderTarget(_factory, _frame,
                new RenderTargetProperties(new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)));
            _rect = new Rect(0, 0, width, height);
        }

        /// <summary>Set when the plug-in asked for a frame that has not been drawn yet.</summary>
        public bool IsRenderingRequested
        {
            get { return _isRenderingRequested; }
        }

        /// <summary>Raised (on the caller's thread) each time the plug-in asks for a frame.</summary>
        public event EventHandler RenderingRequested;

        /// <summary>
        /// Attaches the plug-in (null detaches). The plug-in that was attached before is told to
        /// release its resources; the new one is told the target it will draw on.
        /// </summary>
        public void SetManagedViewPortRenderHandler(IManagedViewPortRenderHandler handler)
        {
            IManagedViewPortRenderHandler previous;
            lock (_sync)
            {
                CheckDisposed();
                previous = _handler;
                _handler = handler;
            }

            if (previous != null && previous != handler)
                previous.OnRenderDeinitialize();
            if (handler != null && handler != previous)
                handler.OnRenderInitialize(_renderTarget.NativePointer, _directWriteFactory.NativePointer);
        }

        /// <summary>
        /// Called by the plug-in when it has something new to show. It takes no lock, so a plug-in
        /// may call it while it holds its own locks.
        /// </summary>
        public void RequestRendering()
        {
            if (_isDisposed)
                return;
            _isRenderingRequested = true;
            _renderingRequested.Set();
            var handler = RenderingRequested;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Waits until the plug-in asks for a frame; false when the time runs out first.</summary>
        public bool WaitForRenderingRequest(int millisecondsTimeout)
        {
            return _renderingRequested.WaitOne(millisecondsTimeout);
        }

        /// <summary>
        /// Draws one frame: asks the plug-in whether it has one (forced asks for one anyway), then
        /// clears the viewport to the background color and lets the plug-in draw. Returns whether
        /// the plug-in drew.
        /// </summary>
        public bool Render(bool forced)
        {
            lock (_sync)
            {
                CheckDisposed();
                _isRenderingRequested = false;
                var handler = _handler;
                if (handler == null)
                    return false;

                var renderTargetPtr = _renderTarget.NativePointer;
                if (!handler.OnPreRender(renderTargetPtr, _rect, forced))
                    return false;

                _renderTarget.BeginDraw();
                try
                {
                    _renderTarget.Transform = Matrix3x2.Identity;
                    _renderTarget.Clear(_backgroundColor);
                    return handler.OnRender(renderTargetPtr, _directWriteFactory.NativePointer, _rect);
                }
                finally
                {
                    _renderTarget.EndDraw();
                }
            }
        }

        /// <summary>Sets the viewport's background color (channels 0..1) and tells the plug-in.</summary>
        public void SetBackgroundColor(float r, float g, float b)
        {
            IManagedViewPortRenderHandler handler;
            lock (_sync)
            {
                CheckDisposed();
                _backgroundColor = new Color4(r, g, b, 1);
                handler = _handler;
            }
            if (handler != null)
                handler.OnSetBackgroundColor(r, g, b);
        }

        public void SetPtzPosition(PtzPosition position)
        {
            var handler = Handler;
            if (handler != null)
                handler.OnSetDPtzPosition(position);
        }

        public PtzPosition GetPtzPosition()
        {
            var handler = Handler;
            return handler != null ? handler.OnGetDPtzPosition() : new PtzPosition(0.5, 0.5, 1);
        }

        /// <summary>A copy of the viewport's pixels as they are after the last frame.</summary>
        public System.Drawing.Bitmap Frame
        {
            get
            {
                lock (_sync)
                {
                    CheckDisposed();
                    using (var pixels = _frame.Lock(BitmapLockFlags.Read))
                    {
                        var size = pixels.Size;
                        using (var view = new System.Drawing.Bitmap(size.Width, size.Height, pixels.Stride,
                            System.Drawing.Imaging.PixelFormat.Format32bppPArgb, pixels.Data.DataPointer))
                        {
                            return view.Clone(new System.Drawing.Rectangle(0, 0, size.Width, size.Height),
                                System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        }
                    }
                }
            }
        }

        private IManagedViewPortRenderHandler Handler
        {
            get
            {
                lock (_sync)
                {
                    CheckDisposed();
                    return _handler;
                }
            }
        }

        /// <summary>Detaches the plug-in (which releases its resources) and frees the viewport.</summary>
        public void Dispose()
        {
            IManagedViewPortRenderHandler handler;
            lock (_sync)
            {
                if (_isDisposed)
                    return;
                _isDisposed = true;
                handler = _handler;
                _handler = null;
            }

            if (handler != null)
                handler.OnRenderDeinitialize();

            lock (_sync)
            {
                _renderTarget.Dispose();
                _frame.Dispose();
                _imagingFactory.Dispose();
                _directWriteFactory.Dispose();
                _factory.Dispose();
            }
        }

        private void CheckDisposed()
        {
            if (_isDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }
    }
}
