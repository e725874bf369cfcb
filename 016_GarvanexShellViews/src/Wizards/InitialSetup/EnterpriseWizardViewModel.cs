/*
 * Builds a five-step initial setup wizard. Each step is a WizardStepViewModel with a numbered
 * caption, texts, an image, a permission restriction and one of the Execute methods as its
 * delegate. The organization, user and event-action steps follow one pattern: read current objects
 * from Globals.CurrentSession.DataReader into a new CsObjectDataSet, let a modal wizard work on
 * that dataset, turn it into an UpdateRequest, send it through Common.Utils.UpdateObjects, then
 * report how many objects IsNew marks. The server and device steps call Common.Utils search and
 * autodiscovery helpers and report their counts instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
	public class EnterpriseWizardViewModel : WizardViewModel
	{
		public EnterpriseWizardViewModel()
		{
			Caption = Resources.EnterpriseWizardViewModel_Caption.ToUi();
			Description = string.Join(Environment.NewLine, new[]
			{
				Resources.EnterpriseWizardViewModel_Description_Line1,
				Resources.EnterpriseWizardViewModel_Description_Line2,
			}).ToUi();
			StepsDescription = Resources.EnterpriseWizardViewModel_StepsDescription.ToUi();

			// Pre-incremented inside each caption below, so steps are numbered 1 to 5 in list
			// order, and reordering the entries renumbers them.
			var stepCount = 0;
			// List order sets the step numbering; the device step's restriction names two
			// permissions, the others one each.
			WizardViewModelSteps = new List<WizardStepViewModel>
			{
				new WizardStepViewModel(this)
				{
					Image = ImageType.OrganizationList.GetImage32(),
					Caption = string.Format(Resources.EnterpriseWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepCount, Resources.EnterpriseWizardViewModel_Organization_Caption),
					DefaultDescription = Resources.EnterpriseWizardViewModel_Organization_DefaultDescription,
					ActionDescription = Resources.EnterpriseWizardViewModel_Organization_ActionDescription,
					ExecuteDelegate = ExecuteOrganizationsStep,
					Restriction = new UserPermissionsRestriction(AdminPermissions.OrganizationsWrite)
				},
				new WizardStepViewModel(this)
				{
					Image = ImageType.ServerList.GetImage32(),
					Caption = string.Format(Resources.EnterpriseWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepCount, Resources.EnterpriseWizardViewModel_Server_Caption),
					DefaultDescription = Resources.EnterpriseWizardViewModel_Server_DefaultDescription.ToUi(),
					ActionDescription = Resources.EnterpriseWizardViewModel_Server_ActionDescription.ToUi(),
					ExecuteDelegate = ExecuteSearchServersStep,
					Restriction = new UserPermissionsRestriction(AdminPermissions.ServersAdd)
				},
				new WizardStepViewModel(this)
				{
					Image = ImageType.DeviceList.GetImage32(),
					Caption = string.Format(Resources.EnterpriseWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepCount, Resources.EnterpriseWizardViewModel_Device_Caption),
					DefaultDescription = Resources.EnterpriseWizardViewModel_Device_DefaultDescription,
					ActionDescription = Resources.EnterpriseWizardViewModel_Device_ActionDescription,
					ExecuteDelegate = ExecuteDeviceAndChannelsStep,
					Restriction = new UserPermissionsRestriction(AdminPermissions.DevicesConfig, AdminPermissions.ChannelsConfig)
				},
				new WizardStepViewModel(this)
				{
					Image = ImageType.UserList.GetImage32(),
					Caption = string.Format(Resources.EnterpriseWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepCount, Resources.EnterpriseWizardViewModel_User_Caption),
					DefaultDescription = Resources.EnterpriseWizardViewModel_User_DefaultDescription,
					ActionDescription = Resources.EnterpriseWizardViewModel_User_ActionDescription,
					ExecuteDelegate = ExecuteUsersStep,
					Restriction = new UserPermissionsRestriction(AdminPermissions.UsersAdd),
				},
				new WizardStepViewModel(this)
				{
					Image = ImageType.EventActionRuleList.GetImage32(),
					Caption = string.Format(Resources.EnterpriseWizardViewModel_WizardViewModelSteps_Caption_Step_Format, ++stepCount, Resources.EnterpriseWizardViewModel_EventsActions_Caption),
					DefaultDescription = Resources.EnterpriseWizardViewModel_EventsActions_DefaultDescription,
					ActionDescription = Resources.EnterpriseWizardViewModel_EventsActions_ActionDescription,
					ExecuteDelegate = ExecuteEventsActionsStep,
					Restriction = new UserPermissionsRestriction(AdminPermissions.ActionRules)
				},
			};
		}

		/// <summary>
		/// The same dataset is filled from the session, passed to the wizard and later turned into
		/// the update request, so whatever the wizard changes in it is what gets sent.
		/// </summary>
		private WizardStepResult ExecuteOrganizationsStep(WizardStepViewModel step)
		{
			var dataSet = new CsObjectDataSet();
			var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> {CSObjectTypes.Organization});

			UpdateDataSet(dataSet, entitySet);

			var dialogResult = DialogUtils.ShowQuestion(Resources.EnterpriseWizardViewModel_ExecuteOrganizationsStep_Question, true, new GarvanexSimpleInfoViewModel(
				Resources.EnterpriseWizardViewModel_ExecuteOrganizationsStep_VM_Question,
				ImageType.OrganizationList,
				Resources.EnterpriseWizardViewModel_ExecuteOrganizationsStep_VM_Heading,
				Resources.EnterpriseWizardViewModel_ExecuteOrganizationsStep_VM_Text,
				string.Empty));

			// Cancel returns Default, and No returns Completed with no message and no wizard; only
			// Yes goes on to edit and send.
			if (dialogResult == System.Windows.Forms.DialogResult.Cancel) return WizardStepResult.Default();
			var isPerformStep = dialogResult == System.Windows.Forms.DialogResult.Yes;

			if (!isPerformStep) return WizardStepResult.Completed();

			var result = new Garvanex.Shell.Views.Wizards.InitialSetup.Organizations.OrganizationWizardView
			{
				ViewModel = new Garvanex.Shell.Views.Wizards.InitialSetup.Organizations.OrganizationWizardDialogViewModel
				{
					MultiPageViewModel = new Garvanex.Shell.Views.Wizards.InitialSetup.Organizations.OrganizationWizardViewModel(dataSet)
				}
			}.ShowDialogView();
			// A wizard that does not report success ends the step as Cancelled before any update
			// request is built or sent.
			if (!result.IsSuccess)
			{
				return WizardStepResult.Cancelled();
			}

			var updateRequest = new UpdateRequest();
			UpdateUpdateRequest(dataSet, updateRequest);
			var updateResult = Common.Utils.UpdateObjects(updateRequest);

			// A null result and any error code other than Ok both end the step as Failed.
			if (updateResult == null || updateResult.ErrorCode != (int)WebMessageErrorCodes.Ok)
			{
				return WizardStepResult.Failed();
			}

			// Counted after the send, from the dataset's organizations whose CsObject reports
			// IsNew, e.g. 2 when two of them do.
			var addedCount = dataSet.Organizations.Count(x => x.CsObject.IsNew());

			var completedMessage = string.Format(Resources.EnterpriseWizardViewModel_ExecuteOrganizationsStep_Completed_Format, addedCount);

			
			return WizardStepResult.Completed(completedMessage);
		}

		/// <summary>
		/// Runs one server search and formats FoundServers.Count as the first argument and
		/// Servers.Count as the second; a result that converts to false ends the step as Cancelled.
		/// </summary>
		private WizardStepResult ExecuteSearchServersStep(WizardStepViewModel step)
		{
			var result = Common.Utils.PerformServerSearch();
			if (!result)
			{
				return WizardStepResult.Cancelled();
			}

			var completedMessage = string.Format(Resources.EnterpriseWizardViewModel_ExecuteSearchServersStep_Completed_Format, result.FoundServers.Count, result.Servers.Count);

			return WizardStepResult.Completed(completedMessage);
		}

		private WizardStepResult ExecuteDeviceAndChannelsStep(WizardStepViewModel step)
		{
			var result = new Wizards.DeviceAutoDiscovery.DeviceAutoDiscoveryResult();
			// Repeats until a run converts to false or the user answers anything but Yes, e.g.
			// runs finding 3 devices and 8 channels, then 1 and 2, followed by No, report 4
			// devices and 10 channels.
			while (true)
			{
				var tempResult = Common.Utils.PerformDeviceAutodiscovery();

				// Only runs that convert to true add their counts to the totals.
				if (tempResult)
				{
					result.DevicesCount += tempResult.DevicesCount;
					result.ChannelCount += tempResult.ChannelCount;
				}
				// ORs the running result with the latest run, so once the running result converts
				// to true, a later failed run cannot set IsSuccess back to false.
				result.IsSuccess = result || tempResult;
				if (!tempResult) break;
				var dialogResult = DialogUtils.ShowQuestion(Resources.EnterpriseWizardViewModel_ExecuteDeviceAndChannelsStep_Question);
				if (dialogResult != System.Windows.Forms.DialogResult.Yes) break;
			}
			if (!result)
			{
				return WizardStepResult.Cancelled();
			}

			var completedMessage = string.Format(Resources.EnterpriseWizardViewModel_ExecuteDeviceAndChannelsStep_Completed_Format, result.DevicesCount, result.ChannelCount);

			return WizardStepResult.Completed(completedMessage);
		}

		private WizardStepResult ExecuteUsersStep(WizardStepViewModel step)
		{
			var dataSet = new CsObjectDataSet();
			// Only organizations are read, so the group and user wizards start from a dataset
			// holding nothing else from the server.
			var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> {CSObjectTypes.Organization});

			UpdateDataSet(dataSet, entitySet);

			var dialogResult = DialogUtils.ShowQuestion(Resources.EnterpriseWizardViewModel_ExecuteUsersStep_Question, true, new GarvanexSimpleInfoViewModel(
				Resources.EnterpriseWizardViewModel_ExecuteUsersStep_VM_Question,
				ImageType.UserList,
				Resources.seWizardViewModel_ExecuteUsersStep_VM_Heading,
				Resources.seWizardViewModel_ExecuteUsersStep_VM_Text,
				string.Empty));

			if (dialogResult == System.Windows.Forms.DialogResult.Cancel) return WizardStepResult.Default();
			var isPerformStep = dialogResult == System.Windows.Forms.DialogResult.Yes;

			// Unlike the organization step, No here only skips the user-group wizard; the user
			// wizard still opens and the dataset is still sent.
			if (isPerformStep)
			{
				//Шаг с группами пользователей
				var result = new Wizards.InitialSetup.UserGroups.UserGroupWizardView
				{
					ViewModel = new Wizards.InitialSetup.UserGroups.UserGroupWizardDialogViewModel
					{
						MultiPageViewModel = new Wizards.InitialSetup.UserGroups.UserGroupWizardViewModel(dataSet)
					}
				}.ShowDialogView();
				if (!result.IsSuccess)
				{
					return WizardStepResult.Cancelled();
				}
			}

			//Шаг с пользователями
			{
				var result = new Wizards.InitialSetup.Users.UserWizardView
				{
					ViewModel = new Wizards.InitialSetup.Users.UserWizardDialogViewModel
					{
						MultiPageViewModel = new Wizards.InitialSetup.Users.UserWizardViewModel(dataSet)
					}
				}.ShowDialogView();
				// This result is tested through its bool conversion, while the group wizard above
				// checks IsSuccess; either failing ends the step as Cancelled before anything is
				// sent.
				if (!result)
				{
					return WizardStepResult.Cancelled();
				}
			}

			//Отправляем результат на сервер
			var updateRequest = new UpdateRequest();
			// One request carries both group and user changes, so they are sent together only
			// after both wizards finish.
			UpdateUpdateRequest(dataSet, updateRequest);
			var updateResult = Common.Utils.UpdateObjects(updateRequest);

			if (updateResult == null || updateResult.ErrorCode != (int)WebMessageErrorCodes.Ok)
			{
				return WizardStepResult.Failed();
			}

			// Both counts come from the same dataset after the send and fill the format's two
			// arguments, groups first.
			var addedUserGroupCount = dataSet.UserGroups.Count(x => x.CsObject.IsNew());
			var addedUserCount = dataSet.Users.Count(x => x.CsObject.IsNew());

			var completedMessage = string.Format(Resources.EnterpriseWizardViewModel_ExecuteUsersStep_Completed_Format, addedUserGroupCount, addedUserCount);


			return WizardStepResult.Completed(completedMessage);
		}

		private WizardStepResult ExecuteEventsActionsStep(WizardStepViewModel step)
		{
			var dataSet = new CsObjectDataSet();
			// Seven object types are read into the dataset before the rule wizard receives it.
			var entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
			{
				CSObjectTypes.Server,
				CSObjectTypes.EventActionRule,
				CSObjectTypes.Event,
				CSObjectTypes.Organization,
				CSObjectTypes.DeviceChannel,
				CSObjectTypes.Action,
				CSObjectTypes.ExternalService,
			});

			UpdateDataSet(dataSet, entitySet);

			// The explicit cast exposes IsOpenConfigurator and throws InvalidCastException if
			// ShowDialogView returns another result type.
			var result = (Wizards.InitialSetup.EventsActions.EventActionsWizardViewDialogResult)new Wizards.InitialSetup.EventsActions.EventsActionsWizardView
			{
				ViewModel = new Wizards.InitialSetup.EventsActions.EventsActionsWizardViewModel(dataSet)
			}.ShowDialogView();

			if (!result)
			{
				return WizardStepResult.Cancelled();
			}

			//Отправляем результат на сервер
			var updateRequest = new UpdateRequest();
			UpdateUpdateRequest(dataSet, updateRequest);
			var updateResult = Common.Utils.UpdateObjects(updateRequest);

			if (updateResult == null || updateResult.ErrorCode != (int)WebMessageErrorCodes.Ok)
			{
				return WizardStepResult.Failed();
			}

			// The configurator opens only after a successful update and only for the first server
			// in the dataset; with no servers it is skipped and the step still completes.
			if (result.IsOpenConfigurator)
			{
				var server = dataSet.Servers.FirstOrDefault();
				if (server != null)
				{
					Common.Utils.OpenRuleConfigurator(server.CsObject);
				}
			}

			// Counts the rules whose CsObject reports IsNew after the send.
			var completedMessage = string.Format(Resources.EnterpriseWizardViewModel_ExecuteEventsActionsStep_Completed_Format, dataSet.EventActionRules.Select(x => x.CsObject).Count(x => x.IsNew()));
			return WizardStepResult.Completed(completedMessage);
		}

	}
}
