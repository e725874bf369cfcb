/*
 * Handles a stop-audio-output action, which has no settings of its own beyond what
 * ActionDetailViewModel loads and saves. The title combines the target's title (empty when there
 * is no target) with the action type's display name.
 */
using System;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Action;


namespace Garvanex.Shell.ViewModels
{
  public class StopAudioOutputActionDetailViewModel : ActionDetailViewModel
  {
    public StopAudioOutputActionDetailViewModel()
      : this(ActionTypes.StopAudioOutput)
    {
    }

    protected StopAudioOutputActionDetailViewModel(ActionTypes actionTypes)
      : base(actionTypes, UseOption.Required)
    {
    }

    public override void Load(ICSObject resource, ObjectResult response)
    {
      var action = (CentralServer.Action) resource;
      // As in the start-audio-output view model, an existing action of a different type is not
      // loaded.
      if (!resource.IsNew() && action.ActionType != _actionType)
      {
        return;
      }

      base.Load(resource, response);
      ResetChanges();
      UpdateState();
    }

    public override void Save(ICSObject resource, UpdateRequest request)
    {
      base.Save(resource, request);
      var action = (CentralServer.Action) resource;
    }


    protected override string GenerateTitle()
    {
      string target = (Target != null) ? Target.Title : String.Empty;
      string actionType = _actionType.GetDisplayName();
      return String.Format(Resources.StopAudioOutputActionDetailViewModel_GenerateTitle_Format, target, actionType);
    }
  }
}
