/*
 * Gives Dispatcher Action-typed invoke helpers, and delayed invocation built on a one-shot
 * DispatcherTimer created on the target dispatcher.
 */
using System;
using System.Windows.Threading;

namespace CSM.Common.Extensions
{
    public static class DispatcherExtensions
    {
        public static void BeginInvoke(this Dispatcher dispatcher, Action action)
        {
            dispatcher.BeginInvoke(action);
        }

        public static void BeginInvoke(this Dispatcher dispatcher, DispatcherPriority priority, Action action)
        {
            dispatcher.BeginInvoke(priority, action);
        }

        public static void DelayInvoke(this Dispatcher dispatcher, TimeSpan delay, DispatcherPriority priority, Action action)
        {
            var timer = new DispatcherTimer(priority, dispatcher) { Interval = delay };
            timer.Tick += (s, e) =>
            {
                // Stopping before calling the action makes each DelayInvoke run its action once; a
                // 500 ms delay fires one Tick about 500 ms later on the dispatcher's thread.
                timer.Stop();
                action();
            };
            timer.Start();
        }

        public static void DelayInvoke(this Dispatcher dispatcher, TimeSpan delay, Action action)
        {
            dispatcher.DelayInvoke(delay, DispatcherPriority.Normal, action);
        }
    }
}
