/*
 * Shows a message box driven by a bound GarvanexMessageBoxViewModel: a header, an HTML-capable
 * info text with clickable links, up to three command buttons, an info button and a "don't show
 * again" check box. BindViewModel connects each control to a view model property or command and
 * adds two action bindings: one restyles the stripe and header by mode, the other moves focus to
 * the default button. The same button index, 0 to 2, ties together the button command parameters,
 * the cancel button and the default button, all resolved through GetButton. The dialog-result
 * provider members pass straight through to the view model, and the width stays fixed whatever
 * size is proposed.
 */
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Layouts;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using DevExpress.XtraEditors;

namespace Garvanex.Views
{
  public partial class GarvanexMessageBoxView : Garvanex.Controls.Controls.GarvanexXtraView, IDialogView, IDefaultDialogResultProvider
  {
    #region Constructors
    public GarvanexMessageBoxView()
      : base()
    {
      InitializeComponent();
      ViewModelType = typeof (GarvanexMessageBoxViewModel);
    }
    #endregion

    #region Properties

    #region GarvanexMessageBoxViewModel
    /// <summary>
    /// A null ViewModel casts to null, and a ViewModel of another type throws InvalidCastException.
    /// </summary>
    public GarvanexMessageBoxViewModel GarvanexMessageBoxViewModel
    {
      get
      {
        return ((GarvanexMessageBoxViewModel)ViewModel);
      }
    }

    #endregion

    #region DialogViewModel
    IDialogViewModel IDialogView.DialogViewModel
    {
      get
      {
        return (IDialogViewModel)ViewModel;
      }
    }
    #endregion

    #region AcceptButton
    /// <summary>
    /// No button is offered as accept button; the default button instead takes focus through the
    /// DefaultButtonIndex binding.
    /// </summary>
    public IButtonControl AcceptButton
    {
      get
      {
        return null;
      }
    }
    #endregion
    
    #region CancelButton
    /// <summary>
    /// Returns null until a view model is bound, and also when CancelButtonIndex is negative.
    /// </summary>
    public IButtonControl CancelButton
    {
      get
      {
        return IsBound ? GetButton(GarvanexMessageBoxViewModel.CancelButtonIndex) : null;
      }
    }
    #endregion

    #endregion

    #region Methods
    /// <summary>
    /// Index 0 maps to _button1, 1 to _button2 and 2 to _button3, and any negative index gives
    /// null; an index of 3 or more throws IndexOutOfRangeException.
    /// </summary>
    private SimpleButton GetButton(int index)
    {
      return index >= 0
               ? (new[] {_button1, _button2, _button3})[index]
               : null;
    }
    #endregion
    
    #region BindViewModel
    protected override void BindViewModel()
    {
      ControlBindings.AddBinding(_panel, x => x.ContentImage, GarvanexMessageBoxViewModel, x => x.Image, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_header, x => x.Text, GarvanexMessageBoxViewModel, x => x.Header, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_info, x => x.Text, GarvanexMessageBoxViewModel, x => x.Info, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddCommandBinding(_simpleInfo, GarvanexMessageBoxViewModel.InfoCommand);

      // Warning mode gives the warning stripe and warning heading style; every other mode resets
      // both, so leaving Warning restores the normal look.
      ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.Mode, (view, model) =>
                                                                                    {
                                                                                      var modeValue = model.Mode;
                                                                                      switch ((int)modeValue)
                                                                                      {
                                                                                        case (int)GarvanexMessageBoxViewModel.MessageBoxMode.Warning:
                                                                                          _stripe.StripeKind = Garvanex.Controls.UserControls.StripeKind.Warning;
                                                                                          _header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2Warning;
                                                                                          break;
                                                                                        default:
                                                                                          _stripe.StripeKind = Garvanex.Controls.UserControls.StripeKind.Default;
                                                                                          _header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
                                                                                          break;
                                                                                      }
                                                                                    });

      // All three buttons share one command and differ only by the parameter, which uses the same
      // indices as GetButton, so a CancelButtonIndex of 2 means _button3.
      ControlBindings.AddParameterizedCommandBinding(_button1, GarvanexMessageBoxViewModel.Command, 0);
      ControlBindings.AddParameterizedCommandBinding(_button2, GarvanexMessageBoxViewModel.Command, 1);
      ControlBindings.AddParameterizedCommandBinding(_button3, GarvanexMessageBoxViewModel.Command, 2);

      ControlBindings.AddBinding(_button1, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command1Text, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_button2, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command2Text, DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_button3, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command3Text, DataSourceUpdateMode.OnPropertyChanged);

      ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.DefaultButtonIndex, (view, model) =>
                                                                                                   {
                                                                                                     // A negative DefaultButtonIndex yields null, which
                                                                                                     // leaves no control active.
                                                                                                     var button = GetButton(GarvanexMessageBoxViewModel.DefaultButtonIndex);
                                                                                                     ActiveControl = button;
                                                                                                   });

      // OnPropertyChanged writes the check state back to IsNeverAskAgainChecked as soon as it
      // changes, not only on validation.
      ControlBindings.AddBinding(_neverShowAgain, x=>x.EditValue, GarvanexMessageBoxViewModel, x=>x.IsNeverAskAgainChecked, DataSourceUpdateMode.OnPropertyChanged);
      // The check box appears only when the view model allows bypassing.
      ControlBindings.AddBinding(_neverShowAgain, x => x.Visible, GarvanexMessageBoxViewModel, x => x.IsBypassAllowed, DataSourceUpdateMode.OnPropertyChanged);
    }

    #endregion
    
    #region UnbindViewModel
    protected override void UnbindViewModel()
    {
      // Removes every binding added in BindViewModel, including the action and command bindings.
      ControlBindings.Clear();
    }
    #endregion

    #region GetPreferredSize
    public override Size GetPreferredSize(Size proposedSize)
    {
      // Height comes from the layout while the width is fixed at 571, the designer width; for
      // example, if the base reports 600x247, the result is 571x247.
      var size = base.GetPreferredSize(proposedSize);
      return new Size(571, size.Height);
    }

    #endregion

    #region IDefaultDialogResultProvider impl

    /// <summary>
    /// These members read through the view model and need a bound GarvanexMessageBoxViewModel;
    /// before binding they throw NullReferenceException.
    /// </summary>
    string IDefaultDialogResultProvider.Id
    {
      get { return GarvanexMessageBoxViewModel.Id; }
    }

    bool IDefaultDialogResultProvider.IsBypass
    {
      get { return GarvanexMessageBoxViewModel.IsBypass; }
    }

    DialogResult IDefaultDialogResultProvider.DialogResult
    {
      get { return GarvanexMessageBoxViewModel.DialogResult; }
    }

    /// <summary>
    /// The view model decides whether the stored result can be applied; its answer is returned
    /// unchanged.
    /// </summary>
    bool IDefaultDialogResultProvider.Apply(DialogResult dialogResult)
    {
      return GarvanexMessageBoxViewModel.Apply(dialogResult);
    }
    #endregion
  }
}
