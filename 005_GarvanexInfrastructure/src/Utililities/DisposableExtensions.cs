/*
 * Adds reference counting to any IDisposable through one static RefCounter shared by every caller.
 * Whenever the counter raises ObjectRefReleased, the object named in the event is disposed.
 */
using System;

namespace Garvanex.Infrastructure.Utililities
{
    public static class DisposableExtensions
    {
        #region Fields

        /// <summary>
        /// Static, so counts for one object add up across all callers and threads.
        /// </summary>
        static readonly RefCounter<IDisposable> RefCounter;

        #endregion

        static DisposableExtensions()
        {
            RefCounter = new RefCounter<IDisposable>();
            RefCounter.ObjectRefReleased += RefCounterObjectRefReleased;
        }

        #region Class Methods

        public static void AddRef(this IDisposable @object)
        {
            RefCounter.AddRef(@object);
        }

        public static int GetRefCount(this IDisposable @object)
        {
            return RefCounter.GetRefCount(@object);
        }

        public static void ReleaseRef(this IDisposable @object)
        {
            RefCounter.ReleaseRef(@object);
        }

        public static IDisposable UseRef(this IDisposable @object)
        {
            return RefCounter.UseRef(@object);
        }

        private static void RefCounterObjectRefReleased(object sender, RefCounter<IDisposable>.RefEventArgs e)
        {
            e.Object.Dispose();
        }

        #endregion
    }
}
