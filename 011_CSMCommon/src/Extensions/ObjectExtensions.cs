/*
 * SafeDispose disposes a value only if it implements IDisposable, and does nothing for null or
 * other objects.
 */
using System;

namespace CSM.Common.Extensions {
	public static class ObjectExtensions {
		public static void SafeDispose(this object obj) {
			var disposable = obj as IDisposable;
			disposable?.Dispose();
		}

		public static void Use<T>(this T item, Action<T> action) {
			action(item);
		}
	}
}
