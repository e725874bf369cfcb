/*
 * A dialog hosts a migrations list with OK and Cancel buttons. When a view model is bound, the
 * view attaches the two commands to the buttons, hands the grid view model to the embedded list
 * and auto-fits it. On unbinding it detaches both. OK validates the grid and shows the error if
 * validation fails, then consults the optional OkDelegate before closing with true; Cancel closes
 * with false.
 */
using System;
using Garvanex.Data.Properties;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using System.Windows.Forms;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Migration.Views
{
  public partial class MigrationObjectsView : Garvanex.Controls.Controls.GarvanexXtraView, IDialogView
  {
    public MigrationObjectsView()
    {
      InitializeComponent();

      ViewModelType = typeof(MigrationObjectsViewModel);
      ViewModelBinding += MigrationObjectsView_ViewModelBinding;
      ViewModelUnbinding += MigrationObjectsView_ViewModelUnbinding;

    }

    MigrationObjectsViewModel MigrationObjectsViewModel
    {
      get { return (MigrationObjectsViewModel)ViewModel; }
    }

    #region IDialogView Members

    public IDialogViewModel DialogViewModel
    {
      get { return (IDialogViewModel)ViewModel; }
    }

    /// <summary>
    /// Returns null for both AcceptButton and CancelButton, so neither button is set as the
    /// dialog's default.
    /// </summary>
    public IButtonControl AcceptButton
    {
      get { return null; }
    }

    public IButtonControl CancelButton
    {
      get { return null; }
    }

    #endregion

    void MigrationObjectsView_ViewModelBinding(object sender, System.EventArgs e)
    {
      ControlBindings.AddCommandBinding(_ok, MigrationObjectsViewModel.OkCommand);
      ControlBindings.AddCommandBinding(_cancel, MigrationObjectsViewModel.CancelCommand);
      _treeList.ViewModel = MigrationObjectsViewModel.MigrationObjectsGridViewModel;
      // Fitting follows the view model assignment so the tree is sized against the newly supplied
      // rows.
      _treeList.Tree.AutoFit();
    }

    void MigrationObjectsView_ViewModelUnbinding(object sender, EventArgs e)
    {
      // The list is detached before the command bindings are cleared, so it no longer shows the
      // old grid view model.
      _treeList.ViewModel = null;
      ControlBindings.Clear();
    }
  }

  public class MigrationObjectsViewModel : DialogViewModel
  {
    public MigrationObjectsViewModel(MigrationObjectsGridViewModel migrationViewModel)
    {
      MigrationObjectsGridViewModel = migrationViewModel;

      Caption = Migration.Properties.Resources.MigrationDialogViewModel_Caption;
      // AssignTo hands the created command out so it can be registered as well as stored; the same
      // variable is reused for Cancel.
      OkCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand).AssignTo(out ICommand command);
      RegisterCommand(command);

      CancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand).AssignTo(out command);
      RegisterCommand(command);
    }

    public ICommand OkCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }

    protected virtual void ExecuteOkCommand()
    {
      // Validation happens here rather than in CanExecuteOkCommand, so OK stays enabled and a
      // failure is shown via ActivateError instead.
      if (!MigrationObjectsGridViewModel.Validate())
      {
        MigrationObjectsGridViewModel.ActivateError();
        return;
      }

      // Calls the delegate and close the view if the result is true.
      if (OkDelegate != null && !OkDelegate())
        return;

      // Closing with true is reached only after the grid validates and any OkDelegate has returned
      // true.
      Close(true);
    }

    protected virtual bool CanExecuteOkCommand()
    {
      return true;
    }

    protected virtual void ExecuteCancelCommand()
    {
      Close(false);
    }

    protected virtual bool CanExecuteCancelCommand()
    {
      return true;
    }

    /// <summary>
    /// When left null, OK closes as soon as the grid validates.
    /// </summary>
    public Func<bool> OkDelegate { get; set; }
    public MigrationObjectsGridViewModel MigrationObjectsGridViewModel { get; private set; }
  }
}
