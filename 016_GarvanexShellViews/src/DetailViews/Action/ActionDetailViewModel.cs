/*
 * Edits the fields shared by every action: its type, title and an optional target resource. The
 * constructor registers the bindable properties, the change-target command and the validation
 * rules, and adds the target rule only when a target is required. Load copies the action's title
 * and target into view state and starts change tracking on them, and Save writes the type, target
 * id and title back. ActionType is stored on the parent ActionViewModel, so the parent must be set
 * before that property is used. Subclasses can react in OnTargetChanged and can override
 * CanExecuteChangeTargetCommand.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public abstract class ActionDetailViewModel : TitleProviderResourcePageViewModel, ICSObjectPageViewModel
    {
        /// <summary>
        /// Fixed per subclass and written to every saved action; subclasses also compare it with
        /// the loaded action's type.
        /// </summary>
        protected readonly ActionTypes _actionType;
        /// <summary>
        /// None blocks the Target setter entirely, and Required adds a validation rule requiring a
        /// target.
        /// </summary>
        private readonly UseOption _targetUse;

        protected IResource _target;

        protected ICSObject Resource;

        protected ActionDetailViewModel(ActionTypes actionType, UseOption targetUse)
        {
            _actionType = actionType;
            _targetUse = targetUse;

            RegisterProperty<ActionDetailViewModel, string>(x => x.TargetTitle);
            RegisterProperty<ActionDetailViewModel, Image>(x => x.TargetImage);
            RegisterProperty<ActionDetailViewModel, bool>(x => x.IsActionTypeChangeAllowed);

            var changeTargetCommand = new HardCommand(ExecuteChangeTargetCommand, CanExecuteChangeTargetCommand);

            ICommand command = changeTargetCommand;
            ChangeTargetCommand = changeTargetCommand;
            RegisterCommand(command);

            AddValidationRule(() => ActionType, () => this, x => x.ActionType != null, x => Garvanex.Shell.Properties.Resources.ActionDetailViewModel_ActionTypeField_Error);
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => Garvanex.Shell.Properties.Resources.ActionDetailViewModel_TitleField_Error);

            if (targetUse == UseOption.Required)
            {
                // The rule is attached to TargetTitle, the field the user sees, but it checks
                // Target.
                AddValidationRule(() => TargetTitle, () => this, x => x.Target != null, x => Garvanex.Shell.Properties.Resources.ActionDetailViewModel_TargetTitleField_Error);
            }
        }

        public bool IsNew { get; protected set; }

        public bool IsActionTypeChangeAllowed { get; protected set; }

        [NotifyPropertyChanged(false)]
        public bool IsTargetAssignable
        {
            get { return _targetUse != UseOption.None; }
        }

        [NotifyPropertyChanged(false)]
        public ActionTypes ActionTypes
        {
            get { return _actionType; }
        }

        public object ActionType
        {
            // A null assignment falls back to the enum's default value rather than clearing the
            // parent's type.
            get { return ((ActionViewModel)ParentViewModel).ActionType.ConvertToObjectWithDefault(default(ActionTypes)); }
            [UsedImplicitly] set { ((ActionViewModel)ParentViewModel).ActionType = (ActionTypes?)value ?? default(ActionTypes); }
        }

        public Image TargetImage
        {
            get { return _target == null ? null : ImageHelper.GetImage16(_target, ImageType.None); }
        }

        public string TargetTitle
        {
            // With no target, a placeholder text is shown instead of an empty title.
            get { return _target == null ? Garvanex.Shell.Properties.Resources.ActionDetailViewModel_TargetTitle_Empty : CsObjectHelpers.GetDisplayTitle(_target); }
        }

        public ICommand ChangeTargetCommand { get; private set; }

        public IResource Target
        {
            get { return _target; }
            set
            {
                // Assignments are ignored when target use is None, and OnTargetChanged runs only
                // when SetProperty2 reports that the value actually changed.
                if (_targetUse != UseOption.None)
                {
                    if (SetProperty2(ref _target, value, "Target"))
                    {
                        OnTargetChanged();
                    }
                }
            }
        }

        public virtual void Load(ICSObject resource, ObjectResult response)
        {
            Resource = resource;

            var action = (CentralServer.Action)Resource;

            // A negative Id marks an action that has not been stored yet, and only such actions
            // get an automatic title.
            IsNew = action.Id < 0;
            IsAutoTitle = IsNew;

            // A TargetId of 0 means no target; any other id gives the cached resource or, failing
            // that, an unknown-resource placeholder, so a nonzero id never leaves the target null.
            _target = action.TargetId == 0 ? null : (Globals.CurrentSession.DataReader.GetCachedItem<Resource>(action.TargetId) ?? Globals.CurrentSession.ObjectFactory.GetUnknownResource(action.TargetId));
            ViewTitle = action.Title;

            // Tracking starts after the loaded values are assigned, so those values become the
            // unchanged baseline.
            TrackChanges(() => _target);
            TrackChanges(() => ViewTitle);

            // The type can be changed only on a new action whose editor context does not fix the
            // type.
            IsActionTypeChangeAllowed = IsNew && !((ICsObjectEditor)ParentViewModel).Context.IsActionTypeFixed;
        }

        public virtual void Save(ICSObject resource, UpdateRequest request)
        {
            var action = (CentralServer.Action)resource;

            action.ActionType = _actionType;
            // No target is saved as 0, the same value Load reads as no target.
            action.TargetId = _target == null ? 0 : _target.Id;
            action.Title = ViewTitle;
        }

        protected virtual void OnTargetChanged()
        {
        }

        protected virtual bool CanExecuteChangeTargetCommand()
        {
            // By default the target can be changed only while the action is new.
            return IsNew;
        }

        private void ExecuteChangeTargetCommand()
        {
            IResource target = null;
            // When the editor context has a data set, the target picker is limited to it;
            // otherwise the unlimited picker is used. In both cases Target changes only if the
            // picker returns true.
            if (((ICsObjectEditor)ParentViewModel).Context != null && ((ICsObjectEditor)ParentViewModel).Context.DataSet != null)
            {
                if (Views.Common.Utils.SelectActionTarget2(ref target, _actionType, _targetUse, new ResourceContext {DataSet = ((ICsObjectEditor)ParentViewModel).Context.DataSet}))
                {
                    Target = target;
                }
            }
            else
            {
                if (Views.Common.Utils.SelectActionTarget(ref target, _actionType, _targetUse))
                {
                    Target = target;
                }
            }

        }

        protected override void OnActivating()
        {
            // Raises a change for ActionType because its value lives on the parent and may have
            // changed while this page was inactive.
            OnPropertyChanged(() => ActionType);
            UpdateState();
        }
    }
}
