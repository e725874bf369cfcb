/*
 * Defers an action to a DispatcherTimer so that repeated requests inside the interval run it once,
 * on the dispatcher's thread. BeginDeferredInvoke starts an idle timer, or restarts it when
 * ExtendTimeout is true, which makes the delay a debounce. The tick handler stops the timer before
 * running the action, so each burst of requests produces one call.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace CSM.Common
{
	public class DeferredDispatcherInvoker
	{
		readonly Action _action;

		readonly DispatcherTimer _timer;

		public DeferredDispatcherInvoker(Dispatcher dispatcher, DispatcherPriority priority, TimeSpan interval, Action action)
		{
			if(dispatcher == null || action == null)
				throw new ArgumentNullException();

			_action = action;
			// Created disabled, so nothing runs until BeginDeferredInvoke is called.
			_timer = new DispatcherTimer(interval, priority, OnDispatcherTimer, dispatcher) { IsEnabled = false };
			ExtendTimeout = false;
		}

		public DeferredDispatcherInvoker(DispatcherPriority priority, TimeSpan interval, Action action): this(Dispatcher.FromThread(Thread.CurrentThread), priority, interval, action) { }

		public DeferredDispatcherInvoker(TimeSpan interval, Action action): this(DispatcherPriority.Normal, interval, action) { }

		/// <summary>Если <b>true</b> при каждом вызове <b>BeginDeferredInvoke</b> будет отодвигаться таймаут</summary>
		public bool ExtendTimeout { get; set; }

		public void BeginDeferredInvoke()
		{
			if(ExtendTimeout)
			{
				_timer.Stop();
				_timer.Start();
			}
			else if(!_timer.IsEnabled)
			{
				_timer.Start();
			}
		}

		public void CancelDeferredInvoke()
		{
			_timer.Stop();
		}

		void OnDispatcherTimer(object sender, EventArgs e)
		{
			Ralsavel.Diagnostics.Trace.Assert(_timer.IsEnabled, null);
			_timer.Stop();
			_action();
		}
	}
}
