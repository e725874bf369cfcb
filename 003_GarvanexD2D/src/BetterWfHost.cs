/*
 * Hosts Direct2D drawing in a Windows Forms control's window handle. Initiaize must run before the
 * handle exists, because OnHandleCreated then builds the rendering objects, and outside design
 * mode it throws if Initiaize has not run. InitializeRendering builds the factories, render
 * target, scene resources and a Presenter into one disposable collection, which is released on
 * rebuild or when the handle is destroyed. RecreateResources, InitializeResources and
 * RequestRender queue their work to the UI thread with BeginInvoke.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;
using SharpDX.Direct2D1;

namespace Garvanex.D2D
{
  public class BetterWfHost : Control
  {
    /// <summary>
    /// Holds every object InitializeRendering builds, so one DisposeAndClear releases them
    /// together.
    /// </summary>
    private readonly DisposableCollection _disposables = new DisposableCollection();
    private IController _controller;
    private IFactory _objectFactory;
    private ISceneRenderer _renderer;
    private SharpDX.DirectWrite.Factory _directWriteFactory;
    private Factory _factory;
    /// <summary>
    /// True only between a complete build and the next teardown; resize, paint and the queued
    /// actions check it before touching rendering objects.
    /// </summary>
    private bool _isInitialized;
    private Presenter _presenter;
    private WindowRenderTarget _renderTarget;
    private ISceneResources _resources;

    public BetterWfHost()
    {
      // With the empty OnPaintBackground, these styles skip the background erase and leave all
      // painting to OnPaint; ResizeRedraw repaints the whole control on resize.
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      UpdateStyles();
      HandleDestroyed += BetterWfHost_HandleDestroyed;
    }

    void BetterWfHost_HandleDestroyed(object sender, EventArgs e)
    {
      // A handle recreated for a style change keeps the controller; only a final destroy disposes
      // it.
      if (!RecreatingHandle)
      {
        Terminate();
      }
    }

    public void Initiaize(IFactory factory)
    {
      // A second call throws, even after Terminate, since this field is never cleared.
      if (_objectFactory != null)
      {
        throw new Exception("Already initialized");
      }

      _objectFactory = factory;
      _renderer = factory.CreateRenderer();
      _controller = factory.CreateController(new WfUiEventSource(this));
    }

    public void Terminate()
    {
      var disposable = _controller as IDisposable;
      if (disposable != null)
      {
        disposable.Dispose();
      }
    }

    public IController Controller
    {
      get { return _controller; }
    }

    private void CheckInitialized()
    {
      if (_objectFactory == null)
      {
        throw new Exception("Not initialized");
      }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (!Focused)
      {
        Focus();
      }
      base.OnMouseDown(e);
    }

    protected override void OnResize(EventArgs e)
    {
      // Before initialization _renderTarget is null and lock would throw; this lock pairs with the
      // one in InitializeResources.
      if (_isInitialized)
      {
        lock (_renderTarget)
        {
          _renderTarget.Resize(HelpersD2D.ToSize2(ClientSize));
        }
      }
      base.OnResize(e);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      if (_isInitialized)
      {
        // Paint only requests a controller update under its lock; nothing is drawn here.
        using (Controller.Lock())
        {
          Controller.RequestUpdate();
        }
      }
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      if (this.IsDesignMode())
      {
        return;
      }
      CheckInitialized();
      InitializeRendering();
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
      _isInitialized = false;
      _disposables.DisposeAndClear();
      base.OnHandleDestroyed(e);
    }

    private void _scenePresenter_RecreateTarget(object sender, EventArgs e)
    {
      RecreateResources();
    }

    public void RecreateResources()
    {
      CheckInitialized();
      // BeginInvoke requires a created handle; inside, the rebuild is skipped if the handle is
      // gone, but the update is still requested.
      BeginInvoke(new Action(() =>
      {
        if (IsHandleCreated)
        {
          InitializeRendering();
        }
        using (Controller.Lock())
        {
          Controller.RequestUpdate();
        }
      }));
    }

    protected void InitializeRendering()
    {
      CheckInitialized();
      // Unhooking and disposing first keeps RecreateTarget from reaching two handlers and releases
      // the old target.
      if (_isInitialized)
      {
        _isInitialized = false;
        _presenter.RecreateTarget -= _scenePresenter_RecreateTarget;
        _disposables.DisposeAndClear();
      }
      _disposables.Add(_factory = new Factory(FactoryType.SingleThreaded, DebugLevel.None));
      _disposables.Add(_directWriteFactory = new SharpDX.DirectWrite.Factory());
      _disposables.Add(_renderTarget = new WindowRenderTarget(_factory,
        new RenderTargetProperties(new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)),
        new HwndRenderTargetProperties {Hwnd = Handle, PixelSize = HelpersD2D.ToSize2(ClientSize), PresentOptions = PresentOptions.None}
        ));
      _disposables.Add(_resources = _objectFactory.CreateResources());
      _resources.Initialize(_renderTarget, _directWriteFactory);
      // render target is available for derived forms to query 
      var item = new InitializingResourcesEventArgs(_renderTarget, _resources, _directWriteFactory);
      OnInitializingResources(item);
      _disposables.Add(_presenter = new Presenter(_renderTarget, _controller, _renderer, _resources));
      _presenter.RecreateTarget += _scenePresenter_RecreateTarget;
      // Set last so a resize or queued action cannot reach a half-built set of objects.
      _isInitialized = true;
    }

    public void InitializeResources()
    {
      CheckInitialized();
      // Re-raises InitializingResources with the current objects, then presents; it returns early
      // if rendering was torn down before the action runs.
      BeginInvoke(new Action(() =>
      {
        if (!_isInitialized)
        {
          return;
        }
        lock (_renderTarget)
        {
          var item = new InitializingResourcesEventArgs(_renderTarget, _resources, _directWriteFactory);
          OnInitializingResources(item);
        }
        _presenter.Present();
      }));
    }

    public void RequestRender()
    {
      CheckInitialized();
      BeginInvoke(new Action(() =>
      {
        if (!_isInitialized)
        {
          return;
        }
        _presenter.Present();
      }));
    }

    /// <summary>
    /// Its objects belong to the host's disposable collection, so they are disposed on the next
    /// rebuild or handle destroy.
    /// </summary>
    public class InitializingResourcesEventArgs : EventArgs
    {
      public InitializingResourcesEventArgs(RenderTarget renderTarget, ISceneResources resources, SharpDX.DirectWrite.Factory directWriteFactory)
      {
        RenderTarget = renderTarget;
        Resources = resources;
        DirectWriteFactory = directWriteFactory;
      }

      public ISceneResources Resources { get; private set; }
      public RenderTarget RenderTarget { get; private set; }
      public SharpDX.DirectWrite.Factory DirectWriteFactory { get; private set; }
    }

    public event EventHandler<InitializingResourcesEventArgs> InitializingResources;

    protected virtual void OnInitializingResources(InitializingResourcesEventArgs eventArgs)
    {
      var handler = InitializingResources;
      if (handler != null) handler(this, eventArgs);
    }
  }
}
