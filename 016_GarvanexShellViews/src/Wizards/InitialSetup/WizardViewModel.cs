/*
 * Runs a sequence of wizard steps that a derived class places in WizardViewModelSteps. Start
 * resets every step from last to first and points at step 0. Each run of ExecuteNextStepCommand
 * runs the current step and moves on only if that step reports success. Once the index equals the
 * step count, the wizard shows completion texts, and the next run starts over. The exit and
 * launch-client commands close the dialog and record whether the client was started. The two
 * protected helpers copy data between a CsObjectDataSet, an UpdateRequest and an EntitySet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    public class WizardViewModel : DialogViewModel
    {
        /// <summary>
        /// Ranges from 0 to WizardViewModelSteps.Count; the count itself means every step is done.
        /// </summary>
        private int _stepIndex;

        /// <summary>
        /// Must be filled by the derived class before Start, because Start, SetIndex and the
        /// commands index into it.
        /// </summary>
        protected List<WizardStepViewModel> WizardViewModelSteps;

        protected WizardViewModel()
        {
            // The WizardViewModelResult property casts Result to this type, so Result has to be
            // created with this type here.
            Result = new WizardViewModelResult();

            var executeCommand = new HardCommand(ExecuteExecuteNextStepCommand, CanExecuteExecuteNextStepCommand);
            ICommand command = executeCommand;
            ExecuteNextStepCommand = executeCommand;
            RegisterCommand(command);

            var launchClientCommand = new HardCommand(ExecuteLaunchClientCommand, CanExecuteLaunchClientCommand);
            ICommand command2 = launchClientCommand;
            LaunchClientCommand = launchClientCommand;
            RegisterCommand(command2);

            var skipCommand = new HardCommand(ExecuteSkipNextStepCommand, CanExecuteSkipNextStepCommand);
            ICommand command3 = skipCommand;
            SkipNextStepCommand = skipCommand;
            RegisterCommand(command3);

            var exitCommand = new HardCommand(ExecuteExitCommand, CanExecuteExitCommand);
            ICommand command4 = exitCommand;
            ExitCommand = exitCommand;
            RegisterCommand(command4);

            RegisterProperty<WizardViewModel, string>(x => x.Caption, false);
            RegisterProperty<WizardViewModel, string>(x => x.Description, false);
            RegisterProperty<WizardViewModel, string>(x => x.Header, false);
            RegisterProperty<WizardViewModel, string>(x => x.StepsDescription, false);
            RegisterProperty<WizardViewModel, string>(x => x.CurrentStepActionDescription, false);
            RegisterProperty<WizardViewModel, string>(x => x.CurrentStepCommandText, false);
            RegisterProperty<WizardViewModel, string>(x => x.ExitCommandText, false);
        }

        private WizardViewModelResult WizardViewModelResult
        {
            get { return (WizardViewModelResult)Result; }
        }

        public IEnumerable<WizardStepViewModel> Steps
        {
            get { return WizardViewModelSteps; }
        }

        public string Header { get; private set; }
        public string Description { get; protected set; }
        public string StepsDescription { get; protected set; }
        public string CurrentStepActionDescription { get; private set; }
        public string CurrentStepCommandText { get; private set; }

        public ICommand SkipNextStepCommand { get; private set; }
        public ICommand ExecuteNextStepCommand { get; private set; }
        public ICommand LaunchClientCommand { get; private set; }
        public ICommand ExitCommand { get; private set; }
        public string ExitCommandText { get; private set; }

        public void Start()
        {
            _stepIndex = 0;

            Header = Resources.WizardViewModel_Start_Header;
            ExitCommandText = Resources.WizardViewModel_Start_ExitText;

            foreach (var step in WizardViewModelSteps.AsEnumerable().Reverse())
            {
                step.Reset();
            }

            SetIndex(0);
            UpdateState();
        }

        private void SetIndex(int index)
        {
            // The completion case returns before indexing, because index equals Count one position
            // past the last step.
            if (index == WizardViewModelSteps.Count)
            {
                ExitCommandText = Resources.WizardViewModel_SetIndex_ExitText;

                CurrentStepCommandText = Resources.WizardViewModel_SetIndex_CurrentStepText;
                CurrentStepActionDescription = Resources.WizardViewModel_SetIndex_CurrentStepDescription;
                return;
            }

            WizardStepViewModel step = WizardViewModelSteps[index];

            CurrentStepCommandText = string.Format(Resources.WizardViewModel_SetIndex_CurrentStepText_Format, step.Caption);
            CurrentStepActionDescription = step.ActionDescription;
        }

        #region skip next step command

        private bool CanExecuteSkipNextStepCommand()
        {
            return false;
        }


        /// <summary>
        /// Moves on only when the current step accepts cancellation; otherwise the index stays
        /// where it is.
        /// </summary>
        private void ExecuteSkipNextStepCommand()
        {
            WizardStepViewModel step = WizardViewModelSteps[_stepIndex];

            if (step.Cancel())
            {
                AdvanceStep();
            }
        }

        #endregion

        #region execute next step command

        private void ExecuteExecuteNextStepCommand()
        {
            // After the last step, running the command again restarts the wizard from the first
            // step.
            if (_stepIndex == WizardViewModelSteps.Count)
            {
                Start();
                return;
            }

            WizardStepViewModel step = WizardViewModelSteps[_stepIndex];

            // A failed Run leaves the index unchanged, so the same step can be run again.
            if (step.Run())
            {
                AdvanceStep();
            }
        }

        private void AdvanceStep()
        {
            // The header uses the index before it is incremented, so finishing step 0 of 3 shows
            // (1, 3), and the index then becomes 1.
            Header = string.Format(Resources.WizardViewModel_AdvanceStep_Header_Format, _stepIndex + 1, WizardViewModelSteps.Count);

            SetIndex(++_stepIndex);

            UpdateState();
        }

        private bool CanExecuteExecuteNextStepCommand()
        {
            return true;
        }

        #endregion

        private void ExecuteExitCommand()
        {
            WizardViewModelResult.IsClientStarted = false;
            Close(false);
        }

        private bool CanExecuteExitCommand()
        {
            return true;
        }

        private void ExecuteLaunchClientCommand()
        {
            // Starts the client executable from the executing assembly's directory; if the
            // directory is null, Combine gets an empty string and the bare file name is used. Any
            // exception is swallowed, so the dialog stays open and IsClientStarted keeps its
            // value.
            try
            {
                var exePath = Assembly.GetExecutingAssembly().Location;
                var exeDirectory = Path.GetDirectoryName(exePath) ?? string.Empty;

                var executablePath = Path.Combine(exeDirectory, "VMSMonitor.exe");
                var processStartInfo = new ProcessStartInfo(executablePath);
                Process.Start(processStartInfo);

                WizardViewModelResult.IsClientStarted = true;

                Close(false);
            }
            catch (Exception)
            {
            }
        }

        private bool CanExecuteLaunchClientCommand()
        {
            return true;
        }

        /// <summary>
        /// Adds every row whose object Id is zero or negative to the request; for example, Ids 0
        /// and -3 are added and Id 5 is not. The whole Resource collection is skipped.
        /// </summary>
        protected void UpdateUpdateRequest(CsObjectDataSet dataSet, UpdateRequest request)
        {
            foreach (var collection in dataSet.Collections)
            {
                if (collection.Key == typeof(Resource))
                {
                    continue;
                }

                // Each collection value is enumerated and each item is cast to ICsObjectRow; an
                // item of another type throws InvalidCastException.
                foreach (ICsObjectRow row in (IEnumerable)collection.Value)
                {
                    if (row.CsObject.Id <= 0)
                    {
                        request.UpdateRequestObjects.Add(row.CsObject.ToUpdateRequestObject());
                    }
                }
            }
        }

        /// <summary>
        /// For each type in the entity set that has a matching collection, wraps every object in a
        /// new row from GetNewRow and appends it. Types without a collection are ignored.
        /// </summary>
        protected void UpdateDataSet(CsObjectDataSet dataSet, EntitySet data)
        {
            foreach (var type in data)
            {
                IRowCollection collection;
                if (dataSet.Collections.TryGetValue(type.Key, out collection))
                {
                    foreach (var csObject in type.Value.Values)
                    {
                        ((IList)collection).Add(dataSet.GetNewRow((ICSObject)csObject));
                    }
                }
            }
        }
    }
}
