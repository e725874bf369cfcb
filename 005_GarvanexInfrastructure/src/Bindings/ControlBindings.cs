/*
 * Extends the component binding tracker for an owner that is a Control. All bindings are cleared
 * when the owner's handle is destroyed as well as when the owner is disposed. It also adds
 * command-binding helpers whose source is any object, each passing the owning Control along to the
 * binding.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    public class ControlBindings : ComponentBindings
    {


        public ControlBindings(Control owner) : base(owner)
        {
            // Subscribes to HandleDestroyed so the tracked bindings are cleared as soon as the
            // control's handle goes away.
            Control.HandleDestroyed += owner_HandleDestroyed;
        }

        public Control Control { get { return (Control)Owner; } }

        /// <summary>
        /// The source is typed as object and is handed over together with the owning Control.
        /// </summary>
        public UniversalCommandBinding AddCommandBinding(object control, ICommand command, BindingOptions bindingOption = BindingOptions.Enabled, object commandParameter = null)
        {
            var binding = new UniversalCommandBinding(Control, control, command, bindingOption, commandParameter);
            Register(binding);
            return binding;
        }

        public UniversalParamterizedCommandBinding AddParameterizedCommandBinding(object control, ICommand command, BindingOptions bindingOption, IObservableProperty observableProperty)
        {
            var binding = new UniversalParamterizedCommandBinding(Control, control, command, bindingOption, observableProperty);
            Register(binding);
            return binding;
        }

        public UniversalParamterizedCommandBinding AddParameterizedCommandBinding(object control, ICommand command, BindingOptions bindingOption, object parameter)
        {
            var binding = new UniversalParamterizedCommandBinding(Control, control, command, bindingOption, parameter);
            Register(binding);
            return binding;
        }

        /// <summary>
        /// The binding options come from the command's DefaultBindingOptions.
        /// </summary>
        public UniversalParamterizedCommandBinding AddParameterizedCommandBinding(object control, ICommand command, object parameter)
        {
            return AddParameterizedCommandBinding(control, command, command.DefaultBindingOptions(), parameter);
        }

        private void owner_HandleDestroyed(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Detaches the HandleDestroyed handler so the control no longer calls back into a disposed
        /// instance.
        /// </summary>
        protected override void OnDisposing()
        {
            Control.HandleDestroyed -= owner_HandleDestroyed;
        }
    }
}
