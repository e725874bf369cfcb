/*
 * Builds the mail server page from plain fields bound by name to the model: host, port, security
 * mode from every MailServerSecurityMode value, sender, user, password and aggregation limits. The
 * password comes as a check for whether one is set and a box for a new one.
 */
using System;
using CentralServer;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.MailServer
{
    /// <summary>The details page of a mail server: where and how mail is sent.</summary>
    public class MailServerDetailView : FieldsDetailPageView
    {
        public MailServerDetailView()
        {
            Name = "MailServerDetailView";
            Fields.AddText(Resources.ActionsTableView_TitleColumn_Caption, "Title");
            Fields.AddText("Host", "Host");
            Fields.AddNumber("Port", "Port");
            Fields.AddChoice("Security", "SecurityMode", Enum.GetValues(typeof(MailServerSecurityMode)));
            Fields.AddText("Sender", "Sender");
            Fields.AddText("User", "Username");
            Fields.AddCheck(Resources.MailServerDetailView_Passwordbox_Caption_Set, "IsSetPassword");
            Fields.AddPassword(Resources.MailServerDetailView_Passwordbox_Caption_New, "Password");
            Fields.AddNumber("Aggregation count", "AggregationCount");
            Fields.AddNumber("Aggregation time, s", "AggregationTime");
        }
    }
}
