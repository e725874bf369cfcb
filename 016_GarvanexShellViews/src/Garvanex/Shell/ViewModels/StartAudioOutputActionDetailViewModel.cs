/*
 * Holds the editable settings of a start-audio-output action: file path, play duration and repeat
 * count. Load decodes them from the server action's parameters into tracked fields. Save writes
 * them back into that same decoded object and encodes it onto the action. Path must not be empty
 * or whitespace.
 */
using System;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Action;


namespace Garvanex.Shell.ViewModels
{
  public class StartAudioOutputActionDetailViewModel : ActionDetailViewModel
  {
    private StartAudioOutput _data;

    [TrackChanges]
    private uint _duration;

    [TrackChanges]
    private string _path;

    [TrackChanges]
    private uint _repeatCount;


    public StartAudioOutputActionDetailViewModel()
      : this(ActionTypes.StartAudioOutput)
    {
    }

    protected StartAudioOutputActionDetailViewModel(ActionTypes actionTypes)
      : base(actionTypes, UseOption.Required)
    {
      // This default gives Save an object to fill even when Load never decodes one.
      _data = new StartAudioOutput();

      AddValidationRule(() => Path, () => this, x => !String.IsNullOrWhiteSpace(Path),
                        x => Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat);
    }

    #region Bound properties

    [NotifyPropertyChanged(false)]
    public uint Duration
    {
      get { return _duration; }
      set { SetField2(ref _duration, value); }
    }

    [NotifyPropertyChanged(false)]
    public uint RepeatCount
    {
      get { return _repeatCount; }
      set { SetField2(ref _repeatCount, value); }
    }

    [NotifyPropertyChanged(false)]
    public string Path
    {
      get { return _path; }
      set { SetField2(ref _path, value); }
    }

    #endregion

    public override void Load(ICSObject resource, ObjectResult response)
    {
      var action = (CentralServer.Action) resource;
      // An existing action of another type is left untouched: nothing is loaded and changes are
      // not reset.
      if (!resource.IsNew() && action.ActionType != _actionType)
      {
        return;
      }

      base.Load(resource, response);
      // A differing type reaches this point only for a new resource, which then gets default data
      // instead of decoded parameters.
      _data = action.ActionType == _actionType
                ? ParameterHelper.DecodeAsStartAudioOutputData(action)
                : new StartAudioOutput();
      // The fields are set directly rather than through the properties, so SetField2 is not called
      // for loaded values.
      _path = _data.FilePath;
      _repeatCount = (uint)_data.Loops;
      _duration = (uint)_data.SecondsToPlay;

      ResetChanges();
      UpdateState();
    }

    public override void Save(ICSObject resource, UpdateRequest request)
    {
      base.Save(resource, request);
      var action = (CentralServer.Action) resource;
      // Only these three members of _data are overwritten, so anything else decoded in Load is
      // carried back into the encoded parameters.
      _data.FilePath = _path;
      _data.Loops = (int)_repeatCount;
      _data.SecondsToPlay = (int)_duration;
      ParameterHelper.Encode(_data, action);
    }

    protected override string GenerateTitle()
    {
      string target = (Target != null) ? Target.Title : String.Empty;
      string actionType = _actionType.GetDisplayName();
      return String.Format(Resources.SendMailActionDetailViewModel_GenerateTitle_Format, target, actionType);
    }
  }
}
