/*
 * UI input source contract in Windows Forms types: a System.Drawing client size, mouse move,
 * wheel, down and up events carrying HandledMouseEventArgs, plus key down, mouse leave and resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.D2D
{
    public interface IUiEventSource
    {
        Size ClientSize { get; }
        event EventHandler<HandledMouseEventArgs> MouseMove;
        event EventHandler<HandledMouseEventArgs> MouseWheel;
        event EventHandler<HandledMouseEventArgs> MouseDown;
        event EventHandler<HandledMouseEventArgs> MouseUp;
        event EventHandler<KeyEventArgs> KeyDown;
        event EventHandler MouseLeave;
        event EventHandler Resize;
    }
}
