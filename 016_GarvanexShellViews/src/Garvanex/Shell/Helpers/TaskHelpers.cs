/*
 * Attaches a fault-only continuation that flattens the task's AggregateException and shows every
 * inner message, one per line, in an error dialog. The original task is returned, not the
 * continuation, so callers still observe its result or fault.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Garvanex.Infrastructure.Bindings;


namespace Garvanex.Shell.Helpers
{
    public static class TaskHelpers
    {
        //------------------------------------------------------------------------
        private static Task HandleException( this Task task, Action<Task> action )
        {
            // The continuation is started but never awaited or returned; it runs only if the task
            // faults.
            task.ContinueWith(action, TaskContinuationOptions.OnlyOnFaulted);
            return task;
        }

        //------------------------------------------------------------------------
        public static Task HandleAndShowException( this Task task )
        {
            Action<Task> action = x =>
            {
                if ( x.Exception != null )
                {
                    var ae = x.Exception.Flatten();
                    var msg = String.Join( Environment.NewLine, ae.InnerExceptions.Select( e => e.Message ) );
                    DialogUtils.ShowError( msg );
                }
            };

            return HandleException( task, action );
        }
    }
}
