/*
 * Window helpers for the Win32 layer. They get a window's HwndSource to add or remove message
 * hooks, and they read the non-public _showingAsDialog field by reflection to report whether the
 * window is modal.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;

namespace CSM.Common.Extensions {
	public static class WindowExtensions {
		static WindowExtensions() {
			// Resolved once. If Window has no such field, the type initializer throws and every
			// member of this class becomes unusable.
			ShowingAsDialogFieldInfo = typeof( Window ).GetField( "_showingAsDialog", BindingFlags.Instance | BindingFlags.NonPublic );
			if( ShowingAsDialogFieldInfo == null ) {
				throw new InvalidOperationException();
			}
		}

		private static readonly FieldInfo ShowingAsDialogFieldInfo;

		public static HwndSource GetHwndSource(this Window window) {
			// Throws when no HwndSource exists for the window's handle, so hooks can only be added
			// or removed once that source exists.
			return HwndSource.FromHwnd(new WindowInteropHelper(window).Handle) ?? throw new InvalidOperationException();
		}

		public static void AddHook(this Window window, HwndSourceHook hook) {
			window.GetHwndSource().AddHook(hook);
		}

		public static void RemoveHook(this Window window, HwndSourceHook hook) {
			window.GetHwndSource().RemoveHook(hook);
		}

		public static bool IsModal(this Window window ) {
			return (bool)ShowingAsDialogFieldInfo.GetValue( window );
		}
	}
}
