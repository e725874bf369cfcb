/*
 * Edits an action resource and picks which detail page to show for its action type. A table maps
 * each action type to a page, and action types whose licensed feature is missing fall back to the
 * unknown-action page. The constructor registers one page per distinct page type, and each page is
 * visible only while the current action type maps to it. Setting ActionType switches the active
 * page and carries the current Target into the new page's view model when that view model accepts
 * the target's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public class ActionViewModel : ResourceViewModel<CentralServer.Action> 
    {
        /// <summary>
        /// Several action types can share one page, so the values can repeat; for example,
        /// PopupObject and BolidOrion both map to UnknownAction when their features are absent.
        /// </summary>
        private readonly IDictionary<ActionTypes, PageViewType> _pages;
        private ActionTypes _actionType;
        
        public ActionViewModel()
        {
            _pages = new Dictionary<ActionTypes, PageViewType>
            {
                { ActionTypes.UnknownAction, PageViewType.UnknownAction },
                { ActionTypes.WriteToApplicationLog, PageViewType.WriteToApplicationLogAction },
                { ActionTypes.WriteToAuditLog, PageViewType.WriteToAuditLogAction },
                { ActionTypes.ActivateRecordingProfile, PageViewType.ActivateRecordingProfileAction },
                { ActionTypes.ActivateSubstreamRecordingProfile, PageViewType.ActivateSubstreamRecordingProfileAction },
                { ActionTypes.SendMail, PageViewType.SendMailAction },
                { ActionTypes.SendMailAndSnapshot, PageViewType.SendMailAndSnapshotAction },
                { ActionTypes.RunProgram, PageViewType.RunProgramAction },
                { ActionTypes.ActivatePtzPreset, PageViewType.ActivatePtzPresetAction },
                { ActionTypes.ControlDigitalOutput, PageViewType.ControlDigitalOutputAction },
                { ActionTypes.PopupObject, Globals.Features.Contains(Feature.VideoWalls) ? PageViewType.PopupObjectAction : PageViewType.UnknownAction },
                { ActionTypes.HighlightOnMap, PageViewType.HighlightOnMapAction },
                { ActionTypes.SendHttpRequest, PageViewType.SendHttpRequestAction },
                { ActionTypes.SnmpTrap, PageViewType.SnmpTrapAction},
                { ActionTypes.CreateBookmark, PageViewType.CreateBookmarkAction},
                { ActionTypes.SendEventToClient, PageViewType.SendEventToClientAction},
                { ActionTypes.ExternalService, Globals.Features.Contains(Feature.ExternalServices) ? PageViewType.ExternalServiceAction : PageViewType.UnknownAction},
                { ActionTypes.ExportSnapshot, PageViewType.ExportSnapshotAction},
                { ActionTypes.StartAudioOutput, PageViewType.StartAudioOutputAction},
                { ActionTypes.StopAudioOutput, PageViewType.StopAudioOutputAction},
                { ActionTypes.BolidOrion, Globals.Features.Contains(Feature.BolidOrion) ? PageViewType.BolidOrionAction : PageViewType.UnknownAction},
                { ActionTypes.ManageAccessControlDoor, Globals.Features.Contains(Feature.AccessControl) ? PageViewType.ManageAccessControlDoorAction : PageViewType.UnknownAction},
                { ActionTypes.OpcClient, Globals.Features.Contains(Feature.Opc) ? PageViewType.OpcClientAction : PageViewType.UnknownAction}
            };

            // Distinct registers the unknown-action page once, even though feature-gated types may
            // also map to it.
            foreach (var type in _pages.Values.Distinct())
            {
                // The local copy gives each delegate its own page type to check when it runs
                // later.
                var pageViewType = type;
                PageViewModelInfos.Register(new PageViewModelInfo(pageViewType)
                {
                    IsVisibleDelegate = () => GetIsVisible(pageViewType, ActionType),
                    IsEnabledDelegate = () => GetIsVisible(pageViewType, ActionType)
                });
            }
        }

        public IEnumerable<ActionTypes> KnownActionTypes
        {
            // This still includes feature-gated types whose page is UnknownAction, so it lists
            // every key except UnknownAction itself.
            get { return _pages.Keys.Except(new[] { ActionTypes.UnknownAction }); }
        }

        public IEnumerable<ActionTypes> KnownNewActionTypes
        {
            // Unlike KnownActionTypes, this leaves out the types whose feature is disabled,
            // because they map to the unknown-action page.
            get { return _pages.Where(x => x.Value != PageViewType.UnknownAction).Select(x => x.Key); }
        }

        public IResource Target
        {
            get;
            set;
        }

        public ActionTypes ActionType
        {
            get { return _actionType; }
            set
            {
                // Any value that is not a key becomes UnknownAction, so the _pages lookup below
                // always finds an entry.
                _actionType = _pages.ContainsKey(value) ? value : ActionTypes.UnknownAction;
                // Before the page switches, the target is taken from the page that is currently
                // active, so it survives the change; the cast assumes every active page view model
                // is an ActionDetailViewModel.
                Target = (ActiveViewModel == null ? Target : ((ActionDetailViewModel)ActiveViewModel).Target ) ?? Target;
                // Visibility is updated before ActiveViewType is set, so the page being activated
                // is already visible for the new type.
                UpdateModelInfos();
                ActiveViewType = _pages[_actionType];
                // The target is passed on only if it is saved (its Id is not 0) and the session's
                // map allows the target's type for this action type.
                if (ActiveViewModel != null && Target != null && _actionType != ActionTypes.UnknownAction && Target.Id != 0 && Globals.CurrentSession.ActionTypeMap[_actionType].Contains(Target.Type))
                    ((ActionDetailViewModel)ActiveViewModel).Target = Target;
            }
        }

        /// <summary>
        /// This checks whether the type is a key mapped to this page; for example, with VideoWalls
        /// absent, the unknown-action page is true for both UnknownAction and PopupObject.
        /// </summary>
        private bool GetIsVisible(PageViewType pageViewType, ActionTypes type)
        {
            var knownTypes = _pages.Where(x => x.Value == pageViewType).Select(x => x.Key);
            return knownTypes.Contains(type);
        }

        protected override void OnLoaded(CentralServer.Action resource)
        {
            // A new resource keeps the type chosen from the context in LoadContext, rather than
            // taking its own.
            if(!resource.IsNew())
                ActionType = resource.ActionType;
        }

        protected override void LoadContext()
        {
            if (Context == null)
                return;

            base.LoadContext();

            // A copied action's type is applied only when it has a real page here.
            var ca = Context.CopyFrom as CentralServer.Action;
            if(ca != null && KnownNewActionTypes.Contains(ca.ActionType))
                ActionType = ca.ActionType;

            // ApplyTo runs after CopyFrom, so it overrides the copied type. It picks the first
            // usable type that accepts the target's resource type; if none does, FirstOrDefault
            // returns the enum's default value, which the setter turns into UnknownAction when
            // that value is not a key.
            if (Context.ApplyTo != null)
            {
                Target = Context.ApplyTo;
                var map = Globals.CurrentSession.ActionTypeMap;
                ActionType = map.Where(x => x.Value.Contains(Context.ApplyTo.Type)).Select(x => x.Key).Intersect(KnownNewActionTypes).FirstOrDefault();
            }
        }
    }
}
