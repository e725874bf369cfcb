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
    public enum BindingOptions : long
    {
        None = 0,
        Visible = 1,
        Enabled = 2,
        VisibleEnabled = Visible | Enabled,
        InvokeOnce = 4,
        NoControlProperty = 8,
        SkipErrors = 16,
        UpdateOnInitialize = 32,
        WithParameter = 64,
        /// <summary>The option a user action takes when the caller names none.</summary>
        Default = Enabled,
        ShowAsMenuOnly = 1L << 7,
        VisibleOnEnabled = 1L << 8,
        /// <summary>Re-evaluated on a change of selection or of this type's objects; the control's enabled state follows CanExecute.</summary>
        SelectionChanged = (1L << 9) | Enabled,
        ThisTypeChanged = (1L << 10) | Enabled,
        MenuCommandStatusListen = 1L << 11,
        ExecuteCommand = 1L << 12,
        OnPropertyChanged = 1L << 13,
        LocalMarshalling = 1L << 14,
        WithoutAutoUpdateCommandStatus = 1L << 15,
        OneTime = 1L << 16,
        OneWay = 1L << 17,
        OneWayToSource = 1L << 18,
        WithConverterParameter = 1L << 19,
        AllowBindingCollectionToAddHandler = 1L << 20,
        UseEnabledStateManager = 1L << 21,
        MouseClick = 1L << 22,
        HandleComplete = 1L << 23,
        ForSelection = 1L << 24,
        ExecutionImpossibleIfDisabled = 1L << 25,
        EnabledColumn = 1L << 26,
        DisableOnInvalidValue = 1L << 27,
        Command = 1L << 28,
        Button = 1L << 29,
        AlwaysEnabled = 1L << 30,
        VisibilityDependentEnablesCommand = 1L << 31,
        UseCommandCanExecute = 1L << 32,
        TrackChanges = 1L << 33,
        RaiseExecuteChanged = 1L << 34,
        OpenAndClose = 1L << 35,
        ControlWithCancel = 1L << 36,
        CommandParameterFromControl = 1L << 37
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
