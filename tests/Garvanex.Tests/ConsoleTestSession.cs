using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Tools;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Tests
{
    /// <summary>
    /// The console's session as ConsoleApplication starts it after the login (Globals.StartSession),
    /// against a server that keeps its objects in a file of its own, with the thread that makes it
    /// as the console's UI thread (<see cref="UiThreadContext"/>). Test classes that use it
    /// belong to the "Central server" collection and make it in the test method, not in their
    /// constructor: xunit wraps the context the method starts with in one that waits, after the
    /// method, for everything posted through it, and nothing handles the thread's messages then.
    /// </summary>
    public sealed class ConsoleTestSession : IDisposable
    {
        private readonly string _store;
        private readonly UiThreadContext _ui;

        public ConsoleTestSession()
        {
            _store = Path.Combine(Path.GetTempPath(), "garvanex-console-" + Guid.NewGuid().ToString("N") + ".store");
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, _store);
            _ui = new UiThreadContext();
            // Globals.Reset puts Mono's WinForms context on the thread; the thread's own goes back
            // before the connection is made, since the connection sends to the context it is made on.
            Globals.Reset();
            _ui.Install();
            Connection = GarvanexConnection.CreateConnection("localhost", "admin", string.Empty, false);
            Connection.ConnectSynchronously();
            Globals.StartSession(Connection);
            // As Program.Main and ConsoleApplication set the console up around the login.
            Globals.ConsoleApplication = new ConsoleApplication { DialogSettings = new DialogSettings(), UpdateNotificationSettings = new UpdateNotificationSettings() };
            ServerModelHelpers.RelationTypes = Globals.CurrentSession.DataManager.Do(x => x.GetRelationTypes());
            ServerModelHelpers._resourcesPermissions = Globals.CurrentSession.DataManager.Do(x => x.GetResourcesPermissions());
        }

        public GarvanexConnection Connection { get; private set; }

        /// <summary>The view the console opens to edit a stored object (Utils.EditCSObject), the object loaded.</summary>
        public static IView OpenEditor(ICSObject csObject)
        {
            var view = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(csObject.GetType()).DefaultViewType);
            ((ICsObjectEditorProvider)view.ViewModel).CsObjectEditor.LoadObject(csObject);
            return view;
        }

        /// <summary>The view the console opens for a new object of the type (Utils.CreateCSObject).</summary>
        public static IView OpenNewEditor(CSObjectTypes type)
        {
            var view = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(type).DefaultViewType);
            var editor = ((ICsObjectEditorProvider)view.ViewModel).CsObjectEditor;
            editor.Context = new ResourceContext();
            editor.CreateObject();
            return view;
        }

        /// <summary>The control and every control inside it.</summary>
        public static System.Collections.Generic.List<Control> AllControls(Control root)
        {
            var controls = new System.Collections.Generic.List<Control> { root };
            for (int i = 0; i < controls.Count; i++)
                controls.AddRange(controls[i].Controls.Cast<Control>());
            return controls;
        }

        public Session Session
        {
            get { return Globals.CurrentSession; }
        }

        public void Dispose()
        {
            LocalServer.SetLicense(LicenseTypes.Free, LicenseFeatures.None);
            Globals.ConsoleApplication = null;
            Globals.Reset();
            Connection.Dispose();
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, null);
            if (File.Exists(_store))
                File.Delete(_store);
            _ui.Dispose();
        }
    }

    /// <summary>
    /// The UI thread's context as a window's message loop gives it: what is posted or sent to it runs
    /// on the thread that made it whenever that thread handles its messages (<see cref="Pump"/>,
    /// a modal dialog's loop). Mono's WindowsFormsSynchronizationContext instead hands everything to
    /// one control of the first thread in the process that made such a context, which in a test run
    /// is a pool thread of some other test that handles no messages, so a Send to it waits forever.
    /// While this context lives, new controls leave it on the thread (AutoInstall is off).
    /// </summary>
    public sealed class UiThreadContext : SynchronizationContext, IDisposable
    {
        private readonly SynchronizationContext _previous = Current;
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly Control _control;

        public UiThreadContext()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            _control = new Control();
            _control.CreateControl();
            Install();
        }

        /// <summary>Makes this the thread's context and the console's UI context (Globals.SynchronizationContext).</summary>
        public void Install()
        {
            SetSynchronizationContext(this);
            typeof(Globals).GetProperty("SynchronizationContext").SetValue(null, this);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // What is left when the context ends is dropped, as for a window that is gone: it does
            // not run in a later test that handles the thread's messages.
            try
            {
                _control.BeginInvoke(new System.Action(() =>
                {
                    if (!_control.IsDisposed)
                        d(state);
                }));
            }
            catch (InvalidOperationException) { }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (!_control.InvokeRequired)
                d(state);
            else if (_control.IsDisposed)
                throw new InvalidAsynchronousStateException("The UI thread's work is over.");
            else
                _control.Invoke(d, state);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>Handles the thread's messages (and so what was posted to it) until done holds or the time is up; returns done().</summary>
        public static bool Pump(Func<bool> done, double seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            Application.DoEvents();
            while (!done() && DateTime.Now < end)
            {
                Thread.Sleep(20);
                Application.DoEvents();
            }
            return done();
        }

        public void Dispose()
        {
            _control.Dispose();
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            SetSynchronizationContext(_previous);
        }
    }
}
