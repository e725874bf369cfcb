/*
 * Runs a multi-step dialog over an ordered list of WizardStep objects whose optional delegates
 * decide entering, leaving, moving forward or back, and cancelling. Every step change except Stop
 * goes through the private CurrentStepIndex setter. That setter runs the old step's OnExit, stores
 * the index, applies the new step's command set, and calls its EnterDelegate with the old index.
 * Navigation methods wrap their work in Use scopes of one shared monitor, whose Locked and
 * Released handlers frame the transition with TransitionStarted and TransitionCompleted. Delegate
 * exceptions go to StepError and are rethrown unless a handler sets Handled.
 */
namespace Garvanex.Views.Wizards
{
    using System;
    using System.Collections.Generic;

    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Infrastructure.Utililities;

    /// <summary>
    /// Represents a view model intended for displaying a wizard view.
    /// </summary>
    public abstract class WizardViewModelBase : DialogViewModel
    {
        #region Fields

        /// <summary>
        /// Every navigation call runs inside a Use scope of this monitor; its Locked and Released
        /// handlers suspend and resume updates and raise the transition events.
        /// </summary>
        private readonly SimpleMonitor _autoForwardMonitor = new SimpleMonitor();

        /// <summary>
        /// Filled by derived classes; a step's position in this list is the index used by
        /// CurrentStepIndex, GoToStep and the Next and Previous commands.
        /// </summary>
        protected readonly List<WizardStep> _steps = new List<WizardStep>();

        /// <summary>
        /// Index of the step the view shows; it lags behind _currentStepIndex during a transition
        /// and catches up in the Released handler. Start sets it to -1.
        /// </summary>
        private int _displayStepIndex;
        /// <summary>
        /// -1 means no step is active: before Start, after Stop and after closing. CurrentStep then
        /// returns null.
        /// </summary>
        private int _currentStepIndex = -1;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardViewModelBase"/> class.
        /// </summary>
        protected WizardViewModelBase()
        {
            // Shows every command until a step supplies its own set. Because CanExecuteHelpCommand
            // is virtual, a derived override runs here before the derived constructor body.
            UpdateCommandVisibility(Commands.All);

            _autoForwardMonitor.Released += AutoForwardMonitorReleased;
            _autoForwardMonitor.Locked += _autoForwardMonitor_Locked;

            this.Closed += WizardViewModelBase_Closed;
        }

        #endregion

        // Base class functions
        #region Events Handler

        void WizardViewModelBase_Closed(object sender, ClosedEventArgs e)
        {
            // Runs OnExit again on close if a step is still active. Once OnClosed has set the
            // index to -1, CurrentStep is null and nothing runs. Errors report Stage.OnExit |
            // Stage.Close.
            if (this.CurrentStep != null && this.CurrentStep.OnExit != null)
            {
                try
                {
                    this.CurrentStep.OnExit();
                }
                catch (Exception closedException)
                {
                    var args = new StepErrorEventArgs(closedException, Stage.OnExit | Stage.Close);
                    OnStepError(args);
                    if (!args.Handled)
                    {
                        throw;
                    }
                }
            }
        }

        #endregion

        #region Public & Internal

        /// <summary>
        /// All is 31 (Next 1, Previous 2, Cancel 4, Exit 8, Help 16); a C# enum member may refer to
        /// Help before its declaration.
        /// </summary>
        [Flags]
        public enum Commands
        {
            /// <summary>
            ///     Indicate that this step has a Next command visible .
            /// </summary>
            Next = 1,

            /// <summary>
            ///     Indicate that this step has a Previous command visible .
            /// </summary>
            Previous = 2,

            /// <summary>
            ///     Indicate that this step has a Cancel command visible .
            /// </summary>
            Cancel = 4,

            /// <summary>
            ///     Indicate that this step has an Exit command visible .
            /// </summary>
            Exit = 8,

            /// <summary>
            /// Indicate that this step has Next, Previoues, Cancel and Exit commands visible.
            /// </summary>
            NextPpreviousCancelExit = Next | Previous | Cancel | Exit,
            /// <summary>
            ///     Indicate that this step has all the command visible .
            /// </summary>
            All = NextPpreviousCancelExit | Help,

            /// <summary>
            ///     Indicate that this step has a Help command visible .
            /// </summary>
            Help = 16,
        }

        /// <summary>
        /// Each flag that is present creates a HardCommand pairing an Execute method with its
        /// CanExecute check, and each missing flag sets the property to null. For example, Next |
        /// Cancel (5) leaves Previous, Exit and Help null.
        /// </summary>
        protected void UpdateCommandVisibility(Commands commandVisibility)
        {
            CommandViewModel.SetCommand(this, x => x.NextCommand, commandVisibility.HasFlag(Commands.Next) ? new HardCommand(ExecuteNextCommand, CanExecuteNextCommand) : null);
            CommandViewModel.SetCommand(this, x => x.PreviousCommand, commandVisibility.HasFlag(Commands.Previous) ? new HardCommand(ExecutePreviousCommand, CanExecutePreviousCommand) : null);
            CommandViewModel.SetCommand(this, x => x.CancelCommand, commandVisibility.HasFlag(Commands.Cancel) ? new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand) : null);
            CommandViewModel.SetCommand(this, x => x.ExitCommand, commandVisibility.HasFlag(Commands.Exit) ? new HardCommand(ExecuteExitCommand, CanExecuteExitCommand) : null);
            CommandViewModel.SetCommand(this, x => x.HelpCommand, commandVisibility.HasFlag(Commands.Help) && this.CanExecuteHelpCommand() ? new HardCommand(ExecuteHelpCommand, CanExecuteHelpCommand) : null);
        }

        /// <summary>
        /// Returning false keeps HelpCommand null unless a derived class overrides this to return
        /// true when UpdateCommandVisibility runs.
        /// </summary>
        protected virtual bool CanExecuteHelpCommand()
        {
            return false;
        }

        protected virtual void ExecuteHelpCommand()
        {
        }

        #endregion

        #region Public Properties

        public IReadOnlyCollection<WizardStep> Steps
        {
            get
            {
                return this._steps.AsReadOnly();
            }
        }

        [NotifyPropertyChanged(false)]
        public ICommand NextCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand PreviousCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand CancelCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand ExitCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand HelpCommand { get; private set; }
        public bool IsAutoForward { get; set; }

        public bool IsLastStep
        {
            get
            {
                // With no steps and an index of -1, this is also true, since -1 equals 0 - 1.
                return this._currentStepIndex == this._steps.Count - 1;
            }
        }

        [NotifyPropertyChanged(false)]
        public WizardStep CurrentStep
        {
            get
            {
                if (this._currentStepIndex >= 0 && this._steps.Count != 0)
                {
                    return this._steps[this._currentStepIndex];
                }

                return null;
            }
        }

        public int CurrentStepIndex
        {
            get
            {
                return this._currentStepIndex;
            }

            // Start, GoToStep, Next, Previous and OnClosed all change steps through this setter,
            // which opens its own monitor scope.
            private set
            {
                try
                {
                    using (this._autoForwardMonitor.Use())
                    {
                        // Assigning the current index again does nothing, so OnExit and
                        // EnterDelegate do not run for it.
                        if (this._currentStepIndex == value)
                        {
                            return;
                        }

                        // Call onExit delegate.
                        if (this.CurrentStep != null && this.CurrentStep.OnExit != null)
                        {
                            // If OnExit throws and a handler sets Handled, the step change still
                            // goes ahead. An unhandled error is rethrown into the outer catch,
                            // which raises StepError again with Stage.StepIndex.
                            try
                            {
                                this.CurrentStep.OnExit();
                            }
                            catch (Exception onExitException)
                            {
                                var args = new StepErrorEventArgs(onExitException, Stage.OnExit);
                                OnStepError(args);
                                if (!args.Handled)
                                {
                                    throw;
                                }
                            }
                        }

                        // Passed to EnterDelegate, for example -1 when Start enters step 0, or 3
                        // when Previous moves from step 3 to step 2.
                        var oldStepIndex = this._currentStepIndex;
                        // If SetProperty2 reports no change, the new step's commands and
                        // EnterDelegate are skipped.
                        if (!this.SetProperty2(ref this._currentStepIndex, value, "CurrentStepIndex"))
                        {
                            return;
                        }

                        // A step whose Commands is null keeps the command set the previous step
                        // left.
                        if (this.CurrentStep != null && this.CurrentStep.Commands != null)
                        {
                            this.UpdateCommandVisibility(this.CurrentStep.Commands.Value);
                        }

                        // Call onEnter delegate.
                        if (this.CurrentStep != null && this.CurrentStep.EnterDelegate != null)
                        {
                            try
                            {
                                // As with OnExit, a handled error leaves the new index in place.
                                this.CurrentStep.EnterDelegate(oldStepIndex);
                            }
                            catch (Exception onEnterException)
                            {
                                var args = new StepErrorEventArgs(onEnterException, Stage.OnEnter);
                                OnStepError(args);
                                if (!args.Handled)
                                {
                                    throw;
                                }
                            }
                        }
                    }
                }
                catch (Exception error)
                {
                    // Catches any unhandled error from the steps above, including ones already
                    // reported and rethrown.
                    var args = new StepErrorEventArgs(error, Stage.StepIndex);
                    OnStepError(args);
                    if (!args.Handled)
                    {
                        throw;
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Targets outside the list are ignored: with 3 steps, both 3 and -1 return without any
        /// change, so this cannot reset the wizard to -1.
        /// </summary>
        protected void GoToStep(int stepIndex)
        {
            using (this._autoForwardMonitor.Use())
            {
                if (this._currentStepIndex == stepIndex)
                {
                    return;
                }

                if (this._steps.Count - 1 < stepIndex || stepIndex < 0)
                {
                    return;
                }
            }

            this.CurrentStepIndex = stepIndex;
        }

        #endregion

        #region Public Properties

        [NotifyPropertyChanged(false)]
        public WizardStep DisplayStep
        {
            get
            {
                // Returns null while _displayStepIndex is -1, which Start sets until its first
                // transition completes.
                if (this._steps.Count != 0 && this._displayStepIndex >= 0 && this._displayStepIndex < this._steps.Count)
                {
                    return this._steps[this._displayStepIndex];
                }

                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Pairs with AutoForwardMonitorReleased: updates stay suspended from here until that
        /// handler calls ResumeUpdates(true).
        /// </summary>
        void _autoForwardMonitor_Locked(object sender, EventArgs e)
        {
            this.SuspendUpdates();
            this.OnTransitionStarted();
        }

        #endregion

        #region Events

        public event EventHandler TransitionStarted;

        public event EventHandler<TransitionCompletedEventArgs> TransitionCompleted;

        #endregion

        // Methods
        #region Events Handler

        void AutoForwardMonitorReleased(object sender, EventArgs e)
        {
            // The args are built before the sync, so OldStepIndex is the step last shown. Start
            // from -1 gives (-1, 0); Stop from step 2 gives (2, -1).
            var args = new TransitionCompletedEventArgs(this._displayStepIndex, this._currentStepIndex);
            this._displayStepIndex = this._currentStepIndex;

            // Updates resume before TransitionCompleted, so its handlers see DisplayStep already
            // equal to CurrentStep.
            this.ResumeUpdates(true);
            this.OnTransitionCompleted(args);
        }

        #endregion

        #region Public & Private

        /// <summary>
        /// Setting the display index to -1 makes the completed transition report -1 as the old
        /// index. If the index is already 0, the setter does nothing and no EnterDelegate runs.
        /// </summary>
        public void Start()
        {
            using (this._autoForwardMonitor.Use())
            {
                this._displayStepIndex = -1;
                this.CurrentStepIndex = 0;
            }
        }

        /// <summary>
        /// Calls OnExit directly, without StepError, then writes the field instead of the property,
        /// so no change notification, command update or EnterDelegate follows.
        /// </summary>
        public void Stop()
        {
            using (this._autoForwardMonitor.Use())
            {
                if (this.CurrentStep != null && this.CurrentStep.OnExit != null)
                {
                    this.CurrentStep.OnExit();
                }

                this._currentStepIndex = -1;
            }
        }

        /// <summary>
        /// Moves forward when the step allows it, or closes with true on the last step.
        /// ExecuteNextCommand calls back here while IsAutoForward is set.
        /// </summary>
        public void AutoForward()
        {
            using (this._autoForwardMonitor.Use())
            {
                if (!this.CanAutoForward())
                {
                    return;
                }

                if (this.CanExecuteNextCommand())
                {
                    this.ExecuteNextCommand();
                }
                else if (this.IsLastStep)
                {
                    this.Close(true);
                }
            }
        }

        #endregion

        #region Override

        /// <summary>
        /// Setting the index to -1 through the setter runs the active step's OnExit before the base
        /// close logic runs.
        /// </summary>
        protected override void OnClosed(ClosedEventArgs e)
        {
            // Set the current step to -1 because it will help us in cases where we starting the view model,
            // it will be easier to know when we closing and closed.
            CurrentStepIndex = -1;
            base.OnClosed(e);
        }

        protected virtual bool CanAutoForward()
        {
            // A required step always stops auto-forwarding. Example: steps 0 to 3, where 1 and 2
            // are not required and allow Next and 3 is required. Next from 0 goes to 1, then
            // auto-forwards through 2 to 3 and stops there.
            return this.CurrentStep != null && !this.CurrentStep.IsRequired && (this.CanExecuteNextCommand() || this.IsLastStep);
        }

        #endregion

        #region Public & Private

        /// <summary>
        /// A step without CanExecuteNextStepDelegate can never move forward; Previous and Cancel
        /// likewise need the step's own delegate.
        /// </summary>
        public bool CanExecuteNextCommand()
        {
            if (this.CurrentStep == null)
            {
                return false;
            }

            if (this.CurrentStep.CanExecuteNextStepDelegate == null)
            {
                return false;
            }

            return this.CurrentStep.CanExecuteNextStepDelegate();
        }

        public void ExecuteNextCommand()
        {
            using (this._autoForwardMonitor.Use())
            {
                if (this.CurrentStep == null)
                {
                    return;
                }

                // Does nothing on the last step; finishing is left to Exit or to Close(true) in
                // AutoForward.
                if (this._steps.Count - 1 <= this._currentStepIndex)
                {
                    return;
                }

                if (this.CurrentStep.OnForward != null)
                {
                    try
                    {
                        // If OnForward returns false, the move is cancelled. If it throws and a
                        // handler sets Handled, the move still happens.
                        if (!this.CurrentStep.OnForward())
                        {
                            return;
                        }
                    }
                    catch (Exception onForwardException)
                    {
                        var args = new StepErrorEventArgs(onForwardException, Stage.OnForward);
                        OnStepError(args);
                        if (!args.Handled)
                        {
                            throw;
                        }
                    }
                }

                this.CurrentStepIndex += 1;
                if (this.IsAutoForward)
                {
                    this.AutoForward();
                }
            }
        }

        public bool CanExecutePreviousCommand()
        {
            if (this.CurrentStep == null)
            {
                return false;
            }

            if (this.CurrentStep.CanExecutePreviousStepDelegate == null)
            {
                return false;
            }

            return this.CurrentStep.CanExecutePreviousStepDelegate();
        }

        public void ExecutePreviousCommand()
        {
            using (this._autoForwardMonitor.Use())
            {
                if (this.CurrentStep == null)
                {
                    return;
                }

                // Does nothing at step 0; OnPrevious can then cancel the move, and if its error is
                // handled the index still drops by one.
                if (this._currentStepIndex <= 0)
                {
                    return;
                }

                if (this.CurrentStep.OnPrevious != null)
                {
                    try
                    {
                        if (!this.CurrentStep.OnPrevious())
                        {
                            return;
                        }
                    }
                    catch (Exception onPreviousException)
                    {
                        var args = new StepErrorEventArgs(onPreviousException, Stage.OnPrevious);
                        OnStepError(args);
                        if (!args.Handled)
                        {
                            throw;
                        }
                    }
                }

                this.CurrentStepIndex -= 1;
            }
        }

        public bool CanExecuteCancelCommand()
        {
            return this.CurrentStep != null && this.CurrentStep.CanExecuteCancelDelegate != null && this.CurrentStep.CanExecuteCancelDelegate();
        }

        public void ExecuteCancelCommand()
        {
            using (this._autoForwardMonitor.Use())
            {
                if (this.CurrentStep == null)
                {
                    return;
                }

                // If OnCancel allows the cancel, a CancelDelegate on the step replaces the default
                // Close(false). Errors from both sites report Stage.OnCancel.
                if (this.CurrentStep.OnCancel != null)
                {
                    try
                    {
                        if (!this.CurrentStep.OnCancel())
                        {
                            return;
                        }
                    }
                    catch (Exception onCancelException)
                    {
                        var args = new StepErrorEventArgs(onCancelException, Stage.OnCancel);
                        OnStepError(args);
                        if (!args.Handled)
                        {
                            throw;
                        }
                    }
                }

                if (this.CurrentStep.CancelDelegate != null)
                {
                    try
                    {
                        this.CurrentStep.CancelDelegate();
                    }
                    catch (Exception cancelException)
                    {
                        var args = new StepErrorEventArgs(cancelException, Stage.OnCancel);
                        OnStepError(args);
                        if (!args.Handled)
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    this.Close(false);
                }
            }
        }

        /// <summary>
        /// Exit is allowed by default: with no step, or no CanExecuteExitDelegate, this returns
        /// true.
        /// </summary>
        public bool CanExecuteExitCommand()
        {
            if (this.CurrentStep == null)
            {
                return true;
            }

            if (this.CurrentStep.CanExecuteExitDelegate == null)
            {
                return true;
            }

            return this.CurrentStep.CanExecuteExitDelegate();
        }

        public void ExecuteExitCommand()
        {
            this.Close(true);
        }

        #endregion

        #region Event Trigger

        protected virtual void OnTransitionStarted()
        {
            var handler = this.TransitionStarted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnTransitionCompleted(TransitionCompletedEventArgs args)
        {
            var handler = this.TransitionCompleted;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #endregion

        #region Events

        public event EventHandler<StepErrorEventArgs> StepError;

        /// <summary>
        /// Every site that raises this rethrows the error unless a handler set Handled, so with no
        /// subscriber all step errors propagate.
        /// </summary>
        protected virtual void OnStepError(StepErrorEventArgs e)
        {
            var handler = this.StepError;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }

    public class TransitionCompletedEventArgs : EventArgs
    {
        #region Constructors and Destructors

        public TransitionCompletedEventArgs(int oldStepIndex, int stepIndex)
        {
            this.StepIndex = stepIndex;
            this.OldStepIndex = oldStepIndex;
        }

        #endregion

        #region Public Properties

        public int OldStepIndex { get; private set; }

        public int StepIndex { get; private set; }

        #endregion
    }

    /// <summary>
    /// Determines the direction of step transition.
    /// Options are: None, Backward and Forward
    /// </summary>
    public enum Direction
    {
        None = 0,
        Backward = -1,
        Forward = 1
    }

    [Flags]
    public enum Stage
    {
        /// <summary>
        /// Each stage has its own bit so stages can be combined, as in OnExit | Close (0x48) from
        /// the Closed handler.
        /// </summary>
        OnPrevious = 0x00000001,
        OnCancel = 0x00000002,
        OnForward = 0x00000004,
        OnExit = 0x00000008,
        OnEnter = 0x00000010,
        StepIndex = 0x00000020,
        Close = 0x00000040,
        AfterExceptionTraping = 0x00000080
    }

    public class StepErrorEventArgs
    {
        #region Constructors and Destructors

        public StepErrorEventArgs(Exception e, Stage stage)
        {
            this.Exception = e;
            this.Stage = stage;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Starts false; a StepError handler sets it to true to stop the rethrow.
        /// </summary>
        public bool Handled { get; set; }

        public Exception Exception { get; private set; }

        public Stage Stage { get; private set; }

        #endregion
    }
}
