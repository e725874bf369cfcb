/*
 * Adapts a WPF FrameworkElement to the WinForms-style IUiEventSource events. WPF keyboard, mouse
 * and size notifications are rewritten as KeyEventArgs or HandledMouseEventArgs, with positions
 * converted from device-independent units to physical pixels. A Handled flag set by a listener is
 * copied back to the WPF event. Each public event hooks the element lazily: the first listener
 * attaches the WPF handler, and removing the last one detaches it. Left-button presses can also
 * capture the mouse until the left button is released.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

using Garvanex.D2D;
using Garvanex.Infrastructure.Annotations;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;

namespace Garvanex.Maps
{
  /// <summary>
  /// </summary>
  [UsedImplicitly]
  public class UiEventSource : IUiEventSource
  {
    /// <summary>
    /// </summary>
    private static readonly double DpiScaleX;

    /// <summary>
    /// </summary>
    private static readonly double DpiScaleY;

    /// <summary>
    /// </summary>
    private readonly FrameworkElement _frameworkElement;

    /// <summary>
    /// </summary>
    static UiEventSource()
    {
      // DPI is read once per process from non-public static SystemParameters properties. Both must
      // exist and hold int values: GetProperty returns null for a missing name, the unboxing cast
      // needs an int, and either failure makes the type initializer throw.
      PropertyInfo pixelWidthInfo = typeof(SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static);
      PropertyInfo pixelHeightInfo = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static);
      // Dividing by 96, the DPI at which one WPF unit equals one pixel, gives the unit-to-pixel
      // factor: 144 DPI gives 1.5, and 96 DPI gives 1.0.
      DpiScaleX = (int)pixelWidthInfo.GetValue(null, null) / 96.0;
      DpiScaleY = (int)pixelHeightInfo.GetValue(null, null) / 96.0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UiEventSource"/> class.
    /// </summary>
    /// <param name="uiElement">The UI element.</param>
    public UiEventSource([NotNull] FrameworkElement uiElement)
    {
      _frameworkElement = uiElement;
      // Capture on a left press is on by default; setting it to false stops MouseDown from
      // capturing the mouse.
      IsMouseCaptureEnabled = true;
    }

    /// <summary>
    /// </summary>
    public event EventHandler<KeyEventArgs> KeyDown
    {
      add
      {
        // The WPF handler is attached only when the first listener arrives, so the element carries
        // no handler from this class while nobody listens. MouseDown, MouseLeave, MouseMove,
        // MouseUp, MouseWheel and Resize follow the same pattern.
        if (_keyDown == null)
        {
          _frameworkElement.KeyDown += _uiElement_KeyDown;
        }

        _keyDown += value;
      }

      remove
      {
        _keyDown -= value;
        // Once the last listener is removed the delegate is null again, so the WPF handler is
        // detached and a later add reattaches it exactly once.
        if (_keyDown == null)
        {
          _frameworkElement.KeyDown -= _uiElement_KeyDown;
        }
      }
    }

    /// <summary>
    /// </summary>
    public event EventHandler<HandledMouseEventArgs> MouseDown
    {
      add
      {
        if (_mouseDown == null)
        {
          _frameworkElement.MouseDown += _uiElement_MouseDown;
        }

        _mouseDown += value;
      }

      remove
      {
        _mouseDown -= value;
        if (_mouseDown == null)
        {
          _frameworkElement.MouseDown -= _uiElement_MouseDown;
        }
      }
    }

    /// <summary>
    /// </summary>
    public event EventHandler MouseLeave
    {
      add
      {
        if (_mouseLeave == null)
        {
          _frameworkElement.MouseLeave += _uiElement_MouseLeave;
        }

        _mouseLeave += value;
      }

      remove
      {
        _mouseLeave -= value;
        if (_mouseLeave == null)
        {
          _frameworkElement.MouseLeave -= _uiElement_MouseLeave;
        }
      }
    }

    /// <summary>
    /// </summary>
    public event EventHandler<HandledMouseEventArgs> MouseMove
    {
      add
      {
        if (_mouseMove == null)
        {
          _frameworkElement.MouseMove += _uiElement_MouseMove;
        }

        _mouseMove += value;
      }

      remove
      {
        _mouseMove -= value;
        if (_mouseMove == null)
        {
          _frameworkElement.MouseMove -= _uiElement_MouseMove;
        }
      }
    }

    /// <summary>
    /// </summary>
    public event EventHandler<HandledMouseEventArgs> MouseUp
    {
      add
      {
        if (_mouseUp == null)
        {
          _frameworkElement.MouseUp += _uiElement_MouseUp;
        }

        _mouseUp += value;
      }

      remove
      {
        _mouseUp -= value;
        if (_mouseUp == null)
        {
          _frameworkElement.MouseUp -= _uiElement_MouseUp;
        }
      }
    }

    /// <summary>
    /// </summary>
    public event EventHandler<HandledMouseEventArgs> MouseWheel
    {
      add
      {
        if (_mouseWheel == null)
        {
          _frameworkElement.MouseWheel += _uiElement_MouseWheel;
        }

        _mouseWheel += value;
      }

      remove
      {
        _mouseWheel -= value;
        if (_mouseWheel == null)
        {
          _frameworkElement.MouseWheel -= _uiElement_MouseWheel;
        }
      }
    }

    /// <summary>
    /// </summary>
    public event EventHandler Resize
    {
      add
      {
        if (_resize == null)
        {
          // Resize is driven by the element's SizeChanged event and passes no size; listeners read
          // ClientSize instead.
          _frameworkElement.SizeChanged += _uiElement_SizeChanged;
        }

        _resize += value;
      }

      remove
      {
        _resize -= value;
        if (_resize == null)
        {
          _frameworkElement.SizeChanged -= _uiElement_SizeChanged;
        }
      }
    }

    /// <summary>
    /// </summary>
    public Size ClientSize
    {
      get
      {
        // Converts the laid-out size to whole pixels, truncating: at a scale of 1.5, an
        // ActualWidth of 201 gives 301.5, reported as 301.
        return new Size((int)(_frameworkElement.ActualWidth * DpiScaleX),
                        (int)(_frameworkElement.ActualHeight * DpiScaleY));
      }
    }

    public bool IsMouseCaptureEnabled { get; set; }

    /// <summary>
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnKeyDown(KeyEventArgs e)
    {
      // Raises the private delegate only when something is subscribed; a derived class can
      // override these On methods to change how each event is raised.
      if (_keyDown != null)
      {
        _keyDown(this, e);
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnMouseDown(HandledMouseEventArgs e)
    {
      if (_mouseDown != null)
      {
        _mouseDown(this, e);
      }
    }

    /// <summary>
    /// </summary>
    protected virtual void OnMouseLeave()
    {
      if (_mouseLeave != null)
      {
        _mouseLeave(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnMouseMove(HandledMouseEventArgs e)
    {
      if (_mouseMove != null)
      {
        _mouseMove(this, e);
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnMouseUp(HandledMouseEventArgs e)
    {
      if (_mouseUp != null)
      {
        _mouseUp(this, e);
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnMouseWheel(HandledMouseEventArgs e)
    {
      if (_mouseWheel != null)
      {
        _mouseWheel(this, e);
      }
    }

    /// <summary>
    /// </summary>
    protected virtual void OnResize()
    {
      if (_resize != null)
      {
        _resize(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// </summary>
    private event EventHandler<KeyEventArgs> _keyDown;

    /// <summary>
    /// </summary>
    private event EventHandler<HandledMouseEventArgs> _mouseDown;

    /// <summary>
    /// </summary>
    private event EventHandler _mouseLeave;

    /// <summary>
    /// </summary>
    private event EventHandler<HandledMouseEventArgs> _mouseMove;

    /// <summary>
    /// </summary>
    private event EventHandler<HandledMouseEventArgs> _mouseUp;

    /// <summary>
    /// </summary>
    private event EventHandler<HandledMouseEventArgs> _mouseWheel;

    /// <summary>
    /// </summary>
    private event EventHandler _resize;

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      // KeyInterop yields the Win32 virtual-key code, and the WinForms Keys enum uses the same
      // numbering, so a plain cast gives the matching Keys value. The new args carry only that key
      // code.
      var virtualKeyCode = (Keys)KeyInterop.VirtualKeyFromKey(e.Key);
      var adjustedE = new KeyEventArgs(virtualKeyCode);
      OnKeyDown(adjustedE);
      // Handled is copied back only when a listener set it, so a WPF event that is already marked
      // handled stays handled.
      if (adjustedE.Handled)
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      // GetPosition gives coordinates relative to the element in device-independent units. They
      // are scaled and truncated to pixels, on the same basis as ClientSize.
      Point mousePosition = e.GetPosition(_frameworkElement);
      var adjustedE = new HandledMouseEventArgs(e.ChangedButton.ToMouseButtons(),
                                                e.ClickCount,
                                                (int)(mousePosition.X * DpiScaleX),
                                                (int)(mousePosition.Y * DpiScaleY),
                                                0);
      OnMouseDown(adjustedE);
      if (adjustedE.Handled)
      {
        e.Handled = true;
      }

      // Capture is attempted only for the left button and only while enabled; if CaptureMouse
      // returns false, no release handler is added.
      if (
        (e.ChangedButton == MouseButton.Left)
        && IsMouseCaptureEnabled 
        && _frameworkElement.CaptureMouse())
      {
        // This release handler is separate from the public MouseUp path, so capture is released
        // even when MouseUp has no listeners.
        _frameworkElement.MouseUp += _uiElement_MouseUp2;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_MouseLeave(object sender, MouseEventArgs e)
    {
      OnMouseLeave();
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_MouseMove(object sender, MouseEventArgs e)
    {
      Point mousePosition = e.GetPosition(_frameworkElement);
      // Moves carry no button, click count or wheel delta, only the scaled position.
      var adjustedE = new HandledMouseEventArgs(System.Windows.Forms.MouseButtons.None,
                                                0,
                                                (int)(mousePosition.X * DpiScaleX),
                                                (int)(mousePosition.Y * DpiScaleY),
                                                0);
      OnMouseMove(adjustedE);
      if (adjustedE.Handled)
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      Point mousePosition = e.GetPosition(_frameworkElement);
      var adjustedE = new HandledMouseEventArgs(e.ChangedButton.ToMouseButtons(),
                                                e.ClickCount,
                                                (int)(mousePosition.X * DpiScaleX),
                                                (int)(mousePosition.Y * DpiScaleY),
                                                0);
      OnMouseUp(adjustedE);
      if (adjustedE.Handled)
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_MouseUp2(object sender, MouseButtonEventArgs e)
    {
      // Releases of other buttons are ignored, so capture taken on a left press lasts until the
      // left button comes up. The handler then removes itself, so each capture pairs with a single
      // release.
      if (e.ChangedButton == MouseButton.Left)
      {
        _frameworkElement.MouseUp -= _uiElement_MouseUp2;
        _frameworkElement.ReleaseMouseCapture();
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
    {
      Point mousePosition = e.GetPosition(_frameworkElement);
      // Wheel events pass the WPF Delta through unchanged, with no button and a scaled position.
      var adjustedE = new HandledMouseEventArgs(System.Windows.Forms.MouseButtons.None,
                                                0,
                                                (int)(mousePosition.X * DpiScaleX),
                                                (int)(mousePosition.Y * DpiScaleY),
                                                e.Delta);
      OnMouseWheel(adjustedE);
      if (adjustedE.Handled)
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uiElement_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      OnResize();
    }
  }
}
