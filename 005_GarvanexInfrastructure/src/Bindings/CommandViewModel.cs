/*
 * A view-model base that gathers command-state refreshes and property notifications into one
 * `UpdateState` pass. A pass raises `Updating`, tells each registered command that implements
 * `IRaiseCanExecuteChanged` to raise `CanExecuteChanged`, re-announces properties, may raise an
 * empty property change, and raises `StateChanged`. Calls are ignored while updates are suspended.
 * Calls made during a pass are folded into at most one more pass. Commands set through
 * `SetCommand` or `SetCommandField` replace the previous command in the notified set, and the
 * setters ending in 2 run `UpdateState` after a real change.
 */
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Garvanex.Infrastructure.Bindings
{
    public abstract class CommandViewModel :
        ViewModel,
        ICommandViewModel
    {
        /// <summary>
        /// Caps the `UpdateState` requests counted since the last pass ended; later requests are
        /// dropped until the counters reset.
        /// </summary>
        private const int MAX_REENTRY = 2;
        private readonly IList<ICommand> _commands = new List<ICommand>();
        private readonly Dictionary<string, Func<object>> _registeredProperties = new Dictionary<string, Func<object>>();
        private readonly Dictionary<string, object> _registeredValues = new Dictionary<string, object>();
        /// <summary>
        /// Nesting depth of `SuspendUpdates`; updates run only at zero.
        /// </summary>
        private int _suspendUpdates;
        /// <summary>
        /// 0 when idle, 1 while a pass runs, and 2 once another pass has been asked for during it.
        /// </summary>
        private int _updateCount;
        private int _updateRequestCount;

        protected CommandViewModel()
        {
            this.RaiseEmptyPropertyChanged = true;
        }

        public bool RaiseEmptyPropertyChanged { get; set; }

        public event EventHandler StateChanged;

        public void SuspendUpdates()
        {
            this._suspendUpdates++;
        }

        public void ResumeUpdates(bool force = true)
        {
            // Calls must balance `SuspendUpdates`. Only the call that brings the count back to
            // zero can run an update, and only when `force` is true.
            this._suspendUpdates--;

            if (this._suspendUpdates == 0)
            {
                if (force)
                {
                    this.UpdateState();
                }
            }
        }

        public void Update()
        {
            this.UpdateState();
        }

        public void BeginInit()
        {
            this.SuspendUpdates();
        }

        public void EndInit()
        {
            // Resumes without forcing an update, so ending initialization raises no notifications.
            this.ResumeUpdates(false);
        }

        /// <summary>
        /// BeginInit now and EndInit when the returned scope is disposed.
        /// </summary>
        public IDisposable Initializer()
        {
            this.BeginInit();
            // The scope calls `EndInit` once; disposing it again does nothing.
            return new InitializerScope(this);
        }

        private sealed class InitializerScope : IDisposable
        {
            private CommandViewModel _owner;

            public InitializerScope(CommandViewModel owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                if (_owner != null)
                {
                    _owner.EndInit();
                    _owner = null;
                }
            }
        }

        public void UpdateState()
        {
            if (this._suspendUpdates > 0)
            {
                return;
            }

            this._updateRequestCount++;

            // Example: the outer call is request 1 and runs a pass. A handler calls again as
            // request 2, which marks a second pass. A third call is request 3 and is dropped.
            // Calls during the second pass are also dropped, because the count is not reset until
            // the end.
            if (this._updateRequestCount > MAX_REENTRY)
            {
                return;
            }

            // A nested call only marks that one more pass is needed and returns at once.
            if ((this._updateCount += 1) > 1)
            {
                return;
            }

            try
            {
                while (this._updateCount > 0)
                {
                    try
                    {
                        this.OnUpdating();
                        this.NotifyCommands();
                        this.NotifyProperties(autoOnly: false);

                        // The empty property change is raised only when no nested request has
                        // arrived so far in this pass.
                        if (this._updateCount == 1 && this.RaiseEmptyPropertyChanged)
                        {
                            this.RaisePropertyChanged();
                        }

                        this.OnStateChanged();
                    }
                    finally
                    {
                        // However many requests came in, at most one more pass follows.
                        if ((this._updateCount -= 1) > 1)
                        {
                            this._updateCount = 1;
                        }
                    }
                }
            }
            finally
            {
                // Both counters are reset even if a handler throws, so later calls are not
                // blocked.
                this._updateCount = 0;
                this._updateRequestCount = 0;
            }
        }

        public bool IsUpdating
        {
            get { return this._updateCount > 0; }
        }

        public event EventHandler Updating;

        protected virtual void NotifyCommands()
        {
            // Only commands that implement `IRaiseCanExecuteChanged` are told to refresh.
            foreach (var command in this._commands.OfType<IRaiseCanExecuteChanged>())
            {
                command.RaiseCanExecuteChanged();
            }
        }

        protected virtual void OnStateChanged()
        {
            var handler = this.StateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnUpdating()
        {
            var handler = this.Updating;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected void RegisterCommand(ICommand command)
        {
            this._commands.Add(command);
        }

        /// <summary>
        /// Registers a property that each update re-announces when its value changed since the
        /// last update, as [NotifyPropertyChanged] properties are; with notify false it is not
        /// registered.
        /// </summary>
        protected void RegisterProperty<TObject, TProperty>(Expression<Func<TObject, TProperty>> selector, bool notify = true)
            where TObject : CommandViewModel
        {
            if (!notify)
            {
                return;
            }

            var propertyWrapper = PropertyWrapperFactory.CreatePropertyWrapper(selector, true);
            // Keyed by property name, so registering the same name again replaces the getter.
            this._registeredProperties[propertyWrapper.Name] = () => propertyWrapper.Get((TObject)this);
        }

        protected override void NotifyProperties(bool autoOnly = false)
        {
            base.NotifyProperties(autoOnly);

            if (autoOnly)
            {
                return;
            }

            foreach (var property in this._registeredProperties)
            {
                var value = property.Value();
                object previous;
                var known = this._registeredValues.TryGetValue(property.Key, out previous);
                this._registeredValues[property.Key] = value;

                // The first pass after registration always announces the property; after that,
                // only a change by `object.Equals` does.
                if (!known || !object.Equals(previous, value))
                {
                    this.OnPropertyChanged(property.Key);
                }
            }
        }

        internal static void AssignCommand<TObject, TProperty>(TObject model, Expression<Func<TObject, TProperty>> selectorExpression, TProperty command)
            where TObject : CommandViewModel
            where TProperty : ICommand
        {
            SetCommand(model, selectorExpression, command);
        }

        protected static void SetCommand<TObject, TProperty>(TObject model, Expression<Func<TObject, TProperty>> selectorExpression, TProperty command)
            where TObject : CommandViewModel
            where TProperty : ICommand
        {
            var propertyWrapper = PropertyWrapperFactory.CreatePropertyWrapper(selectorExpression, true);
            var existingCommand = propertyWrapper.Get(model);

            // An equal command is a no-op, so it is not registered twice.
            if (object.Equals(existingCommand, command))
            {
                return;
            }

            if (existingCommand != null)
            {
                model.UnregisterCommand(existingCommand);
            }

            propertyWrapper.Set(model, command);

            // The value is read back after setting, so the command registered is the one the
            // property actually holds.
            var newCommand = propertyWrapper.Get(model);

            if (newCommand != null)
            {
                model.RegisterCommand(newCommand);
            }
        }

        /// <summary>
        /// SetCommand for a command property of this view model, named by x => Property.
        /// </summary>
        protected void SetCommand<TProperty>(Expression<Func<object, TProperty>> selectorExpression, TProperty command)
            where TProperty : ICommand
        {
            // The selector names a property of this object; its lambda parameter is typed `object`
            // and is not used to reach it.
            var propertyWrapper = new PropertyWrapper<object, TProperty>(ReflectionHelpers.GetPropertyInfo(selectorExpression), true);
            var existingCommand = propertyWrapper.Get(this);

            if (object.Equals(existingCommand, command))
            {
                return;
            }

            if (existingCommand != null)
            {
                UnregisterCommand(existingCommand);
            }

            propertyWrapper.Set(this, command);

            var newCommand = propertyWrapper.Get(this);

            if (newCommand != null)
            {
                RegisterCommand(newCommand);
            }
        }

        protected bool SetCommandField(ref ICommand field, ICommand value)
        {
            var oldCommand = field;

            // Registration changes only when `SetField` reports the field as changed.
            if (!SetField(ref field, value))
            {
                return false;
            }

            if (oldCommand != null)
            {
                this.UnregisterCommand(oldCommand);
            }

            if (field != null)
            {
                this.RegisterCommand(field);
            }

            return true;
        }

        protected bool SetCommandField2(ref ICommand field, ICommand value)
        {
            if (!this.SetCommandField(ref field, value))
            {
                return false;
            }

            // A real change runs an update pass at once, unless updates are suspended.
            this.UpdateState();

            return true;
        }

        protected bool SetField2<T>(ref T field, T value)
        {
            if (!SetField<T>(ref field, value))
            {
                return false;
            }

            this.UpdateState();

            return true;
        }

        protected bool SetProperty2<T>(ref T field, T value, [CallerMemberName] string property = null)
        {
            if (!this.SetProperty(ref field, value, property))
            {
                return false;
            }

            this.UpdateState();

            return true;
        }

        protected bool SetProperty2<T>(Func<T> getter, Action<T> setter, T value, [CallerMemberName] string property = null)
        {
            if (!this.SetProperty(getter, setter, value, property))
            {
                return false;
            }

            this.UpdateState();

            return true;
        }

        protected void UnregisterCommand(ICommand command)
        {
            // `RegisterCommand` does not check for duplicates, so a command added twice is still
            // held once after one call here.
            if (this._commands.Contains(command))
            {
                this._commands.Remove(command);
            }
        }
    }
}
