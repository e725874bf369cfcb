/*
 * Holds process-wide shell state: the current session and the values derived from it, the captured
 * UI synchronization context, events, lookups, formatters and map data factories. It also has
 * helpers that open server connections and run code on the UI thread. The static constructor calls
 * Reset and subscribes to dialog events, so a dialog whose Id has a stored default result can be
 * skipped, and a bypass choice is saved. Reset captures the context of the thread that calls it,
 * so the first access to Globals decides which thread counts as UI. After CloseCurrentSession, any
 * attempt to show a dialog throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Map.Data;
using Garvanex.Shell.Views.TableViews;
using Garvanex.D2D.Maps;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.DetailViews.GeoMap.Data;

namespace Garvanex.Shell
{
    public static class Globals
    {
        public static Events Events;

        public static readonly Lookups Lookups;

        public static bool ShowLogin;

        public static bool IsSessionClosed;

        public static readonly FormatterCollection Formatters;

       
        public static readonly IMapDataFactory ImageMapDataFactory;
        public static readonly IMapDataFactory GeoMapDataFactory;

        public static ConsoleApplication ConsoleApplication { get; set; }

        /// <summary>
        /// Throws when there is no session, unlike the collection properties below.
        /// </summary>
        public static CentralServer.License License
        {
            get 
            {
                return CurrentSession.License; 
            }
        }

        public static SynchronizationContext SynchronizationContext { get; private set; }

        public static Session CurrentSession { get; private set; }

        public static ICollection<Feature> Features
        {
            get
            {
                // With no session or no feature set, this returns a new empty set on each call, so
                // items added to it are lost.
                return CurrentSession != null && CurrentSession.Features != null
                           ? CurrentSession.Features
                           : new SortedSet<Feature>();
            }
        }

        public static ICollection<AdminPermissions> AdminPermissions
        {
            get
            {
                return CurrentSession != null && CurrentSession.AdminPermissions != null
                           ? CurrentSession.AdminPermissions
                           : new SortedSet<AdminPermissions>();
            }
        }

        public static ICollection<CSObjectTypes> AllowedObjectTypes
        {
            get
            {
                return CurrentSession != null && CurrentSession.AllowedObjectTypes != null
                           ? CurrentSession.AllowedObjectTypes
                           : new SortedSet<CSObjectTypes>();
            }
        }

        static Globals()
        {
            ImageMapDataFactory = new GarvanexImageMapDataFactory();
            GeoMapDataFactory = new GarvanexGeoMapDataFactory();
            Formatters = new FormatterCollection();
            // The same formatter collection is shared with the controls layer and used to build
            // Lookups.
            UiGlobals.FormaterCollection = Formatters;
            Lookups = new Lookups(Formatters);
            Reset();
            Garvanex.Infrastructure.Bindings.DialogUtils.DialogShowing += DialogUtils_DialogShowing;
            Garvanex.Infrastructure.Bindings.DialogUtils.DialogProcessed += DialogUtilsDialogProcessed;
        }

        /// <summary>
        /// Builds a new restriction on each call. DeviceModel covers both DeviceModel and Device,
        /// and every other type covers only itself.
        /// </summary>
        public static IRestriction GetCsObjectEditRestriction(CSObjectTypes csObjectType)
        {
            switch (csObjectType)
            {
                // Special case: devices will use the restriction to edit device types
                case CSObjectTypes.DeviceModel:
                    return new ObjectTypesRestriction(CSObjectTypes.DeviceModel,CSObjectTypes.Device);
                default:
                {
                    return new ObjectTypesRestriction(csObjectType);
                }
            }
        }

        /// <summary>
        /// After a dialog closes, a form that offers a default result and has an Id either stores
        /// its result as the default, when bypass was chosen, or drops any stored default.
        /// </summary>
        private static void DialogUtilsDialogProcessed(object sender, global::Garvanex.Infrastructure.Bindings.DialogUtils.DialogProcessedEventArgs e)
        {
            IDefaultDialogResultProvider form = e.Form as IDefaultDialogResultProvider;
            if(form == null)
            {
                return;
            }
            if(form.Id == null)
            {
                return;
            }
            if(form.IsBypass)
            {
                // An existing entry for this Id is overwritten, otherwise a new one is appended.
                // The settings are saved in both cases.
                var defaultDialogSetting = ConsoleApplication.DialogSettings.DialogResults.FirstOrDefault(x => x.Id == form.Id);
                if(defaultDialogSetting == null)
                {
                    defaultDialogSetting = new DefaultDialogResult { Id = form.Id };
                    ConsoleApplication.DialogSettings.DialogResults.Add(defaultDialogSetting);
                }

                defaultDialogSetting.DialogResult = form.DialogResult;
                ConsoleApplication.DialogSettings.Save();
            }
            else
            {
                var defaultDialogResult = ConsoleApplication.DialogSettings.DialogResults.FirstOrDefault(x => x.Id == form.Id);
                if(defaultDialogResult!=null)
                {
                    // Only the first matching entry is removed, and the settings are saved only
                    // when something was removed.
                    ConsoleApplication.DialogSettings.DialogResults.Remove(defaultDialogResult);
                    ConsoleApplication.DialogSettings.Save();
                }
            }
        }

        private static void DialogUtils_DialogShowing(object sender, global::Garvanex.Infrastructure.Bindings.DialogUtils.DialogShowingEventArgs e)
        {
            // This check comes before the form test, so once the session is closed, showing any
            // dialog throws, whatever its type.
            if(IsSessionClosed)
            {
                throw new GarvanexException("Session is closed");
            }

            IDefaultDialogResultProvider form = e.Form as IDefaultDialogResultProvider;
            if(form == null)
            {
                return;
            }
            if(form.Id == null)
            {
                return;
            }
            var defaultDialogSettings = ConsoleApplication.DialogSettings.DialogResults.FirstOrDefault(x => x.Id == form.Id);
            if(defaultDialogSettings == null)
            {
                return;
            }

            // The dialog is suppressed only when Apply accepts the stored result.
            bool apply = form.Apply(defaultDialogSettings.DialogResult);
            if(!apply)
            {
                return;
            }

            e.Cancel = true;
        }

        public static void Reset()
        {
            Events = new Events();
            
            // Installs a WinForms context on the calling thread if its current one is of another
            // kind. After this, SynchronizationContext is not null.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            }

            SynchronizationContext = SynchronizationContext.Current;
            if(CurrentSession != null)
            {
                CurrentSession.Dispose();
            }
            CurrentSession = null;

            ShowLogin = false;
            IsSessionClosed = false;
        }

        public static void StartSession(GarvanexConnection connection)
        {
            // The old session is disposed and cleared first, so if Initialize throws,
            // CurrentSession stays null.
            if(CurrentSession != null)
            {
                CurrentSession.Dispose();
                CurrentSession = null;
            }

            var newSession = new Session();
            // The session holds its connection: a caller's UseRef on it no longer disposes it.
            Garvanex.Infrastructure.Utililities.DisposableExtensions.AddRef(connection);
            // Code that also locks the connection's SyncRoot waits while the session initializes.
            lock(connection.SyncRoot)
            {
                newSession.Initialize(connection);
            }
            CurrentSession = newSession;
        }

        public static void CloseCurrentSession()
        {
            IsSessionClosed = true;
            // Reverse buffers the whole list, so forms closing during the loop do not disturb it.
            // The most recently opened form closes first.
            foreach(Form openForm in Application.OpenForms.Cast<Form>().Reverse())
            {
                openForm.Close();
            }
            ShowLogin = true;
        }

        public static GarvanexConnection OpenConnection(string host, string user = null, string password = null)
        {
            string predefinedUser = null;
            string predefinedPassword = null;
            // Missing credentials are filled from the current session's connection. For example,
            // passing only a user keeps that user and takes the session's password. With no
            // session they stay null.
            if(CurrentSession != null)
            {
                // Get predefined values from the current session
                if(user == null || password == null)
                {
                    string type;
                    CurrentSession.Connection.GetConnectionInfo(out type, out predefinedUser, out predefinedPassword);
                }
            }

            var result = GarvanexConnection.CreateConnection(host, user ?? predefinedUser, password ?? predefinedPassword, false);
            // If connecting fails, the connection is disposed, any error from disposal is
            // swallowed, and the original exception is rethrown.
            try
            {
                result.ConnectSynchronously();
            }
            catch(Exception)
            {
                try
                {
                    result.Dispose();
                }
                catch { }
                throw;
            }
            return result;
        }

        public static GarvanexConnection OpenConnection(int serverId)
        {
            // The current server's id returns the existing connection. Any other id is resolved to
            // a host, and a new connection is connected there with the session's credentials.
            // Throws when there is no session.
            if (serverId == CurrentSession.Server.Get(x => x.Id, 0))
            {
                return CurrentSession.Connection;
            }
            var host = CurrentSession.DataManager.Do(x => x.GetServerWithConnection(serverId)).Host;
            return OpenConnection(host);
        }

        /// <summary>
        /// Unlike OpenConnection(int), this creates a new connection but does not connect it, and
        /// it always takes the user and password from the session.
        /// </summary>
        public static GarvanexConnection GetConnection(int serverId)
        {
            if (serverId == CurrentSession.Server.Get(x => x.Id, 0))
            {
                return CurrentSession.Connection;
            }
            var host = CurrentSession.DataManager.Do(x => x.GetServerWithConnection(serverId)).Host;
            
            string user = null;
            string password = null;

            if (CurrentSession != null)
            {
                // Get credentials from the current session
                string type;
                CurrentSession.Connection.GetConnectionInfo(out type, out user, out password);
            }

            var result = GarvanexConnection.CreateConnection(host, user, password, false);

            return result;
        }

        /// <summary>
        /// Runs func on the UI context and waits for its value. If the context is gone, the
        /// supplied fallback is returned. Other exceptions from func reach the caller.
        /// </summary>
        public static TResult SendOnUi<TResult>(Func<TResult> func, TResult result = default(TResult))
        {
            try
            {
                if (SynchronizationContext != null)
                {
                    SynchronizationContext.Send(x => result = func(), null);
                }
                else
                {
                    result = func();
                }
            }
            catch (InvalidAsynchronousStateException) { } // The context is gone - slight race condition with back-end thread. 
            return result;
        }

        /// <summary>
        /// Blocks until the action has run on the UI context.
        /// </summary>
        public static void SendOnUi(System.Action action)
        {
            try
            {
                if (SynchronizationContext != null)
                {
                    SynchronizationContext.Send(x => action(), null);
                }
                else
                {
                    action();
                }
            }
            catch (InvalidAsynchronousStateException) { } // The context is gone - slight race condition with back-end thread. 
        }

        /// <summary>
        /// Queues the action and returns at once, so exceptions thrown by the action surface on the
        /// UI thread, not to this caller.
        /// </summary>
        public static void PostOnUi(System.Action action)
        {
            try
            {
                if (SynchronizationContext != null)
                {
                    SynchronizationContext.Post(x => action(), null);
                }
                else
                {
                    action();
                }
            }
            catch (InvalidAsynchronousStateException) { } // The context is gone - slight race condition with back-end thread. 
        }
    }
}
