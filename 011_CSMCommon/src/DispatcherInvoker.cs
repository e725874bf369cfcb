/*
 * Coalesces repeated requests into a single queued call of an action on the creating thread's
 * dispatcher. A queued call can be cancelled by clearing the _invoked flag that the queued
 * callback checks.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using CSM.Common.Extensions;

namespace CSM.Common
{
	public class DispatcherInvoker
	{
		readonly Dispatcher _dispatcher;
		readonly DispatcherPriority _priority;
		readonly Action _action;

		bool _invoked;

		public DispatcherInvoker(DispatcherPriority priority, Action action)
		{
			_dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
			_priority = priority;
			_action = action;
		}

		public DispatcherInvoker(Action action): this(DispatcherPriority.Normal, action) { }

		public void InvokeOnce()
		{
			if(Thread.CurrentThread != _dispatcher.Thread)
				throw new InvalidOperationException();

			if(_invoked)
				return;

			_dispatcher.BeginInvoke(_priority, OnInvoking);
			_invoked = true;
		}

		public void Cancel()
		{
			_invoked = false;
		}

		void OnInvoking()
		{
			// After Cancel, the callback already queued finds the flag cleared and returns without
			// running the action.
			if(!_invoked)
				return;

			_invoked = false;
			_action();
		}
	}
}
