/*
 * Adds a List-style ForEach that runs an action on each element of a BindingCollection in order.
 */
using System;

namespace CSM.Common
{
	public static class BindingCollectionExtensions
	{
		public static void ForEach<T>(this BindingCollection<T> source, Action<T> action)
		{
			foreach(T element in source)
				action(element);
		}
	}
}
