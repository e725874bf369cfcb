using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CentralServer;
using CentralServer.Audit;
using CentralServer.ServerConnection;

namespace Garvanex.Data
{
	/// <summary>
	/// Class that allows to read CS objects from CS, to update them in CS and to read audit records.
	/// It wraps a call to CS.
	/// </summary>
	public class DataManager : IDisposable
	{
        #region Nested types

	    public class DataUpdatedEventArgs : EventArgs
	    {
	        public DataUpdatedEventArgs(UpdateRequest request, UpdateResult result)
	        {
	            UpdateRequest = request;
	            UpdateResult = result;
	        }
	       
            /// <summary>
            /// Gets the update request.
            /// </summary>
            public UpdateRequest UpdateRequest { get; private set; }

            /// <summary>
            /// Gets the update result.
            /// </summary>
	        public UpdateResult UpdateResult { get; private set; }

	       }
        #endregion

        /// <summary>
        /// Error code returned by CS when a request was canceled by the user.
        /// </summary>
        private const int RequestCanceledByUserErrorCode = -2130509817;

	    private Modules _modules;
	   /// <summary>
	   /// Gets or sets modules: admin session, audit journal and central server client.
	   /// </summary>
	    public Modules Modules
	    {
            get { return _modules; }
	        set
	        {
	            _modules = value;
                // Setting Modules to null clears all three derived properties, so any later call
                // through them throws NullReferenceException rather than using a stale session.
                if (_modules != null)
	            {
                    AdminSession = _modules.AdminSession;
                    AuditJournal = _modules.AuditJournal;
                    CentralServerClient = _modules.Client;
	            }
                else
	            {
                    AdminSession = null;
                    AuditJournal = null;
                    CentralServerClient = null;
	            }
	        }
	    }

	    /// <summary>
		/// Gets the admin session object.
		/// </summary>
        public AdminSession AdminSession { get; private set; }

		/// <summary>
		/// Gets the audit journal object.
		/// </summary>
        public AuditJournal AuditJournal { get; private set; }

		/// <summary>
		/// Gets the central server client object.
		/// </summary>
        public CentralServerClient CentralServerClient { get; private set; }

		/// <summary>
		/// Invokes a CS method that requests one or more objects from CS.
		/// </summary>
		/// <param name="request">Object request</param>
		/// <returns>Object result from CS.</returns>
		public ObjectResult GetObjects(ObjectRequest request)
		{
            try
            {
                return AdminSession.GetObjects(request);
            }
            catch (CSException exception)
            {
                // Only the cancel code is swallowed, and then the method returns null; every other
                // CS error is wrapped with its text message, so callers must treat null as
                // "cancelled" rather than as an empty result.
                if (exception.ErrorCode != RequestCanceledByUserErrorCode)
                    throw new Infrastructure.Exceptions.GarvanexException(CSException.GetErrorMessage(exception.ErrorCode), exception);
            }
            return null;
        }

        /// <summary>
        /// Invokes a CS method that requests one or more objects from CS in the backtround.
        /// </summary>
        /// <param name="request">Object request</param>
        /// <param name="cancellationToken">Defines whther to continue working.</param>
        /// <returns>Task.</returns>
        public Task<ObjectResult> GetObjectsAsync(ObjectRequest request, CancellationToken cancellationToken)
        {
            // The token only stops the task from starting; once GetObjects runs it is not
            // observed, so a cancelled token cannot abort a request already sent to CS.
            return Task<ObjectResult>.Factory.StartNew(() => GetObjects(request), cancellationToken);
        }

        /// <summary>
        /// Invokes a CS method that requests one or more objects from CS.
        /// </summary>
        /// <param name="request">Extended object request</param>
        /// <returns>Object result from CS.</returns>
        public ObjectResult GetObjects(ObjectRequestEx request)
        {
            try
            {
                return AdminSession.GetObjects(request);
            }
            catch (CSException exception)
            {
                if (exception.ErrorCode != RequestCanceledByUserErrorCode)
                    throw new Infrastructure.Exceptions.GarvanexException(CSException.GetErrorMessage(exception.ErrorCode), exception);
            }
            return null;
        }

        /// <summary>
        /// Gets CS object.
        /// </summary>
        /// <typeparam name="T">Type of the object.</typeparam>
        /// <param name="resource">Resource of the object.</param>
        /// <returns>Loaded object.</returns>
        public T LoadObject<T>(IResource resource)
        {
            var request = new ObjectRequestEx { Resources = { resource } };
            var result = GetObjects(request);
            // GetObjects returns null on a cancelled request, so this line throws in that case if
            // GetCsObjects does not accept a null result.
            var objects = result.GetCsObjects<T>();
            // SingleOrDefault throws when CS returns more than one object for the resource, and
            // gives default(T) when it returns none.
            return objects.SingleOrDefault();
        }

        /// <summary>
        /// Invokes a CS method that requests one or more objects from CS.
        /// </summary>
        /// <param name="request">Extended object request</param>
        /// <param name="cancellationToken">Defines whther to continue working.</param>
        /// <returns>Task.</returns>
        public Task<ObjectResult> GetObjectsAsync(ObjectRequestEx request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task<ObjectResult>.Factory.StartNew(() => GetObjects(request), cancellationToken);
        }

        /// <summary>
        /// Invokes a CS method that creates, updates or removes objects in CS.
        /// </summary>
        /// <param name="request">Update request</param>
        /// <returns>Object result.</returns>
        public UpdateResult UpdateObjects(UpdateRequest request)
        {
            try
            {
                // Subscribers are notified only when CS reports error code 0; a non-zero code is
                // still returned to the caller but raises no event.
                var result = AdminSession.UpdateObjects(request);
                if (result.ErrorCode == 0)
                    OnDataUpdated(new DataUpdatedEventArgs(request, result));
                return result;
            }
            catch (CSException exception)
            {
                if (exception.ErrorCode != RequestCanceledByUserErrorCode)
                    throw new Infrastructure.Exceptions.GarvanexException(CSException.GetErrorMessage(exception.ErrorCode), exception);
            }
		    return null;
        }

		/// <summary>
		/// Executes some workload synchronously.
		/// </summary>
		/// <typeparam name="T">Return value</typeparam>
		/// <param name="func">A function to be executed.</param>
		/// <returns>Result of the function execution.</returns>
		public T Do<T>(Func<AdminSession, T> func)
		{
            try
		    {
                // Any CSException thrown by the workload is treated the same way as in GetObjects:
                // a user cancel yields default(T), so for reference types null.
                return func(AdminSession);
		    }
		    catch (CSException exception)
		    {
		        if (exception.ErrorCode != RequestCanceledByUserErrorCode)
		            throw new Infrastructure.Exceptions.GarvanexException(CSException.GetErrorMessage(exception.ErrorCode), exception);
		    }
            return default(T);
		}

		/// <summary>
		/// Executes some workload asynchronously.
		/// </summary>
		/// <typeparam name="T">Return value</typeparam>
		/// <param name="func">Function to be executed.</param>
		/// <param name="cancellationToken">Defines whther to continue working.</param>
		/// <returns>Result of the function execution.</returns>
		public Task<T> DoAsync<T>(Func<AdminSession, T> func, CancellationToken cancellationToken)
		{
            // As with GetObjectsAsync, the token only prevents the start of the task; the workload
            // itself receives no token.
            var task = Task<T>.Factory.StartNew(() => Do(func), cancellationToken);
            return task;
		}

		/// <summary>
		/// Executes some workload synchronously.
		/// </summary>
		/// <param name="action">Action to be executed.</param>
		public void Do(Action<AdminSession> action)
		{
		    try
		    {
                 action(AdminSession);
		    }
		    catch (CSException exception)
		    {
		        if (exception.ErrorCode != RequestCanceledByUserErrorCode)
		            throw new Infrastructure.Exceptions.GarvanexException(CSException.GetErrorMessage(exception.ErrorCode), exception);
		    }
        }

		/// <summary>
		/// Executes some workload asynchronously.
		/// </summary>
		/// <param name="func">Function to be executed.</param>
		/// <returns>Result of the function execution.</returns>
		public Task DoAsync(Action<AdminSession> func)
		{
            // No token is taken here, so this task cannot be cancelled before it starts.
            var task = Task.Factory.StartNew(() => Do(func));
            return task;
		}

		/// <summary>
		/// Occurs right aftre new data was updated in CS.
		/// </summary>
		public event EventHandler<DataUpdatedEventArgs> DataUpdated;

		/// <summary>
		/// Raises the DataUpdated event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnDataUpdated(DataUpdatedEventArgs e)
		{
            // Copying the delegate to a local first keeps the null check and the call on the same
            // list even if a handler unsubscribes on another thread in between.
            var handler = DataUpdated;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Invokes a CS method that returns audit records for specified filter.
		/// </summary>
		/// <param name="filter">Filter.</param>
		/// <param name="isLimitExceeded">Defines whether the request limit was execeeded.</param>
		/// <returns>Resulted records.</returns>
        public System.Collections.Generic.IList<AuditRecord> GetAuditRecords(AuditJournalFilter filter, out bool isLimitExceeded)
		{
            try
            {
                return AuditJournal.GetRecords(filter, out isLimitExceeded);
            }
            catch (CSException exception)
            {
                if (exception.ErrorCode != RequestCanceledByUserErrorCode)
                    throw new Infrastructure.Exceptions.GarvanexException(CSException.GetErrorMessage(exception.ErrorCode), exception);
                // An out parameter must be assigned on every path that returns normally, so a
                // cancelled read reports false together with a null list.
                isLimitExceeded = false;
            }
            return null;
		}

        /// <summary>
        /// Gets whether the object is already disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }
		
        #region IDisposable Members

        public void Dispose()
        {
            // Only the flag is set; the modules are not released here.
            IsDisposed = true;
        }

        #endregion
	}
}
