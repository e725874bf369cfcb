// Stand-in for the operator client's viewport renderer (ViewPortRendering): the callbacks a renderer plug-in implements.
using System;
using System.Windows;

namespace ViewPortRendering
{
    /// <summary>
    /// A plug-in that draws into a viewport. The pointers are those of the viewport's Direct2D
    /// render target and DirectWrite factory; a plug-in wraps them for the length of a call.
    /// </summary>
    public interface IManagedViewPortRenderHandler
    {
        /// <summary>Called when the plug-in is attached, with the target it will draw on.</summary>
        void OnRenderInitialize(IntPtr renderTargetPtr, IntPtr directWriteFactoryPtr);

        /// <summary>Asks whether the plug-in has a new frame for the viewport rectangle; forced asks for one in any case.</summary>
        bool OnPreRender(IntPtr renderTargetPtr, Rect rect, bool forced);

        /// <summary>Draws the frame into the rectangle, inside the viewport's open draw; returns whether it drew.</summary>
        bool OnRender(IntPtr renderTargetPtr, IntPtr directWriteFactoryPtr, Rect rect);

        /// <summary>Called when the plug-in is detached or the target goes away: resources made for it are to be released.</summary>
        void OnRenderDeinitialize();

        void OnSetBackgroundColor(float r, float g, float b);

        void OnSetDPtzPosition(PtzPosition position);

        PtzPosition OnGetDPtzPosition();
    }
}
