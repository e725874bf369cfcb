/*
 * Holds per-step settings for the wizard: optional predicates and actions for navigation, cancel
 * and exit, indexing flags, and the ViewKind enum value whose ViewAttribute
 * WizardDialogView.GetView turns into the step's control. Instances also serve as keys of that
 * view's control cache.
 */
using System;
namespace Garvanex.Views.Wizards
{
  public class WizardStep
  {
    public object Tag { get; set; }

    public Func<bool> CanExecuteNextStepDelegate { get; set; }
    public Func<bool> CanExecutePreviousStepDelegate { get; set; }
    public Func<bool> CanExecuteCancelDelegate { get; set; }
    public Func<bool> CanExecuteExitDelegate { get; set; }
    public Action CancelDelegate { get; set; }
    public Action<int> EnterDelegate { get; set; }
    public Func<bool> OnForward { get; set; }
    public Func<bool> OnPrevious { get; set; }
    public Func<bool> OnCancel { get; set; }
    public Action OnExit { get; set; }
    public bool IsIndexed { get; set; }
    public int IndexGroup { get; set; }
    public bool IsRequired { get; set; }
    public Enum ViewKind { get; set; }
    public WizardViewModelBase.Commands? Commands { get; set; }
  }
}
