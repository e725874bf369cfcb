/*
 * Hands out ListChanged-suspension handles for a BindingList from a shared, lock-guarded registry
 * that keeps at most one BindingListMonitor per list. A monitor leaves the registry when it raises
 * Released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace Garvanex.Infrastructure.Bindings
{
	public static class BindingListMonitorManager<T>
	{
		private static readonly IList<BindingListMonitor<T>> Monitors = new List<BindingListMonitor<T>>();

		public static IDisposable SuspendListChangedEvents(BindingList<T> target, bool update = true)
		{
			BindingListMonitor<T> monitor;
			lock (Monitors)
			{
				// Lookup is by list reference, so later callers reuse the existing monitor and the
				// update flag given when it was first created.
				monitor = Monitors.FirstOrDefault(x => x.BindingList == target);
				if (monitor == null)
				{
					monitor = new BindingListMonitor<T>(target, update);
					monitor.Released += monitor_Released;
					Monitors.Add(monitor);
				}

				return monitor.Use();
			}
		}

		private static void monitor_Released(object sender, EventArgs e)
		{
			lock (Monitors)
			{
				var monitor = (BindingListMonitor<T>)sender;
				Monitors.Remove(monitor);
				monitor.Released -= monitor_Released;
			}
		}

	}
}
