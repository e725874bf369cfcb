/*
 * Binds a control to a command whose argument is held in an observable property. A click runs the
 * command with that property's current value. When the options ask for visibility or enablement,
 * the control is set from CanExecute at once. It is set again whenever the command reports a
 * change or the parameter changes, and each update goes through SafeInvoke. OnDisposing undoes the
 * subscriptions the constructor made.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public class ParamterizedCommandBinding : BindingBase
    {
        private readonly IObservableProperty _observableProperty;
        /// <summary>
        /// Records whether the CanExecute subscriptions were made, so disposal removes them only in
        /// that case.
        /// </summary>
        private readonly bool _isCanExecuteChangedSubscribed;

        public ICommand Command { get; private set; }
        public BindingOptions BindingOptions { get; private set; }

        public ParamterizedCommandBinding(Control control, ICommand command, BindingOptions bindingOptions, IObservableProperty observableProperty)
            : base(control)
        {
            Command = command;
            BindingOptions = bindingOptions;

            _observableProperty = observableProperty;

            if (bindingOptions.HasAnyFlag(BindingOptions.VisibleEnabled))
            {
                Command.CanExecuteChanged += command_CanExecuteChanged;

                // The same handler is reused for parameter changes, because a new parameter can
                // change what CanExecute returns.
                _observableProperty.PropertyChanged += command_CanExecuteChanged;

                _isCanExecuteChangedSubscribed = true;

                var canExecute = command.CanExecute(_observableProperty.Value);
                UpdateControl(control, canExecute, bindingOptions);
            }

            ((Control)Target).Click += control_Click;
        }

        /// <summary>
        /// Fixed-parameter form. The value is wrapped in an ObservableProperty that only this
        /// binding holds, so the parameter stays the same for the binding's lifetime.
        /// </summary>
        public ParamterizedCommandBinding(Control control, ICommand command, BindingOptions bindingOptions, object parameter)
            : this(control, command, bindingOptions, new ObservableProperty { Value = parameter })
        {
        }

        private void control_Click(object sender, EventArgs e)
        {
            Command.Execute(_observableProperty.Value);
        }

        private void command_CanExecuteChanged(object sender, EventArgs e)
        {
            var canExecute = Command.CanExecute(_observableProperty.Value);
            UpdateControl((Control)Target, canExecute, BindingOptions);
        }

        /// <summary>
        /// Each flag is checked on its own, and when both are set the control gets canExecute for
        /// both Visible and Enabled.
        /// </summary>
        private static void UpdateControl(Control control, bool canExecute, BindingOptions bindingOption)
        {
            control.SafeInvoke(() =>
                                   {
                                       // Writing Enabled only on a difference avoids redundant property
                                       // sets and the events they raise. Visible is always written,
                                       // since its getter also reports false while a parent is hidden.
                                       if (bindingOption.HasFlag(BindingOptions.Visible))
                                           control.Visible = canExecute;

                                       if (bindingOption.HasFlag(BindingOptions.Enabled) && (control.Enabled != canExecute))
                                           control.Enabled = canExecute;
                                   });
        }

        /// <summary>
        /// The Click handler is always removed, because the constructor always adds it.
        /// </summary>
        protected override void OnDisposing()
        {
            if (_isCanExecuteChangedSubscribed)
            {
                Command.CanExecuteChanged -= command_CanExecuteChanged;
                _observableProperty.PropertyChanged -= command_CanExecuteChanged;
            }
            ((Control)Target).Click -= control_Click;
        }
    }
}
