/*
 * Delegate-backed ICommand whose execute action and optional predicate are fixed at construction;
 * RaiseCanExecuteChanged lets owners signal that the predicate's answer may have changed.
 */
using System;
using System.Windows.Input;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	public partial class HardCommand : ICommand, IRaiseCanExecuteChanged
	{
		private readonly Func<object, bool> _canExecute;
		private readonly Action<object> _execute;
		public HardCommand(Action<object> execute, Func<object, bool> canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public static ICommand Disabled
		{
			get
			{
				return new HardCommand(null, () => false);
			}
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			// A null predicate makes the command always executable.
			return _canExecute == null || _canExecute(parameter);
		}

		public void Execute(object parameter)
		{
			// Execute checks the predicate again, so a call made while disabled does nothing.
			if (CanExecute(parameter))
			{
				_execute(parameter);
			}
		}

		public void RaiseCanExecuteChanged()
		{
			OnCanExecuteChanged();
		}

		private void OnCanExecuteChanged()
		{
			var handler = CanExecuteChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
