/*
 * Publishes whether a command can run as an observable boolean Value, computed by calling
 * CanExecute with the value held in a second observable property. It recomputes whenever that
 * property raises PropertyChanged or the command raises CanExecuteChanged. Dispose detaches both
 * handlers.
 */
using System;
using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	public class CommandToPropertyWrapper : ObservableProperty, IDisposable
	{
		private readonly ICommand _command;
		private readonly IObservableProperty _observableProperty;

		public CommandToPropertyWrapper(ICommand command, object parameter) :
			this(command, new ObservableProperty { Value = parameter })
		{
		}

		public CommandToPropertyWrapper(ICommand command) :
			this(command, new ObservableProperty())
		{
		}

		public CommandToPropertyWrapper(ICommand command, IObservableProperty observableProperty)
		{
			_command = command;
			_observableProperty = observableProperty;

			_observableProperty.PropertyChanged += _observableProperty_PropertyChanged;
			_command.CanExecuteChanged += command_CanExecuteChanged;

			// Sets Value once at construction so it is correct before either event fires.
			UpdateValue();
		}

		public bool IsDisposed { get; private set; }

		public void Dispose()
		{
			// Later calls return early, so the handlers are only detached once.
			if (IsDisposed) return;

			IsDisposed = true;
			_command.CanExecuteChanged -= command_CanExecuteChanged;
			_observableProperty.PropertyChanged -= _observableProperty_PropertyChanged;
		}

		private void _observableProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateValue();
		}

		private void command_CanExecuteChanged(object sender, EventArgs e)
		{
			UpdateValue();
		}

		private void UpdateValue()
		{
			// Any change to the parameter or to the command's state goes through here, and the
			// result replaces Value.
			Value = _command.CanExecute(_observableProperty.Value);
		}
	}
}
