using System;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// The pause of a rule: its time and what happens when the event comes again during it.
    /// OK accepts, Cancel leaves the values to the caller unused.
    /// </summary>
    public class PauseTimerViewModel : DialogViewModel
    {
        private DateTime _pauseTime;
        private EventActionRulePauseMode _pauseMode;

        public PauseTimerViewModel()
        {
            var okCommand = new HardCommand(() => Close(true));
            OkCommand = okCommand;
            RegisterCommand(okCommand);
            var cancelCommand = new HardCommand(() => Close(false));
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public DateTime PauseTime
        {
            get { return _pauseTime; }
            set { SetProperty2(ref _pauseTime, value, "PauseTime"); }
        }

        public EventActionRulePauseMode PauseMode
        {
            get { return _pauseMode; }
            set { SetProperty2(ref _pauseMode, value, "PauseMode"); }
        }
    }
}
