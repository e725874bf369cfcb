/*
 * Answers whether a WPF window, or any window of the application, holds the Win32 foreground, and
 * orders WPF windows by the native z-order. It can also place one window directly below another
 * without activating it. Handles come from WindowInteropHelper or the window's HwndSource and are
 * compared with handles returned by the native calls wrapped in NativeMethods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace CSM.Common
{
	public static class ActiveWindowHelper
	{
		const int SwpNoactivate = 0x0010;
		const int SwpNosize = 0x0001;
		const int SwpNomove = 0x0002;

		public static bool IsWindowActive(Window wnd)
		{
			if(wnd == null)
				return false;

			return NativeMethods.GetForegroundWindow() == new WindowInteropHelper(wnd).Handle;
		}

		public static bool IsApplicationActive()
		{
			return Application.Current.Windows.OfType<Window>().Any(IsWindowActive);
		}

		public static IEnumerable<Window> SortWindows(IEnumerable<Window> unsorted)
		{
			var allDict = new Dictionary<System.IntPtr, Window>();

			try
			{
				// Any exception while collecting handles, such as a duplicate handle in Add, ends
				// collection; windows gathered before it are still sorted.
				foreach(var w in unsorted)
				{
					var src = (HwndSource)PresentationSource.FromVisual(w);
					if(src != null) allDict.Add(src.Handle, w);
				}
			}
			catch(System.Exception) { }

			// Walks the native z-order from the topmost top-level window downward, so windows come
			// out top first; native windows not in the dictionary are skipped.
			var allocator = NativeMethods.GetTopWindow(System.IntPtr.Zero);
			while(allocator != System.IntPtr.Zero)
			{
				if(allDict.ContainsKey(allocator))
				{
					yield return allDict[allocator];
				}
				allocator = NativeMethods.GetWindow(allocator, NativeMethods.GW_HWNDNEXT);
			}
		}

		public static void SetWindowOrder(Window window, Window insertAfter)
		{
			const uint activationStatus = SwpNoactivate | SwpNomove | SwpNosize;
			NativeMethods.SetWindowPos(new WindowInteropHelper(window).Handle, new WindowInteropHelper(insertAfter).Handle, 0, 0, 0, 0, activationStatus);
		}
	}
}
