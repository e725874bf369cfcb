using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Views;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    public class WizardStepViewModel : CommandViewModel
    {
        public WizardStepViewModel(WizardViewModel wizardViewModel)
        {
            WizardViewModel = wizardViewModel;
            IsSkipAllowed = true;

            RegisterProperty<WizardStepViewModel, string>(x => x.Description);
            RegisterProperty<WizardStepViewModel, WizardStepState>(x => x.State);
            RegisterProperty<WizardStepViewModel, Boolean>(x => x.IsCompleted);
        }

        public Image Image { get; set; }
        public String Caption { get; set; }
        public String DefaultDescription { get; set; }
        public String Description { get; set; }
        public WizardStepState State { get; set; }
        public WizardViewModel WizardViewModel { get; private set; }

        public Boolean IsSkipAllowed { get; set; }

        public String ActionDescription { get; set; }

        public Func<WizardStepViewModel, WizardStepResult> ExecuteDelegate { get; set; }

        public IRestriction Restriction { get; set; }

        public bool IsCompleted
        {
            get { return State == WizardStepState.Completed || State == WizardStepState.Skipped; }
        }

        public bool Run()
        {
            if (Restriction != null && !Restriction.CheckAccess())
            {
                DialogUtils.ShowWarning(String.Format(Resources.WizardStepViewModel_AccessDenied_Format, Caption));
                var result = WizardStepResult.Failed(
                    String.Format(Resources.WizardStepViewModel_WizardStepState_Denied_Format, Caption));
                return ProcessResult(result, true);
            }

            if (ExecuteDelegate == null)
            {
                var result = WizardStepResult.Completed();
                return ProcessResult(result);
            }
            try
            {
                var result = ExecuteDelegate(this);
                if (result.State == WizardStepState.Cancelled && IsSkipAllowed)
                {
                    DialogResult state = DialogUtils.ShowQuestion(
                        String.Format(Resources.WizardStepViewModel_Run_Question_Format,
                                      Caption));
                    if (state == DialogResult.Yes)
                    {
                        result = WizardStepResult.Skipped(result.Description);
                    }
                }
                return ProcessResult(result);
            }
            catch (Exception)
            {
                WizardStepResult stepResult = WizardStepResult.Failed();
                return ProcessResult(stepResult);
            }
        }

        public bool Cancel()
        {
            return ProcessResult(WizardStepResult.Skipped());
        }

        private bool ProcessResult(WizardStepResult stepResult, bool forceNext = false)
        {
            State = stepResult.State;
            if (stepResult.Description == null)
            {
                switch (stepResult.State)
                {
                    case WizardStepState.Completed:
                        Description = String.Format(Resources.WizardStepViewModel_WizardStepState_Completed_Format,
                                                    Caption);
                        break;

                    case WizardStepState.Cancelled:
                    case WizardStepState.Skipped:
                        Description = String.Format(Resources.WizardStepViewModel_WizardStepState_Cancelled_Format,
                                                    Caption);
                        break;

                    case WizardStepState.Failed:
                        Description = String.Format(Resources.WizardStepViewModel_WizardStepState_Failed_Format,
                                                    Caption);
                        break;

                    default:
                        Description = DefaultDescription;
                        break;
                }
            }
            else
            {
                Description = stepResult.Description;
            }
            this.NotifyProperties();
            return forceNext || (stepResult.State == WizardStepState.Completed)
                   || (stepResult.State == WizardStepState.Skipped && IsSkipAllowed);
        }

        public void Reset()
        {
            Description = DefaultDescription;
            State = WizardStepState.Unknown;
            this.NotifyProperties();
        }
    }
}
