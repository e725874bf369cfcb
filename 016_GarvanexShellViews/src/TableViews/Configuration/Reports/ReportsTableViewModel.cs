/*
 * Supplies the report rows and the commands for the reports table. The constructor registers
 * create, delete, edit, Preview and Test actions, then sets IsEnabled from whether the Reports
 * feature is present. GetResourceData reads the ReportConfig objects from the current session's
 * data reader and wraps each one in a ReportsTableItem, sorted by type and title. Preview and Test
 * follow the same path: take the selected item, build an ExecuteReportViewModel around its
 * ReportConfig, start it, show it in a dialog and report the outcome from the result code. Their
 * can-execute checks allow them only when exactly one row is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Report;

using System.Windows;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Controls;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Configuration.Reports
{
    /// <summary>
    /// Represents the view model class for the reports table view
    /// </summary>
    [Id("{EBC7D1FC-8425-4B78-AC96-00D20C6E677B}")]
    public class ReportsTableViewModel : ConfigurationResourceTableViewModel<ReportsTableItem>
    {
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTableViewModel"/> class.
        /// </summary>
        public ReportsTableViewModel()
        {
            UpdateFilters();

            // The create action is the default one and is restricted to the ReportConfig object
            // type. Its caption comes from the server-side object info for that type, not from a
            // local resource string.
            Actions.Add(new UserAction(ExecuteCreateUserButtonCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.ReportConfig).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = {new ObjectTypesRestriction(CSObjectTypes.ReportConfig)}
            });

            // Delete and edit use the base class's default actions and are added after create, so
            // they follow it in the Actions list.
            AddDefaultDeleteAction();

            AddDefaultEditAction();

            // Preview and Test share group 1 and have hard-coded captions. Each is enabled only
            // when exactly one row is selected, because both run a single report.
            Actions.Add(new UserAction(ExecuteExecuteReport, CanExecuteExecuteReport)
                            {
                                Text = "Preview",
                                ActionType = UserActionType.Other,
                                Group = 1,
                            });

            Actions.Add(new UserAction(ExecuteTestReport, CanExecuteTestReport)
                            {
                                Text = "Test",
                                ActionType = UserActionType.Other,
                                Group = 1,
                            });

            // IsEnabled is set once, from Globals.Features, so the feature set present at
            // construction decides whether the view can be used.
            IsEnabled = Globals.Features.Contains(Feature.Reports);
        }
        #endregion Constructors 

        #region Methods (1) 

        /// <summary>
        /// Executes the creation of a report.
        /// </summary>
        public void ExecuteCreateUserButtonCommand()
        {
            // Creates a new ReportConfig under the current context's parent group, then hands the
            // returned outcome to ProcessResult.
            var action = Utils.CreateResource<ReportConfig>(new ResourceContext { ParentGroup = Context.ParentGroup });

            ProcessResult(action);
        }

        #endregion Methods 
        
        /// <summary>
        /// Gets a list of all reports on the server
        /// </summary>
        /// <returns></returns>
        public override IList<ReportsTableItem> GetResourceData()
        {
            // Only the ReportConfig object type is requested from the current session's data
            // reader.
            var entities = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
                                                                        {
                                                                           CSObjectTypes.ReportConfig
                                                                        });

            // A null reply is passed on as null rather than as an empty list, so the caller can
            // tell "no data" apart from "no reports".
            if (entities == null) return null;

            // Only the Value of each map entry becomes a row; the keys are not used.
            var items = entities.GetEntityMap<ReportConfig>();

            var cache = new List<ReportsTableItem>();

            cache.AddRange(from x in items
                           select new ReportsTableItem(x.Value));

            // Rows are ordered by ItemType, then by Title. For example, two reports of the same
            // type titled "Weekly" and "Daily" come out as Daily, then Weekly.
            var result = cache
                .OrderBy(x => x.ItemType)
                .ThenBy(x => x.Title)
                .ToList();

            return result;
        }

        /// <summary>
        /// Determines whether the client is able to preview the selected report
        /// </summary>
        /// <returns>True if allowed</returns>
        private bool CanExecuteExecuteReport()
        {
            // Count() walks the whole selection, and zero rows or two or more rows disable
            // Preview.
            return GetSelectedItems().Count() == 1;
        }
        /// <summary>
        /// Determines whether the client is able to test the selected report
        /// </summary>
        /// <returns>True if allowed</returns>
        private bool CanExecuteTestReport()
        {
            // Uses the same single-selection rule as Preview.
            return GetSelectedItems().Count() == 1;
        }
        /// <summary>
        /// Executes a preview of the selected report
        /// </summary>
        private void ExecuteExecuteReport()
        {
            var item = GetSelectedItems().FirstOrDefault();

            // This guards against the selection being emptied after the can-execute check; in that
            // case nothing runs.
            if (item == null) return;

            // The cast holds because GetResourceData builds every row from a ReportConfig. Preview
            // passes false here, where Test passes true.
            var reportViewModel = new ExecuteReportViewModel((ReportConfig)item.CsObject, false);

            var viewModel = new ExecuteReportViewDialogViewModel(reportViewModel);

            // Execute is called before the dialog is shown, so the run has already started when
            // ExecuteReportView opens.
            reportViewModel.Execute();

            var result = (ReportDialorResult)DialogUtils.ShowDialogView(
                new ExecuteReportView { ViewModel = viewModel });

            // A null ReportResult, or a result code of 0, ends Preview silently.
            if (result.ReportResult == null || result.ReportResult.ResultCode == 0) return;

           // The warning shows the status formatted by its enum display name, the message
           // CSException gives for the code, and the error caption.
           DialogUtils.ShowWarning(
                    result.ReportResult.Status.FormatWith(Globals.Formatters.EnumDisplayNameFormatter),
                    CSException.GetErrorMessage(result.ReportResult.ResultCode),
                    Resources.Dialog_Caption_Error);
        }
        /// <summary>
        /// Executes a test run of the selected report
        /// </summary>
        private void ExecuteTestReport()
        {
            var item = GetSelectedItems().FirstOrDefault();

            if (item == null) return;

            // This call differs from Preview only in passing true as the second argument.
            var reportViewModel = new ExecuteReportViewModel((ReportConfig)item.CsObject, true);

            var viewModel = new ExecuteReportViewDialogViewModel(reportViewModel);

            reportViewModel.Execute();

            var result = (ReportDialorResult)DialogUtils.ShowDialogView(new ExecuteReportView { ViewModel = viewModel });

            // As in Preview, a null ReportResult ends the method without any message.
            if (result.ReportResult == null) return;

            // Unlike Preview, Test also reports success: code 0 shows an information box with the
            // asterisk icon, and any other code shows a warning. Both boxes build their text the
            // same way.
            if (result.ReportResult.ResultCode == 0)
              DialogUtils.ShowInformation(
                    result.ReportResult.Status.FormatWith(Globals.Formatters.EnumDisplayNameFormatter),
                    CSException.GetErrorMessage(result.ReportResult.ResultCode),
                    Resources.Dialog_Caption_Information, MessageBoxIcon.Asterisk);
            else
                DialogUtils.ShowWarning(
                    result.ReportResult.Status.FormatWith(Globals.Formatters.EnumDisplayNameFormatter),
                    CSException.GetErrorMessage(result.ReportResult.ResultCode),
                    Resources.Dialog_Caption_Error);
        }
    }
}
