/*
 * Binds the start-audio-output detail editors to their view model. BindViewModel fills the
 * action-type list, ties each editor to a view-model property and then registers an error manager
 * on the view model. UnbindViewModel clears both the bindings and the list items that binding
 * adds, so it must run before the view is bound again.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Garvanex.Shell.ViewModels;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Shell.Views.DetailViews.Action
{
  public partial class StartAudioOutputActionDetailView
  {
    public StartAudioOutputActionDetailView()
    {
      InitializeComponent();
      // This runs after InitializeComponent because the action-type editor does not exist until
      // the designer code creates it.
      Ui.DefaultUi(_actionType.ImageComboBoxEdit.Properties);
    }

    private StartAudioOutputActionDetailViewModel MyViewModel
    {
      // This is a hard cast, so binding any other view-model type throws InvalidCastException when
      // the property is first read.
      get { return (StartAudioOutputActionDetailViewModel) ViewModel; }
    }
    protected override void UnbindViewModel()
    {
      ControlBindings.Clear();
      // Clearing the items here stops a later BindViewModel from appending a second copy of the
      // action-type list.
      _actionType.ImageComboBoxEdit.Properties.Items.Clear();
    }

    protected override void BindViewModel()
    {
      // A new action offers KnownNewActionTypes and an existing one offers KnownActionTypes.
      // Either way the parent must be an ActionViewModel, or the cast throws.
      var possibleActionTypes = MyViewModel.IsNew
        ? ((ActionViewModel) MyViewModel.ParentViewModel).KnownNewActionTypes
        : ((ActionViewModel) MyViewModel.ParentViewModel).KnownActionTypes;
      foreach (var item in possibleActionTypes)
        _actionType.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(item.GetDisplayName(), item, -1));

      ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.EditValue, MyViewModel, x => x.ActionType,
                                 DataSourceUpdateMode.OnPropertyChanged);
      // Enabled follows IsNew, so the action type can be changed only while the action is new.
      ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.Enabled, MyViewModel, x => x.IsNew,
                                 DataSourceUpdateMode.OnPropertyChanged);
      _actionType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;

      ControlBindings.AddBinding(_title.TextEdit, x => x.Text, MyViewModel, x => x.Title,
                                 DataSourceUpdateMode.OnPropertyChanged);

      // The target is shown one-way and changes only through ChangeTargetCommand on the button
      // bound below.
      ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, MyViewModel,
                                       x => x.TargetTitle);
      ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, MyViewModel,
                                       x => x.TargetImage);
      ControlBindings.AddCommandBinding(_target.GarvanexIconTextEditButton.SimpleButton, MyViewModel.ChangeTargetCommand);

      ControlBindings.AddBinding(_path.TextEdit, x => x.EditValue, MyViewModel, x => x.Path,
                                 DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_duration.TextEdit, x => x.EditValue, MyViewModel, x => x.Duration,
                                 DataSourceUpdateMode.OnPropertyChanged);
      ControlBindings.AddBinding(_repeatCount.TextEdit, x => x.EditValue, MyViewModel, x => x.RepeatCount,
                                 DataSourceUpdateMode.OnPropertyChanged);

      // Maps property names to the captions shown beside their editors, for Path, Duration and
      // RepeatCount only.
      MyViewModel.FieldNames = new System.Collections.Generic.Dictionary<string, string>
      {
        {ReflectionHelpers.GetPropertyName<StartAudioOutputActionDetailViewModel, string>(x => x.Path), _path.Caption},
        {
          ReflectionHelpers.GetPropertyName<StartAudioOutputActionDetailViewModel, uint>(x => x.Duration),
          _duration.Caption
        },
        {
          ReflectionHelpers.GetPropertyName<StartAudioOutputActionDetailViewModel, uint>(x => x.RepeatCount),
          _repeatCount.Caption
        },
      };

      ControlBindings.Register(new DxPropertyErrorManager(this) {DataSource = MyViewModel});
    }
  }
}
