/*
 * Drives the backup and restore wizard through eight steps that the constructor builds once and
 * Restart picks into the active step list. Each step's delegates call into the Backup or Restore
 * view models. Entering a step loads data or starts work, and can-execute delegates enable Next,
 * Previous, Cancel and Exit. OnForward delegates return a bool, and cancel delegates call Cancel
 * on the running work. Restart stops the wizard, refills the list for the chosen flow and starts
 * it again. RestartCommand uses Restart to leave a failure page for the matching flow.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Views.Wizards;

namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// The backup and restore wizard of a server machine. It runs one flow at a time: the backup
    /// (options, progress, done), the restore (restore point, groups, progress, done) or the
    /// failure page of either; Restart switches flows.
    /// </summary>
    public class BackupRestoreViewModel : WizardViewModelBase
    {
        /// <summary>
        /// Holds each step object once, by kind; every restart reuses these same instances.
        /// </summary>
        private readonly Dictionary<BackupRestoreStepKind, WizardStep> _allSteps = new Dictionary<BackupRestoreStepKind, WizardStep>();
        private FlowKind _flowKind;

        public BackupRestoreViewModel(FlowKind flowKind)
        {
            // Restore and RestoreFailed give the caption Restore, and the other two give Backup;
            // the caption is set only here, so Restart leaves it as it is.
            Caption = flowKind == FlowKind.Restore || flowKind == FlowKind.RestoreFailed ? "Restore" : "Backup";

            // Both child view models exist for the wizard's whole life, whichever flow runs, and
            // each receives this wizard.
            Backup = new BackupViewModel(this);
            Restore = new RestoreViewModel(this);

            SetCommand(this, x => x.RestartCommand, new HardCommand(ExecuteRestartCommand, CanExecuteRestartCommand));

            // On the backup options step, entering calls Backup.Load(false), Next follows
            // CanBackup, Exit is disabled, and OnForward returns the result of ConfirmOverwrite.
            _allSteps.Add(BackupRestoreStepKind.BackupOptions, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupOptions)
            {
                EnterDelegate = x => Backup.Load(false),
                CanExecuteNextStepDelegate = () => Backup.CanBackup(),
                CanExecuteCancelDelegate = () => true,
                CanExecuteExitDelegate = () => false,
                OnForward = () => Backup.ConfirmOverwrite(),
                Commands = Commands.Next | Commands.Cancel
            });
            _allSteps.Add(BackupRestoreStepKind.BackupProgress, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupProgress)
            {
                EnterDelegate = x => Backup.StartBackup(),
                CanExecuteCancelDelegate = () => true,
                CanExecuteExitDelegate = () => false,
                CancelDelegate = () => Backup.Cancel(),
                Commands = Commands.Cancel
            });
            _allSteps.Add(BackupRestoreStepKind.BackupCompleted, new BackupRestoreWizardStep(BackupRestoreStepKind.BackupCompleted)
            {
                Commands = Commands.Exit
            });
            // On the restore point step, entering calls Restore.Load1(false), Next follows
            // CanRestore1, and OnForward calls Load2 before always returning true.
            _allSteps.Add(BackupRestoreStepKind.RestorePoint, new BackupRestoreWizardStep(BackupRestoreStepKind.RestorePoint)
            {
                EnterDelegate = x => Restore.Load1(false),
                CanExecuteNextStepDelegate = () => Restore.CanRestore1(),
                CanExecuteCancelDelegate = () => true,
                CanExecuteExitDelegate = () => false,
                OnForward = () =>
                {
                    Restore.Load2();
                    return true;
                },
                Commands = Commands.Next | Commands.Cancel
            });
            // This is the only step with Previous; it has no enter delegate, and its data comes
            // from the Load2 call in the previous step's OnForward.
            _allSteps.Add(BackupRestoreStepKind.RestoreOptions, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreOptions)
            {
                CanExecuteNextStepDelegate = () => Restore.CanRestore2(),
                CanExecutePreviousStepDelegate = () => true,
                CanExecuteCancelDelegate = () => true,
                CanExecuteExitDelegate = () => false,
                Commands = Commands.Next | Commands.Previous | Commands.Cancel
            });
            // Entering starts the restore, and while it runs the Cancel command calls
            // Restore.Cancel.
            _allSteps.Add(BackupRestoreStepKind.RestoreProgress, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreProgress)
            {
                EnterDelegate = x => Restore.StartRestore(),
                CanExecuteCancelDelegate = () => true,
                CanExecuteExitDelegate = () => false,
                CancelDelegate = () => Restore.Cancel(),
                Commands = Commands.Cancel
            });
            // The completed and failed steps set only the Exit command.
            _allSteps.Add(BackupRestoreStepKind.RestoreCompleted, new BackupRestoreWizardStep(BackupRestoreStepKind.RestoreCompleted)
            {
                Commands = Commands.Exit
            });
            // A single Failed step serves both failed flows.
            _allSteps.Add(BackupRestoreStepKind.Failed, new BackupRestoreWizardStep(BackupRestoreStepKind.Failed)
            {
                Commands = Commands.Exit
            });

            // This runs while the step list is still empty, before Restart fills it.
            UpdateCommandVisibility(Commands.Next | Commands.Previous | Commands.Cancel | Commands.Exit);

            Restart(flowKind);
        }

        public BackupViewModel Backup { get; private set; }

        public RestoreViewModel Restore { get; private set; }

        [NotifyPropertyChanged(false)]
        public FlowKind FlowKind
        {
            get { return _flowKind; }
        }

        /// <summary>
        /// The result of the last backup or restore; shown on the failure page.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public int ErrorCode { get; set; }

        /// <summary>
        /// On a failure page, starts the failed flow again from its first page.
        /// </summary>
        public ICommand RestartCommand { get; private set; }

        /// <summary>
        /// Replaces the pages by those of <paramref name="flowKind"/> and shows its first page.
        /// </summary>
        public void Restart(FlowKind flowKind)
        {
            Stop();
            _steps.Clear();

            switch (flowKind)
            {
                case FlowKind.Backup:
                    _steps.Add(_allSteps[BackupRestoreStepKind.BackupOptions]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.BackupProgress]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.BackupCompleted]);
                    break;
                case FlowKind.Restore:
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestorePoint]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestoreOptions]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestoreProgress]);
                    _steps.Add(_allSteps[BackupRestoreStepKind.RestoreCompleted]);
                    break;
                case FlowKind.BackupFailed:
                case FlowKind.RestoreFailed:
                    _steps.Add(_allSteps[BackupRestoreStepKind.Failed]);
                    break;
                default:
                    // An unknown value throws after Stop and Clear have run, which leaves the step
                    // list empty and _flowKind unchanged.
                    throw new ArgumentOutOfRangeException("flowKind", flowKind, null);
            }

            // The flow kind is set only after the list is filled, and Start and UpdateState run
            // after it; CanExecuteRestartCommand reads this field.
            _flowKind = flowKind;
            Start();
            UpdateState();
        }

        private bool CanExecuteRestartCommand()
        {
            // Only the two failure flows allow Restart.
            return _flowKind == FlowKind.BackupFailed || _flowKind == FlowKind.RestoreFailed;
        }

        private void ExecuteRestartCommand()
        {
            // RestoreFailed goes back to Restore, and anything else goes to Backup, which given
            // the guard above means BackupFailed.
            Restart(_flowKind == FlowKind.RestoreFailed ? FlowKind.Restore : FlowKind.Backup);
        }
    }

    /// <summary>
    /// The pages of the wizard; each names the view that shows it.
    /// </summary>
    public enum BackupRestoreStepKind
    {
        /// <summary>
        /// Each kind names its page view through View, and the wizard step passes the kind on as
        /// ViewKind.
        /// </summary>
        [View(typeof(BackupView))]
        BackupOptions,

        [View(typeof(BackupProgressView))]
        BackupProgress,

        [View(typeof(BackupCompletedView))]
        BackupCompleted,

        [View(typeof(RestorePointView))]
        RestorePoint,

        [View(typeof(RestoreOptionsView))]
        RestoreOptions,

        [View(typeof(RestoreProgressView))]
        RestoreProgress,

        [View(typeof(RestoreCompletedView))]
        RestoreCompleted,

        /// <summary>
        /// Both failed flows show BackupFailedView.
        /// </summary>
        [View(typeof(BackupFailedView))]
        Failed
    }

    public class BackupRestoreWizardStep : WizardStep
    {
        /// <summary>
        /// Any Enum value is accepted here, not only BackupRestoreStepKind, and it becomes
        /// ViewKind.
        /// </summary>
        public BackupRestoreWizardStep(Enum kind)
        {
            ViewKind = kind;
        }
    }
}
