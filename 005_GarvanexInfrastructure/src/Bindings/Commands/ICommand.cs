using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    /// <summary>A command that a control runs and whose CanExecute the control follows.</summary>
    public interface ICommand
    {
        event EventHandler CanExecuteChanged;

        bool CanExecute(object parameter);

        void Execute(object parameter);
    }

    public interface IRaiseCanExecuteChanged
    {
        void RaiseCanExecuteChanged();
    }

    /// <summary>A condition (licence, permission) that must hold for a command to run.</summary>
    public interface IRestriction
    {
        bool CheckAccess();
    }

    /// <summary>Which control properties follow a command's CanExecute.</summary>
    [Flags]
    public enum BindingOptions
    {
        None = 0,
        Visible = 1,
        Enabled = 2,
        VisibleEnabled = Visible | Enabled,
        InvokeOnce = 4,
        NoControlProperty = 8,
        SkipErrors = 16,
        UpdateOnInitialize = 32,
        WithParameter = 64
    }

    public static class CommandExtensions
    {
        /// <summary>The options a command binding uses when the caller names none.</summary>
        public static BindingOptions DefaultBindingOptions(this ICommand command)
        {
            return BindingOptions.Enabled;
        }
    }
}
