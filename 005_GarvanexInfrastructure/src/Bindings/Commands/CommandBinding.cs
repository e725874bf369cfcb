/*
 * Wires a WinForms control to an ICommand. Click runs Execute with the fixed CommandParameter.
 * When the options ask for visibility or enablement, the control's Visible and Enabled state
 * follows CanExecute, both now and on each CanExecuteChanged. OnDisposing detaches both
 * subscriptions.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	public class CommandBinding : BindingBase
	{
		/// <summary>
		/// Lets OnDisposing unsubscribe from CanExecuteChanged only when the constructor actually
		/// subscribed.
		/// </summary>
		private readonly bool _isCanExecuteChangedSubscribed;

		private new Control Target { get { return (Control)base.Target; } }

		public ICommand Command { get; private set; }
		public BindingOptions BindingOptions { get; private set; }
		public object CommandParameter { get; private set; }

		public CommandBinding(Control control, ICommand command, BindingOptions bindingOptions, object commandParameter)
			: base(control)
		{
			Command = command;
			BindingOptions = bindingOptions;
			CommandParameter = commandParameter;

			if (bindingOptions.HasAnyFlag(BindingOptions.VisibleEnabled))
			{
				Command.CanExecuteChanged += command_CanExecuteChanged;

				_isCanExecuteChangedSubscribed = true;

				// update
				var canExecute = command.CanExecute(commandParameter);
				// Applied once here because CanExecuteChanged only reports later changes; without
				// it the control would keep its initial state until the first event.
				UpdateControl(control, canExecute, bindingOptions);
			}

			Target.Click += control_Click;
		}

		private void control_Click(object sender, EventArgs e)
		{
			Command.Execute(CommandParameter);
		}

		private void command_CanExecuteChanged(object sender, EventArgs e)
		{
			var canExecute = Command.CanExecute(CommandParameter);

			UpdateControl(Target, canExecute, BindingOptions);
		}

		/// <summary>
		/// Being public and static, it can be called without a binding instance; a false canExecute
		/// hides the control, disables it, or both, depending on which flags are set.
		/// </summary>
		public static void UpdateControl(Control control, bool canExecute, BindingOptions bindingOption)
		{
			control.SafeInvoke(() =>
			{
				// Enabled is only assigned when it differs, so no redundant EnabledChanged events
				// fire. Visible is always written, since its getter also reports false while a
				// parent is hidden.
				if (bindingOption.HasFlag(BindingOptions.Visible))
				{
					control.Visible = canExecute;
				}

				if (bindingOption.HasFlag(BindingOptions.Enabled) && control.Enabled != canExecute)
				{
					control.Enabled = canExecute;
				}
			});
		}

		protected override void OnDisposing()
		{
			if (_isCanExecuteChangedSubscribed)
			{
				Command.CanExecuteChanged -= command_CanExecuteChanged;
			}

			Target.Click -= control_Click;
		}
	}
}
