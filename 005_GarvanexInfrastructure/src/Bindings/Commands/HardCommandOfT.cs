using System;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings.Commands.Generic
{
    /// <summary>
    /// A command whose action and condition take a parameter of type T. A parameter that is not
    /// a T (null included) is passed on as default(T).
    /// </summary>
    public class HardCommand<T> : ICommand, IRaiseCanExecuteChanged
    {
        /// <summary>
        /// A null predicate means the command can always execute.
        /// </summary>
        private readonly Func<T, bool> _canExecute;
        private readonly Action<T> _execute;

        public HardCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public BindingOptions DefaultBindingOptions
        {
            get { return BindingOptions.Enabled; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(Convert(parameter));
        }

        /// <summary>
        /// Calls made while CanExecute is false are dropped without error.
        /// </summary>
        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(Convert(parameter));
            }
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private static T Convert(object parameter)
        {
            return parameter is T ? (T)parameter : default(T);
        }
    }
}
