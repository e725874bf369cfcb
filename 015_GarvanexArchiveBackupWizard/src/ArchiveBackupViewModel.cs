/*
 * Drives an archive backup wizard: one table holds every step page with its command rules and
 * hooks, and SetFlow copies the pages of the chosen flow (Backup, Continue, Failed or Completed)
 * into the base class's step list and starts it. The public constructors pick the first flow: a
 * session that was restored resumes at the download page, a new one begins at channel selection,
 * and an exception goes straight to the Failed page. Errors raised by steps, by cleanup or by
 * callers arrive through the Fail overloads, which store a code and message and switch to the
 * Failed flow. Closing the window is redirected to the finish options page or turned into a user
 * cancel, so a running backup is not just dropped.
 */
using System;
using System.Collections.Generic;

using CentralServer;

using Garvanex.ArchiveBackupWizard.Properties;
using Garvanex.Data;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views.Wizards;

namespace Garvanex.ArchiveBackupWizard
{
    public class ArchiveBackupViewModel : WizardViewModelBase
    {
        /// <summary>
        /// Every page is built once in the private constructor and kept here, so changing flows
        /// only re-lists the same page objects and their sub view models keep their state.
        /// </summary>
        private readonly Dictionary<ArchiveBackupStepKind, WizardStep> _allSteps;

        /// <summary>
        /// Stays null when the wizard is built from an exception, which is why RestartCommand tests
        /// it.
        /// </summary>
        public readonly ArchiveBackupSession Session;

        /// <summary>
        /// Flow the user is in (Backup or Continue), read by RestartCommand; Fail and UserCancel go
        /// through SetFlow and never change this field.
        /// </summary>
        private ArchiveBackupFlowKind _archiveBackupFlowKind;
        /// <summary>
        /// Flow whose pages are listed right now, which SetFlow compares against. After a failure
        /// this holds Failed while FlowKind still holds Backup, so a restart rebuilds the Backup
        /// pages.
        /// </summary>
        private ArchiveBackupFlowKind _kind;

        /// <summary>
        /// Fail wizard
        /// </summary>
        /// <param name="exception"></param>
        public ArchiveBackupViewModel(Exception exception)
            : this()
        {
            // Fail switches to the Failed flow with a one-page list, and Start then shows that
            // page.
            Fail(exception);

            Start();
        }

        /// <summary>
        /// Backup wizard
        /// </summary>
        /// <param name="session"></param>
        public ArchiveBackupViewModel(ArchiveBackupSession session)
            : this()
        {
            Session = session;

            // Progress events from the session only refresh command state, through UpdateState.
            Session.Updated += _session_Updated;

            ChannelSelection = new ChannelSelectionViewModel(this);
            StatiscticsProgress = new StatisticProgressViewModel(this);
            TrackSelection = new TrackSelectionViewModel(this);
            DownloadProgress = new DownloadProgressViewModel(this);
            FinishOptions = new FinishOptionViewModel(this);
            Completed = new CompletedViewModel(this);

            // A restored session leaves out the selection pages and resumes at the download page.
            if (Session.Restored)
            {
                FlowKind = ArchiveBackupFlowKind.Continue;
            }
            else
            {
                FlowKind = ArchiveBackupFlowKind.Backup;
            }

            Start();
        }

        private ArchiveBackupViewModel()
        {
            _allSteps = new Dictionary<ArchiveBackupStepKind, WizardStep>();

            Caption = Resources.ArchiveBackupViewModel_Caption;

            // Only the four indexed pages carry IndexGroup 1 to 4; the finish, completed and
            // failed pages are not indexed.
            _allSteps.Add(ArchiveBackupStepKind.ChannelSelection,
                          new ArchiveBackupWizardStep(ArchiveBackupStepKind.ChannelSelection)
                          {
                              CanExecuteNextStepDelegate = () => ChannelSelection.CanGoForward(),
                              CanExecuteCancelDelegate = () => true,
                              IsIndexed = true,
                              IndexGroup = 1,
                              EnterDelegate = x => ChannelSelection.Enter(),
                              OnExit = () => ChannelSelection.Exit(),
                              Commands = Commands.Next | Commands.Cancel
                          });

            _allSteps.Add(ArchiveBackupStepKind.StatisticsProgress,
                          new ArchiveBackupWizardStep(ArchiveBackupStepKind.StatisticsProgress)
                          {
                              CanExecuteNextStepDelegate = () => StatiscticsProgress.CanGoForward(),
                              CanExecuteCancelDelegate = () => true,
                              CanExecutePreviousStepDelegate = () => true,
                              EnterDelegate = x => RequestStatistics(x),
                              CancelDelegate = ExecutePreviousCommand,
                              IsIndexed = true,
                              IndexGroup = 2,
                              OnExit = () => StatiscticsProgress.Exit(),
                              Commands = Commands.Next | Commands.Previous | Commands.Cancel
                          });

            _allSteps.Add(ArchiveBackupStepKind.TrackSelection,
                          new ArchiveBackupWizardStep(ArchiveBackupStepKind.TrackSelection)
                          {
                              CanExecuteNextStepDelegate = () => TrackSelection.CanGoForward(),
                              CanExecuteCancelDelegate = () => true,
                              CanExecutePreviousStepDelegate = () => true,
                              EnterDelegate = x => TrackSelection.Enter(),
                              IsIndexed = true,
                              IndexGroup = 3,
                              OnForward = () => TrackSelection.Save(),
                              OnExit = () => TrackSelection.Exit(),
                              Commands = Commands.Next | Commands.Previous | Commands.Cancel
                          });

            _allSteps.Add(ArchiveBackupStepKind.DownloadProgress,
                          new ArchiveBackupWizardStep(ArchiveBackupStepKind.DownloadProgress)
                          {
                              Tag = ArchiveBackupStepKind.DownloadProgress,
                              CanExecuteNextStepDelegate = () => false,
                              CanExecuteCancelDelegate = () => true,
                              CanExecutePreviousStepDelegate = () => false,
                              CanExecuteExitDelegate = () => false,
                              EnterDelegate = x => Download(x),
                              CancelDelegate = CancelDownload,
                              OnExit = () => DownloadProgress.Exit(),
                              IsIndexed = true,
                              IndexGroup = 4,
                              Commands = Commands.Cancel
                          });

            _allSteps.Add(ArchiveBackupStepKind.FinishOptions,
                          new ArchiveBackupWizardStep(ArchiveBackupStepKind.FinishOptions)
                          {
                              CanExecuteNextStepDelegate = () => false,
                              CanExecuteCancelDelegate = () => true,
                              CanExecutePreviousStepDelegate = () => true,
                              CanExecuteExitDelegate = () => false,
                              CancelDelegate = ExecutePreviousCommand,
                              IsIndexed = false,
                              Commands = Commands.Next | Commands.Cancel
                          });

            _allSteps.Add(ArchiveBackupStepKind.Completed,
                          new ArchiveBackupWizardStep(ArchiveBackupStepKind.Completed)
                          {
                              CanExecutePreviousStepDelegate = () => false,
                              IsIndexed = false,
                              Commands = Commands.Exit
                          });

            _allSteps.Add(ArchiveBackupStepKind.Failed, new ArchiveBackupWizardStep(ArchiveBackupStepKind.Failed)
            {
                CanExecutePreviousStepDelegate = () => false,
                IsIndexed = false,
                Commands = Commands.Exit
            });

            StepError += ArchiveBackupViewModel_StepError;

            // The failure page restarts the flow that failed from its first page; a wizard made
            // for an error before any session has no flow to restart.
            SetCommand(this, x => x.RestartCommand, new HardCommand(() => SetFlow(FlowKind), () => Session != null));

            // Passes all four command flags so each button's visibility is worked out once at
            // creation.
            UpdateCommandVisibility(Commands.Next | Commands.Previous | Commands.Cancel | Commands.Exit);
        }

        public ChannelSelectionViewModel ChannelSelection { get; private set; }
        public StatisticProgressViewModel StatiscticsProgress { get; private set; }
        public TrackSelectionViewModel TrackSelection { get; private set; }
        public DownloadProgressViewModel DownloadProgress { get; private set; }
        public FinishOptionViewModel FinishOptions { get; private set; }
        public CompletedViewModel Completed { get; private set; }
        public ICommand RestartCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public ArchiveBackupFlowKind FlowKind
        {
            get { return _archiveBackupFlowKind; }
            set
            {
                // The early return also skips Start, so assigning the current value neither
                // rebuilds the pages nor restarts them.
                if (_archiveBackupFlowKind == value) return;

                // SetFlow runs before the backing field changes, so the stored FlowKind is updated
                // only after the new page list is built.
                SetFlow(value);

                SetField2(ref _archiveBackupFlowKind, value);
                Start();
            }
        }

        [NotifyPropertyChanged(false)]
        public int ErrorCode { get; private set; }

        [NotifyPropertyChanged(false)]
        public string ErrorMessage { get; private set; }
        void ArchiveBackupViewModel_StepError(object sender, StepErrorEventArgs e)
        {
            // Exceptions thrown while a step is being entered are swallowed here, except on the
            // download step, which offers no way forward or back; those and exceptions from any
            // other stage switch the wizard to the Failed flow.
            if(e.Stage.HasFlag(Stage.OnEnter) && !Equals(CurrentStep.Tag, ArchiveBackupStepKind.DownloadProgress))
            {
                //catch exceptions during enter of the other steps and do not show them
                e.Handled = true;
                return;
            }

            // Stores the code and message and switches to the Failed page in place of the page
            // that threw.
            Fail(e.Exception);
            e.Handled = true;
        }

        public void Fail(Exception e)
        {
            // For a CSException the text comes from CSException.GetErrorMessage(HResult) and not
            // from the exception's Message; other exceptions keep their own message.
            Fail(e.HResult, e is CSException ? CSException.GetErrorMessage(e.HResult) : e.Message);
        }

        public void Fail(int hResult)
        {
            Fail(hResult, CSException.GetErrorMessage(hResult));
        }

        private void Fail(int hResult, string message)
        {
            // The code and message are set before the flow switch so the Failed page can show them
            // as soon as it starts.
            ErrorCode = hResult;
            ErrorMessage = message;

            SetFlow(ArchiveBackupFlowKind.Failed);
        }

        protected override void OnRequestClose(ClosingEventArgs e)
        {
            // When the current page allows Exit, the close goes ahead unchanged.
            if(CanExecuteExitCommand())
            {
                return;
            }

            if (CurrentStep.Tag != null && Equals(CurrentStep.Tag, ArchiveBackupStepKind.DownloadProgress))
            {
                // On the download page with CanCancel false, closing runs a full user cancel and
                // keeps the window open on the Completed page.
                if (!DownloadProgress.CanCancel)
                {
                    UserCancel();
                    e.Cancel = true;
                    return;
                }
            }

            // In the Backup and Continue flows the close is cancelled and the wizard jumps to the
            // finish options page; the Failed and Completed flows have no such page, so the close
            // goes ahead.
            var indexOfFinishOptionsView = Steps.IndexOfFirst(x => x == _allSteps[ArchiveBackupStepKind.FinishOptions]);

            if(indexOfFinishOptionsView < 0)
            {
                return;
            }

            e.Cancel = true;

            GoToStep(indexOfFinishOptionsView);
        }

        private void _session_Updated(object sender, ArchiveBackupSession.SessionProgressEventArgs e)
        {
            UpdateState();
        }

        private void RequestStatistics(int step)
        {
            // When the index passed in is above CurrentStepIndex, statistics are not requested
            // again and the wizard jumps to channel selection. Example in the Backup flow (pages 0
            // to 4): an index of 2 while the current index is 1 leads to GoToStep(0).
            if(step > CurrentStepIndex)
            {
                GoToStep(Steps.IndexOfFirst(x => x == _allSteps[ArchiveBackupStepKind.ChannelSelection]));
                return;
            }

            StatiscticsProgress.Enter();
        }

        private void Download(int step)
        {
            DownloadProgress.Enter();

            // An index above CurrentStepIndex, or a restored session, resumes the download;
            // otherwise it starts fresh.
            if (step > CurrentStepIndex || Session.Restored)
            {
                DownloadProgress.Continue();
            }
            else
            {
                DownloadProgress.Start();
            }
        }

        public bool SaveSession()
        {
            return Session.SaveTask();
        }

        public void CancelDownload()
        {
            // With CanCancel true, Cancel just moves on to the next page; otherwise it cancels the
            // whole backup.
            if(DownloadProgress.CanCancel)
            {
                ExecuteNextCommand();
                return;
            }

            UserCancel();
        }

        public void UserCancel()
        {
            // The cancelled state is set before the switch so the Completed page shows it from the
            // start.
            Completed.SetCancelled();

            SetFlow(ArchiveBackupFlowKind.Completed);

            // The stored task is removed before cleanup; if cleanup throws, Fail replaces the
            // Completed page with the Failed page but the task stays removed.
            ArchiveBackupSession.RemoveTask();

            try
            {
                Session.ExportFolder.CleanupFolder();
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        public void SetFlow(ArchiveBackupFlowKind kind)
        {
            // Asking for the flow already listed only restarts it from its first page, which
            // RestartCommand relies on after a Fail to the same flow.
            if(_kind == kind)
            {
                Start();
                return;
            }

            // The running flow is stopped before its pages are cleared.
            Stop();

            _steps.Clear();

            switch (kind)
            {

                case ArchiveBackupFlowKind.Backup:

                    _steps.Add(_allSteps[ArchiveBackupStepKind.ChannelSelection]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.StatisticsProgress]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.TrackSelection]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.DownloadProgress]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.FinishOptions]);

                    break;
                case ArchiveBackupFlowKind.Continue:

                    _steps.Add(_allSteps[ArchiveBackupStepKind.DownloadProgress]);
                    _steps.Add(_allSteps[ArchiveBackupStepKind.FinishOptions]);

                    break;
                case ArchiveBackupFlowKind.Failed:

                    _steps.Add(_allSteps[ArchiveBackupStepKind.Failed]);

                    break;
                case ArchiveBackupFlowKind.Completed:

                    _steps.Add(_allSteps[ArchiveBackupStepKind.Completed]);

                    break;
                default:
                    // Any other value throws after the step list has already been cleared.
                    throw new ArgumentOutOfRangeException();
            }

            // _kind is updated only after the pages are listed, so a throw leaves it unchanged.
            _kind = kind;
            Start();
        }
    }
}
