/*
 * Lays out the detail page of each action type by adding fields below the type and title rows that
 * FieldsActionDetailView creates. Most types share the parameters page: a target picker, then a
 * memo for the parameter text. The audit-log, HTTP-request and bookmark pages bind their own
 * properties instead. Rows appear in the order they are added.
 */
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>A page of an action whose settings are its parameter text.</summary>
    public class ParametersActionDetailView : FieldsActionDetailView
    {
        public ParametersActionDetailView()
        {
            // The target row binds TargetTitle and runs ChangeTargetCommand, so the view model
            // must expose both.
            AddTarget(Resources.ActionsTableView_TargetTitleColumn_Caption);
            Fields.AddMemo(Resources.ActionView_Str_Details, "Parameters");
        }
    }

    /// <summary>
    /// Each empty class from here on shows the parameters page under its own type name.
    /// </summary>
    public class UnknownActionDetailView : ParametersActionDetailView { }

    public class ActivateRecordingProfileActionDetailView : ParametersActionDetailView { }

    public class SendMailActionDetailView : ParametersActionDetailView { }

    public class RunProgramActionDetailView : ParametersActionDetailView { }

    public class ActivatePtzPresetActionDetailView : ParametersActionDetailView { }

    public class ControlDigitalOutputActionDetailView : ParametersActionDetailView { }

    public class PopupObjectActionDetailView : ParametersActionDetailView { }

    public class HighlightOnMapActionDetailView : ParametersActionDetailView { }

    public class SnmpTrapActionDetailView : ParametersActionDetailView { }

    public class SendEventToClientActionDetailView : ParametersActionDetailView { }

    public class ExternalServiceActionDetailView : ParametersActionDetailView { }

    /// <summary>The page of an action that writes a message to the audit log.</summary>
    public class WriteToAuditLogActionDetailView : FieldsActionDetailView
    {
        public WriteToAuditLogActionDetailView()
        {
            // This page has no target row, only the message memo.
            Fields.AddMemo(Resources.ActionView_Str_Details, "LogMessage");
        }
    }

    /// <summary>The page of an action that sends an HTTP request.</summary>
    public class SendHttpRequestActionDetailView : FieldsActionDetailView
    {
        public SendHttpRequestActionDetailView()
        {
            Fields.AddText("Host", "Host");
            Fields.AddNumber("Port", "Port");
            Fields.AddText("Command", "Command");
            Fields.AddText("User", "User");
            // The check box shows "Password" in column 1, and the next row has a caption
            // "Password" above the masked text field.
            Fields.AddCheck("Password", "IsSetPassword");
            Fields.AddPassword("Password", "Password");
        }
    }

    /// <summary>The page of an action that creates a bookmark on its target.</summary>
    public class CreateBookmarkActionDetailView : FieldsActionDetailView
    {
        public CreateBookmarkActionDetailView()
        {
            AddTarget(Resources.ActionsTableView_TargetTitleColumn_Caption);
            Fields.AddText("Bookmark title", "BookmarkTitle");
            Fields.AddMemo("Description", "Description");
            Fields.AddCheck("Request user description", "RequestUserDescription");
            // The spin edit is bound to RequestTimeoutSeconds. Its caption gives the unit as
            // seconds.
            Fields.AddNumber("Request timeout, s", "RequestTimeoutSeconds");
        }
    }
}
