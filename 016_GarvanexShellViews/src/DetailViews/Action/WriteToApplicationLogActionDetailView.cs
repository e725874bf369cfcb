/*
 * A WinForms detail view and its view model that edit an action whose only parameter is a log
 * message string. The view builds its controls, adds a field menu and popup manager to the message
 * memo box, and in OnBindViewModel binds the title box to Title and the memo box to LogMessage.
 * The view model reads LogMessage from the action's Parameters in Load, writes it back in Save,
 * and adds a rule that rejects an empty or whitespace-only message. ViewModel must be set before
 * binding runs, because OnBindViewModel reads _viewModel.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Views;
using System;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>
    /// <para>Represents a view which configures an action that writes a message to the application log.</para>
    /// </summary>
    public partial class WriteToApplicationLogActionDetailView : ActionDetailView
    {
        /// <summary>
        /// Holds the cast view model. It stays null until the ViewModel setter runs.
        /// </summary>
        private WriteToApplicationLogActionDetailViewModel _viewModel;

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="WriteToApplicationLogActionDetailView"/> class.</para>
        /// </summary>
        public WriteToApplicationLogActionDetailView()
        {
            // Has to run first, because _logMessage is created inside InitializeComponent and the
            // next lines use its MemoEdit.
            this.InitializeComponent();
            Garvanex.Infrastructure.Tools.FieldMenu.Create(this._logMessage.MemoEdit);

            var manager = Garvanex.Infrastructure.Tools.FieldPopupManager.Create(this.Panel);
            manager.Register(this._logMessage.MemoEdit);
        }

        /// <summary>
        /// <para>Gets or sets the object related to the view.</para>
        /// </summary>
        public override Object ViewModel
        {
            get { return _viewModel; }
            // Any non-null value of another type throws InvalidCastException here. A null value is
            // accepted and leaves _viewModel null.
            set { _viewModel = (WriteToApplicationLogActionDetailViewModel)value; }
        }

        /// <summary>
        /// <para>Binds this instance.</para>
        /// </summary>
        protected override void OnBindViewModel()
        {
            this.ControlBindings.AddBinding(this._title.TextEdit, x => x.Text, this._viewModel, x => x.Title);
            this.ControlBindings.AddBinding(this._logMessage.MemoEdit, x => x.Text, this._viewModel, x => x.LogMessage);
        }
    }

    /// <summary>
    /// <para>Contains the associated information to <see cref="WriteToApplicationLogActionDetailView" />.</para>
    /// </summary>
    public class WriteToApplicationLogActionDetailViewModel : ActionDetailViewModel
    {
        private string _logMessage;

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="WriteToApplicationLogActionDetailViewModel"/> class.</para>
        /// </summary>
        public WriteToApplicationLogActionDetailViewModel()
            : base(CentralServer.ActionTypes.WriteToApplicationLog, UseOption.None)
        {
            // The rule fails for null, "" and whitespace such as "   ". The error text is read
            // from resources each time the message selector is called.
            AddValidationRule<WriteToApplicationLogActionDetailViewModel, String>(
                () => this.LogMessage,
                () => this,
                x => !String.IsNullOrWhiteSpace(x.LogMessage),
                x => Garvanex.Shell.Properties.Resources.WriteToApplicationLogActionDetailViewModel_LogMessageField_Error);
        }

        #region String Parameter

        public String LogMessage
        {
            get { return _logMessage; }
            [UsedImplicitly]
            set { SetProperty2(ref _logMessage, value, "LogMessage"); }
        }

        public override void Load(CentralServer.ICSObject resource, CentralServer.ObjectResult response)
        {
            CentralServer.Action action = ((CentralServer.Action)(resource));

            // An existing action of another type is skipped entirely, so neither base state nor
            // the message is loaded. A new action always continues.
            if ((!resource.IsNew()) && (action.ActionType != _actionType))
                return;

            base.Load(resource, response);

            // A new action of another type starts with an empty message. The value is written to
            // the field directly instead of through the LogMessage setter.
            this._logMessage = (action.ActionType == _actionType) ? action.Parameters : String.Empty;

            // Called after the field is assigned, so the loaded message is already in place when
            // LogMessage tracking is registered.
            this.TrackChanges(() => LogMessage);
            base.UpdateState();
        }

        public override void Save(CentralServer.ICSObject resource, CentralServer.UpdateRequest request)
        {
            base.Save(resource, request);

            CentralServer.Action action = ((CentralServer.Action)(resource));

            // Runs after base.Save and replaces whatever Parameters held with the current message.
            action.Parameters = this._logMessage;
        }

        protected override String GenerateTitle()
        {
            // With no Target, the source part of the title is "", so the format receives an empty
            // string plus the action type's display name.
            String actionSource = (this.Target != null) ? this.Target.Title : String.Empty;
            String actionName = _actionType.GetDisplayName();

            return String.Format(Resources.WriteToApplicationLogActionDetailViewModel_GenerateTitle_Format, actionSource, actionName);
        }

        #endregion
    }
}
