/*
 * Builds the small-business initial setup wizard from three numbered steps: device discovery, user
 * groups and users, and event-action rules, each gated by a user-permission restriction. The base
 * wizard calls each step's ExecuteDelegate, which returns a WizardStepResult: Completed with a
 * summary message, Cancelled, Failed or Default. The users step and the event-action step each
 * read the object types they need into a fresh CsObjectDataSet. They let wizard dialogs edit that
 * dataset and send the changes in one update request only after every dialog has succeeded. The
 * summary counts come from dataset rows whose objects report IsNew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Data;
using Garvanex.Views;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Controls;
using CentralServer;
using Garvanex.Shell.Views.Common;
using Garvanex.Data.Local;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    public class SmallBusinessWizardViewModel : WizardViewModel
    {
        public SmallBusinessWizardViewModel()
        {
            Caption = Resources.SmallBusinessWizardViewModel_Caption.ToUi();
            Description = string.Join(Environment.NewLine, new[]
                                                                     {
                                                                         Resources.SmallBusinessWizardViewModel_Description_Line1,
                                                                         Resources.SmallBusinessWizardViewModel_Description_Line2,
                                                                     }).ToUi();
            StepsDescription = Resources.SmallBusinessWizardViewModel_StepsDescription.ToUi();

            // Pre-incremented inside each caption, so the steps are numbered 1, 2, 3 in list order
            // and inserting or reordering entries renumbers them with no other edits.
            int stepsCount = 0;
            WizardViewModelSteps = new List<WizardStepViewModel>
                {
                    new WizardStepViewModel(this)
                        {
                            Image = ImageHelper.GetImage32(ImageType.CameraStep32),
                            Caption = string.Format(Resources.SmallBusinessWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepsCount, Resources.SmallBusinessWizardViewModel_Device_Caption),
                            DefaultDescription = Resources.SmallBusinessWizardViewModel_Device_DefaultDescription,
                            ActionDescription = Resources.SmallBusinessWizardViewModel_Device_ActionDescription,
                            ExecuteDelegate = ExecuteDeviceAndChannelsStep,
                            Restriction = new CombinedRestriction(
                                new UserPermissionsRestriction(AdminPermissions.AmeAutodiscoverDevices, AdminPermissions.ManagingNewDevices)),
                        },
                    new WizardStepViewModel(this)
                        {
                            Image = ImageHelper.GetImage32(ImageType.UserStep32),
                            Caption = string.Format(Resources.SmallBusinessWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepsCount, Resources.SmallBusinessWizardViewModel_User_Caption),
                            DefaultDescription = Resources.SmallBusinessWizardViewModel_User_DefaultDescription,
                            ActionDescription = Resources.SmallBusinessWizardViewModel_User_ActionDescription,
                            ExecuteDelegate = ExecuteUsersStep,
                            Restriction = new UserPermissionsRestriction(AdminPermissions.AdministrationProfiles),
                        },
                     new WizardStepViewModel(this)
                        {
                            Image = ImageHelper.GetImage32(ImageType.OutputStep32),
                            Caption = string.Format(Resources.SmallBusinessWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepsCount, Resources.SmallBusinessWizardViewModel_EventsActions_Caption),
                            DefaultDescription = Resources.SmallBusinessWizardViewModel_EventsActions_DefaultDescription,
                            ActionDescription = Resources.SmallBusinessWizardViewModel_EventsActions_ActionDescription,
                            ExecuteDelegate = ExecuteEventsActionsStep,
                            Restriction = new UserPermissionsRestriction(AdminPermissions.EventAction),
                        },
                };
        }

        private WizardStepResult ExecuteDeviceAndChannelsStep(WizardStepViewModel step)
        {
            // The discovery result converts to bool; a false result maps to Cancelled rather than
            // Failed, so no message is produced.
            DeviceAutoDiscovery.DeviceAutoDiscoveryResult result = Utils.PerformDeviceAutodiscovery();

            if (!result)
            {
                return WizardStepResult.Cancelled();
            }
            // The completion message is filled from the device and channel counts carried on the
            // discovery result.
            string message = string.Format(Resources.SmallBusinessWizardViewModel_ExecuteDeviceAndChannelsStep_Completed_Format, result.DevicesCount, result.ChannelCount);
            return WizardStepResult.Completed(message);
        }

        private WizardStepResult ExecuteUsersStep(WizardStepViewModel step)
        {
            // One dataset is shared by the group wizard and the user wizard below, so groups
            // created in the first are already present when the second is built; it starts with
            // the existing user groups read from the current session.
            var dataSet = new CsObjectDataSet();
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.UserGroup });
            UpdateDataSet(dataSet, entitySet);

            // Three-way question: Yes runs the group wizard before the user wizard, No goes
            // straight to the user wizard, and Cancel leaves the step.
            var result = DialogUtils.ShowQuestion(Resources.SmallBusinessWizardViewModel_ExecuteUsersStep_Question, true,
                new GarvanexSimpleInfoViewModel(Resources.SmallBusinessWizardViewModel_ExecuteUsersStep_VM_Question, ImageType.UserStep32, Resources.SmallBusinessWizardViewModel_ExecuteUsersStep_VM_Heading, Resources.SmallBusinessWizardViewModel_ExecuteUsersStep_VM_Text, string.Empty));

            if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                // Dismissing the question returns Default, not Cancelled, so it is reported
                // differently from abandoning one of the wizards.
                return WizardStepResult.Default();
            }

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                var userGroupDialogResult = DialogUtils.ShowDialogView(new UserGroups.UserGroupWizardView { ViewModel = new UserGroups.UserGroupWizardDialogViewModel { MultiPageViewModel = new UserGroups.UserGroupWizardViewModel(dataSet) } }, null);
                // Abandoning the group wizard cancels the whole step; the user wizard is not shown
                // and nothing is sent.
                if (!userGroupDialogResult.IsSuccess)
                {
                    return WizardStepResult.Cancelled();
                }
            }

            var userDialogResult = DialogUtils.ShowDialogView(new Users.UserWizardView { ViewModel = new Users.UserWizardDialogViewModel { MultiPageViewModel = new Users.UserWizardViewModel(dataSet) } }, null);
            if (!userDialogResult)
            {
                return WizardStepResult.Cancelled();
            }

            // Groups and users are committed together in one request built from the dataset; a
            // null result or any nonzero ErrorCode yields Failed with no summary.
            var updateRequest = new UpdateRequest();
            UpdateUpdateRequest(dataSet, updateRequest);
            UpdateResult updateResult = Utils.UpdateObjects(updateRequest);
            if (updateResult == null || updateResult.ErrorCode != 0)
            {
                return WizardStepResult.Failed();
            }
            // For example, one new group and two new users format the completion message with 1
            // and 2.
            int addedUserGroupsCount = dataSet.UserGroups.Count(x => x.CsObject.IsNew());
            int addedUsersCount = dataSet.Users.Count(x => x.CsObject.IsNew());
            string message = string.Format(Resources.SmallBusinessWizardViewModel_ExecuteUsersStep_Completed_Format, addedUserGroupsCount, addedUsersCount);
            return WizardStepResult.Completed(message);
        }

        private WizardStepResult ExecuteEventsActionsStep(WizardStepViewModel step)
        {
            var dataSet = new CsObjectDataSet();
            // Loads every object type the events-and-actions wizard offers for selection, together
            // with the servers used for the configurator below.
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(
                new List<CSObjectTypes>
                    {
                        CSObjectTypes.Server,
                        CSObjectTypes.Event,
                        CSObjectTypes.DeviceChannel,
                        CSObjectTypes.Device,
                        CSObjectTypes.Action,
                    });
            UpdateDataSet(dataSet, entitySet);

            // Cast to the derived result type so that IsOpenConfigurator can still be read after
            // the save.
            var dialogResult = (EventsActions.EventActionsWizardViewDialogResult)DialogUtils.ShowDialogView(new EventsActions.EventsActionsWizardView { ViewModel = new EventsActions.EventsActionsWizardViewModel(dataSet) }, null);
            if (!dialogResult)
            {
                return WizardStepResult.Cancelled();
            }
            var updateRequest = new UpdateRequest();
            UpdateUpdateRequest(dataSet, updateRequest);
            UpdateResult updateResult = Utils.UpdateObjects(updateRequest);
            if (updateResult == null || updateResult.ErrorCode != 0)
            {
                return WizardStepResult.Failed();
            }
            // The configurator opens only after a successful save, and only for the first server
            // row in the dataset; with no server rows it is skipped and the step still completes.
            if (dialogResult.IsOpenConfigurator)
            {
                ICsObjectRow<Server> serverObject = dataSet.Servers.FirstOrDefault();
                if (serverObject != null)
                {
                    Utils.OpenRuleConfigurator(serverObject.CsObject);
                }
            }
            // Counts only rules whose objects report IsNew, so existing rules loaded into the
            // dataset are left out of the summary.
            int addedEventActionRulesCount = dataSet.EventActionRules.Select(x => x.CsObject).Count(x => x.IsNew());
            string message = string.Format(Resources.SmallBusinessWizardViewModel_ExecuteEventsActionsStep_Completed_Format, addedEventActionRulesCount);
            return WizardStepResult.Completed(message);
        }
    }
}
