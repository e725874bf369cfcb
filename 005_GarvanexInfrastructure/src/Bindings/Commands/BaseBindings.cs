/*
 * Binds an ICommand to any object that has a Click event and, optionally, bool Visible and Enabled
 * properties, all found by name through reflection. PropertyWrapper turns a named property into
 * get and set delegates. The two binding classes wrap Visible and Enabled, carry on if either is
 * missing, and wrap the Click event. A click runs the command, and CanExecuteChanged re-evaluates
 * CanExecute and writes the result to Visible and/or Enabled through the owner control.
 * UniversalCommandBinding uses a fixed parameter and can notify registered callbacks, while the
 * parameterized variant reads its parameter from an IObservableProperty and also re-evaluates when
 * that value changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Reflection;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities.Controls;
using System.Reflection.Emit;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    /// <summary>
    /// Wraps one public property, found by name on the runtime type of source, as typed get and set
    /// delegates; the boxed value is cast to T on every Get, so a property of another type fails
    /// there rather than at construction.
    /// </summary>
    public class PropertyWrapper<T>
    {
        private readonly Func<T> _get;

        private readonly Action<T> _set;

        private readonly object _source;

        public PropertyWrapper(object source, string property)
        {
            _source = source;
            // If the type has no such property, the constructor throws at once, so callers that
            // wrap construction in their own handling are left without a wrapper.
            var prop = source.GetType().GetProperty(property);
            if (prop == null)
            {
                throw new ArgumentException("Property not found.", "property");
            }

            // Accessors are resolved on every call, and GetGetMethod and GetSetMethod return only
            // public accessors, so a property lacking one still constructs and fails only when Get
            // or Set is invoked.
            _get = () => (T)prop.GetGetMethod().Invoke(_source, null);

            _set = x => prop.GetSetMethod().Invoke(_source, new[] { (object)x });
        }

        public T Get()
        {
            return _get();
        }

        public void Set(T value)
        {
            _set(value);
        }
    }

    /// <summary>
    /// Binding whose command parameter is fixed at construction and passed to both CanExecute and
    /// Execute.
    /// </summary>
    public class UniversalCommandBinding : BindingBase
    {
        #region Fields

        /// <summary>
        /// Records whether the constructor added the CanExecuteChanged handler, so OnDisposing
        /// removes only what was added.
        /// </summary>
        private readonly bool _isCanExecuteChangedSubscribed;

        private readonly EventWrapper _clickWrapper;

        private readonly PropertyWrapper<bool> _visibleProperty;

        private readonly PropertyWrapper<bool> _enabledProperty;

        /// <summary>
        /// Run with Target after an update really changed Visible or Enabled; filled only through
        /// RegisterCallback, so it is still empty during the constructor's initial update.
        /// </summary>
        private readonly List<Action<object>> _callbacks = new List<Action<object>>();

        #endregion

        #region Properties

        public ICommand Command { get; private set; }

        public BindingOptions BindingOptions { get; private set; }

        public object CommandParameter { get; private set; }

        public Control Owner { get; private set; }

        #endregion

        #region Constructors

        public UniversalCommandBinding(Control owner, object target, ICommand command, BindingOptions bindingOptions, object commandParameter)
            : base(target)
        {
            Owner = owner;
            Command = command;
            BindingOptions = bindingOptions;
            CommandParameter = commandParameter;

            // A target without a Visible or Enabled property leaves the matching wrapper null, and
            // each later use checks for null.
            try
            {
                _visibleProperty = new PropertyWrapper<bool>(target, "Visible");
            }
            catch (Exception)
            {
            }


            try
            {
                _enabledProperty = new PropertyWrapper<bool>(target, "Enabled");
            }
            catch (Exception)
            {
            }

            _clickWrapper = new EventWrapper(target,"Click");

            // The subscription and initial sync happen only when the options pass the
            // VisibleEnabled check and at least one of the two properties exists; otherwise
            // control state is never written and CanExecuteChanged stays unsubscribed.
            if (bindingOptions.HasAnyFlag(BindingOptions.VisibleEnabled))
            {
                if (_enabledProperty != null || _visibleProperty != null)
                {
                    Command.CanExecuteChanged += command_CanExecuteChanged;
                    _isCanExecuteChangedSubscribed = true;

                    // Applies the current CanExecute once, because CanExecuteChanged only reports
                    // later changes.
                    bool canExecure = command.CanExecute(commandParameter);
                    UpdateControl(owner, canExecure, bindingOptions);
                }
            }

            // Clicks are wired regardless of the options, so a target with neither state property
            // still runs the command.
            _clickWrapper.Event += control_Click;
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// CanExecute is asked again at click time, so a command that became unavailable without
        /// raising CanExecuteChanged is not executed.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            if (Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }

        private void command_CanExecuteChanged(object sender, EventArgs e)
        {
            var canExecute = Command.CanExecute(CommandParameter);

            UpdateControl(Owner, canExecute, BindingOptions);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example with both flags set: Visible true, Enabled true and canExecute false make
        /// changed true from Visible, both are set to false, and each callback gets Target; if both
        /// were already false, nothing changes and no callback runs.
        /// </summary>
        private void UpdateControl(Control owner, bool canExecute, BindingOptions bindingOption)
        {
            owner.SafeInvoke(() =>
                                 {
                                     bool changed = false;
                                     // Callbacks fire only on a real change of Visible or Enabled.
                                     // Visible is always written, since its getter also reports
                                     // false while a parent is hidden.
                                     if (_visibleProperty != null
                                         && bindingOption.HasFlag(BindingOptions.Visible))
                                     {
                                         changed = _visibleProperty.Get() != canExecute;
                                         _visibleProperty.Set(canExecute);
                                     }

                                     if (_enabledProperty != null
                                         && bindingOption.HasFlag(BindingOptions.Enabled)
                                         && _enabledProperty.Get() != canExecute)
                                     {
                                         _enabledProperty.Set(canExecute);
                                         changed = true;
                                     }

                                     if (changed)
                                     {
                                         foreach (Action<object> callback in _callbacks)
                                         {
                                             callback.Invoke(Target);
                                         }
                                     }


                                 });
        }


        #endregion

        #region Overrides of Disposable

        /// <summary>
        /// Clears the callbacks so this binding no longer holds them; the click handler is left to
        /// _clickWrapper.Dispose.
        /// </summary>
        protected override void OnDisposing()
        {
            if (_isCanExecuteChangedSubscribed)
            {
                Command.CanExecuteChanged -= command_CanExecuteChanged;
            }

            _callbacks.Clear();
            _clickWrapper.Dispose();
        }

        #endregion

        /// <summary>
        /// Callbacks are only appended, so a delegate added twice runs twice per change.
        /// </summary>
        public void RegisterCallback(Action<object> callback)
        {
            _callbacks.Add(callback);
        }
    }


    /// <summary>
    /// Variant whose command parameter is the current Value of an IObservableProperty, read fresh
    /// on each click and each re-evaluation.
    /// </summary>
    public class UniversalParamterizedCommandBinding : BindingBase
    {
        #region Fields

        private readonly bool _isCanExecuteChangedSubscribed;

        private readonly EventWrapper _clickWrapper;

        private readonly PropertyWrapper<bool> _visibleProperty;

        private readonly PropertyWrapper<bool> _enabledProperty;

        private readonly IObservableProperty _observableProperty;

        #endregion

        #region Properties

        public ICommand Command { get; private set; }

        public BindingOptions BindingOptions { get; private set; }

        public Control Owner { get; private set; }

        #endregion

        #region Constructors

        public UniversalParamterizedCommandBinding(Control owner, object target, ICommand command, BindingOptions bindingOptions,
                                                   IObservableProperty observableProperty)
            : base(target)
        {
            Owner = owner;
            Command = command;
            BindingOptions = bindingOptions;
            _observableProperty = observableProperty;

            try
            {
                _visibleProperty = new PropertyWrapper<bool>(target, "Visible");
            }
            catch (Exception)
            {
            }


            try
            {
                _enabledProperty = new PropertyWrapper<bool>(target, "Enabled");
            }
            catch (Exception)
            {
            }

            _clickWrapper = new EventWrapper(target, "Click");

            if (bindingOptions.HasAnyFlag(BindingOptions.VisibleEnabled))
            {
                if (_enabledProperty != null || _visibleProperty != null)
                {
                    Command.CanExecuteChanged += command_CanExecuteChanged;
                    // The same handler serves value changes, because CanExecute takes the
                    // observable's Value and must be asked again when it changes.
                    _observableProperty.PropertyChanged += command_CanExecuteChanged;
                    _isCanExecuteChangedSubscribed = true;

                    bool canExecure = command.CanExecute(_observableProperty.Value);
                    UpdateControl(owner, canExecure, bindingOptions);
                }
            }

            _clickWrapper.Event += control_Click;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a fixed parameter in a new ObservableProperty that no other code gets a reference
        /// to, so its value cannot be changed from outside.
        /// </summary>
        public UniversalParamterizedCommandBinding(Control owner, object target, ICommand command, BindingOptions bindingOptions,
                                                   object parameter)
            : this(owner, target, command, bindingOptions, new ObservableProperty { Value = parameter })
        {

        }


        #endregion

        #region Overrides of BindingBase

        protected override void OnDisposing()
        {
            if (_isCanExecuteChangedSubscribed)
            {
                Command.CanExecuteChanged -= command_CanExecuteChanged;
                _observableProperty.PropertyChanged -= command_CanExecuteChanged;
            }

            _clickWrapper.Dispose();
        }

        #endregion

        #region Callbacks

        private void control_Click(object sender, EventArgs e)
        {
            Command.Execute(_observableProperty.Value);
        }

        private void command_CanExecuteChanged(object sender, EventArgs e)
        {
            var canExecute = Command.CanExecute(_observableProperty.Value);

            UpdateControl(Owner, canExecute, BindingOptions);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unlike UniversalCommandBinding, no callbacks run here; Visible is written whenever its
        /// flag is set, Enabled only when it differs.
        /// </summary>
        private void UpdateControl(Control owner, bool canExecute, BindingOptions bindingOption)
        {
            owner.SafeInvoke(() =>
                                 {
                                     if (_visibleProperty != null
                                         && bindingOption.HasFlag(BindingOptions.Visible))
                                     {
                                         _visibleProperty.Set(canExecute);
                                     }

                                     if (_enabledProperty != null
                                         && bindingOption.HasFlag(BindingOptions.Enabled)
                                         && _enabledProperty.Get() != canExecute)
                                     {
                                         _enabledProperty.Set(canExecute);
                                     }
                                 });
        }



        #endregion
    }
}
