/*
 * Opens the events-and-actions detail views as the console does, fills them in, applies them and
 * reads back what the server stored. Start opens a console session, sets a licence and starts the
 * global session again, so Globals.CurrentSession sees it; Dispose closes it. Open builds the view
 * named for a type and creates or loads its object, Page finds the page view model, and Stored
 * reads the saved object by id. RoundTrip chains these for actions. Answer and Find reply to the
 * next matching dialog once it is shown, and Table builds a navigation table already holding its
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Action;
using Garvanex.Shell.ViewModels;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.DetailViews.AccessControlConfig;
using Garvanex.Shell.Views.DetailViews.BolidOrionConfig;
using Garvanex.Shell.Views.DetailViews.Counter;
using Garvanex.Shell.Views.DetailViews.DoorConfig;
using Garvanex.Shell.Views.DetailViews.Event;
using Garvanex.Shell.Views.DetailViews.EventCondition;
using Garvanex.Shell.Views.DetailViews.EventSchedule;
using Garvanex.Shell.Views.DetailViews.GlobalEvent;
using Garvanex.Shell.Views.DetailViews.MailServer;
using Garvanex.Shell.Views.DetailViews.OpcClientConfig;
using Garvanex.Shell.Views.DetailViews.Shared.Opc;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Shell.Views.TableViews.EventsActions.EventActionRules;
using Garvanex.Shell.Views.Wizards.EventActionRules;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// The events-and-actions views as the console opens them: the detail view that
    /// ServerModelHelpers names for a type, filled in and applied, then read back from the server.
    /// </summary>
    [Collection("Central server")]
    public class EventsActionsViewsTests : IDisposable
    {
        /// <summary>
        /// Null until Start runs, which Dispose allows for.
        /// </summary>
        private ConsoleTestSession _session;

        private void Start()
        {
            _session = new ConsoleTestSession();
            // Standalone gives the mail server, access-control and OPC features, EventsActions the
            // group; the session is started again, as at a login, to read that licence.
            LocalServer.SetLicense(LicenseTypes.Standalone, LicenseFeatures.EventsActions);
            // Called after SetLicense, so the restarted session reads the new licence.
            Globals.StartSession(_session.Connection);
        }

        public void Dispose()
        {
            _session?.Dispose();
        }

        /// <summary>Opens the type's detail view as Utils.CreateCSObject/EditCSObject do.</summary>
        private static T Open<T>(CSObjectTypes type, object existing = null) where T : class
        {
            // The view type comes from the type's object info. Its view model must provide an
            // editor through ICsObjectEditorProvider, or the cast throws.
            var view = (IView)Activator.CreateInstance(ServerModelHelpers.GetCsObjectInfo(type).DefaultViewType);
            var editor = ((ICsObjectEditorProvider)view.ViewModel).CsObjectEditor;
            // With no existing object, a new one is created in a fresh ResourceContext; otherwise
            // the given object is loaded into the editor.
            if (existing == null)
            {
                editor.Context = new ResourceContext();
                editor.CreateObject();
            }
            else
            {
                editor.LoadObject(existing);
            }
            return (T)view.ViewModel;
        }

        /// <summary>The page the dialog shows: the one of its current type, or its only page.</summary>
        private static T Page<T>(BaseObjectViewModel dialog) where T : class
        {
            // With no active page type, exactly one page must be a T, or Single throws. Otherwise
            // the active type's page is used, and the assert names both type and page if it is not
            // a T.
            var page = dialog.ActiveViewType != PageViewType.None
                ? dialog.PageViewModelInfos[dialog.ActiveViewType].ViewModel
                : dialog.PageViewModelInfos.Values.Select(x => x.ViewModel).OfType<T>().Single() as IGarvanexPageViewModel;
            Assert.True(page is T, dialog.ActiveViewType + " " + page);
            return (T)page;
        }

        private static string Errors(BaseObjectViewModel dialog)
        {
            // Validate runs first so LastValidationResult is current; the result reads as
            // "Property Message; Property Message" and serves as assert text.
            dialog.Validate();
            return string.Join("; ", dialog.LastValidationResult.ValidationErrors.Select(x => x.PropertyName + " " + x.Message));
        }


        /// <summary>The next dialog of this kind the console shows gets this answer once it is on screen.</summary>
        private static void Answer<TViewModel>(Action<TViewModel> answer) where TViewModel : class
        {
            // Declared as null first so the lambda can refer to itself and unsubscribe.
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = null;
            handler = (s, e) =>
            {
                var viewModel = Find<TViewModel>(e.Form);
                // Dialogs without the wanted view model are ignored and the handler stays
                // subscribed.
                if (viewModel == null)
                    return;
                // Removed on the first match, so only one dialog receives the answer.
                DialogUtils.DialogShowing -= handler;
                // The answer waits for Shown, so its commands run with the form on screen.
                e.Form.Shown += (f, a) => answer(viewModel);
            };
            DialogUtils.DialogShowing += handler;
        }

        /// <summary>
        /// A depth-first search: the control's own IView view model, then its IDialogView dialog
        /// view model, then each child in order. The first match wins, and null is returned when
        /// none is found.
        /// </summary>
        private static T Find<T>(Control control) where T : class
        {
            var view = control as IView;
            if (view != null && view.ViewModel is T)
                return (T)view.ViewModel;
            var dialog = control as IDialogView;
            if (dialog != null && dialog.DialogViewModel is T)
                return (T)dialog.DialogViewModel;
            return control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// The table view model of a navigation item, as MainView creates it, holding the rows its
        /// own data method reads (what its refresh puts in).
        /// </summary>
        private static TTable Table<TTable, TItem>(ViewType viewType) where TTable : ResourceTableViewModel<TItem> where TItem : class, IResourceTableItem
        {
            // Reads the ViewAttribute on the enum field named by viewType; Single requires exactly
            // one such attribute.
            var attribute = (ViewAttribute)typeof(ViewType).GetField(viewType.ToString()).GetCustomAttributes(typeof(ViewAttribute), false).Single();
            var table = (TTable)((IView)Activator.CreateInstance(attribute.ViewType)).ViewModel;
            table.Context = new TableViewContext(new List<string>());
            // The rows come from GetResourceData and are added directly, as a refresh would add
            // them.
            foreach (var row in table.GetResourceData())
                table.Items.Add(row);
            return table;
        }

        /// <summary>The object as the server holds it now.</summary>
        private static T Stored<T>(int id) where T : ICSObject
        {
            // Reads every object of T's type; Single throws if the id is absent or appears twice.
            var request = new ObjectRequest();
            request.Add(ServerDataExtensions.GetCsObjectType<T>(), 0);
            return Globals.CurrentSession.DataManager.GetObjects(request).GetCsObjects<T>().Single(x => x.Id == id);
        }

        /// <summary>
        /// Creates an action of the given kind through its page, saves it, opens it again and
        /// checks what the page decoded; returns the stored action.
        /// </summary>
        private static CentralServer.Action RoundTrip<TPage>(ActionTypes type, Action<TPage> fill, Action<TPage> check) where TPage : ActionDetailViewModel
        {
            var create = Open<ActionViewModel>(CSObjectTypes.Action);
            create.ActionType = type;
            var page = Page<TPage>(create);
            fill(page);
            // The server becomes the target only if fill left none and the page accepts one.
            if (page.Target == null && page.IsTargetAssignable)
                page.Target = Globals.CurrentSession.Server;
            Assert.True(create.ApplyChanges(false), type + ": " + Errors(create));

            // Result holds the saved object, so its Id is the server's id rather than a temporary
            // one.
            var stored = Stored<CentralServer.Action>(create.Result.Id);
            Assert.Equal(type, stored.ActionType);
            // Reopened from the stored object, so check sees what the page decoded, not what fill
            // set.
            var edit = Open<ActionViewModel>(CSObjectTypes.Action, stored);
            Assert.Equal(type, edit.ActionType);
            check(Page<TPage>(edit));
            return stored;
        }

        [Fact]
        public void EachLicensedActionKindKeepsItsParameters()
        {
            Start();
            // Each call creates its own action. The password is set but not checked on reading
            // back.
            RoundTrip<SendHttpRequestActionDetailViewModel>(ActionTypes.SendHttpRequest,
                x => { x.Host = "127.0.0.1"; x.Port = 8080; x.Command = "/alarm?on=1"; x.User = "op"; x.IsSetPassword = true; x.Password = "pw"; },
                x => { Assert.Equal("127.0.0.1", x.Host); Assert.Equal(8080, x.Port); Assert.Equal("/alarm?on=1", x.Command); Assert.Equal("op", x.User); });
            RoundTrip<CreateBookmarkActionDetailViewModel>(ActionTypes.CreateBookmark,
                x => { x.BookmarkTitle = "Gate"; x.Description = "Opened"; x.RequestUserDescription = true; x.RequestTimeoutSeconds = 30; },
                x => { Assert.Equal("Gate", x.BookmarkTitle); Assert.Equal("Opened", x.Description); Assert.True(x.RequestUserDescription); Assert.Equal(30, x.RequestTimeoutSeconds); });
            RoundTrip<WriteToAuditLogActionDetailViewModel>(ActionTypes.WriteToAuditLog,
                x => x.LogMessage = "Door forced",
                x => Assert.Equal("Door forced", x.LogMessage));
            RoundTrip<WriteToApplicationLogActionDetailViewModel>(ActionTypes.WriteToApplicationLog,
                x => x.LogMessage = "Gate opened",
                x => Assert.Equal("Gate opened", x.LogMessage));
            RoundTrip<ExportSnapshotActionDetailViewModel>(ActionTypes.ExportSnapshot,
                x => { x.ExportSnapshotType = ExportSnapshotType.Local; x.LocalPath = @"C:\Snapshots"; x.StreamType = ExportSnapshotStreamType.LivedataSubstreamPage; },
                x => { Assert.Equal(ExportSnapshotType.Local, x.ExportSnapshotType); Assert.Equal(@"C:\Snapshots", x.LocalPath); Assert.Equal(ExportSnapshotStreamType.LivedataSubstreamPage, x.StreamType); });
            RoundTrip<StartAudioOutputActionDetailViewModel>(ActionTypes.StartAudioOutput,
                x => { x.Path = "/sounds/bell.wav"; x.RepeatCount = 3; x.Duration = 10; },
                x => { Assert.Equal("/sounds/bell.wav", x.Path); Assert.Equal(3u, x.RepeatCount); Assert.Equal(10u, x.Duration); });
            // No parameters are set; only the target that RoundTrip filled in with the server is
            // checked.
            RoundTrip<StopAudioOutputActionDetailViewModel>(ActionTypes.StopAudioOutput, x => { }, x => Assert.NotNull(x.Target));
            RoundTrip<ManageAccessControlDoorActionDetailViewModel>(ActionTypes.ManageAccessControlDoor,
                x => x.Code = AccessControlDoorActionCodes.Unlock,
                x => Assert.Equal(AccessControlDoorActionCodes.Unlock, x.Code));
        }
    
        /// <summary>
        /// Creates an OPC client on the current server with the given title and returns it as
        /// stored.
        /// </summary>
        private static OpcClientConfig NewOpcClient(string title)
        {
            var dialog = Open<OpcClientConfigViewModel>(CSObjectTypes.OpcClientConfig);
            dialog.Title = title;
            dialog.Host = "localhost";
            dialog.ProgId = "Garvanex.Simulation.1";
            dialog.ServerId.Value = Globals.CurrentSession.Server.Id;
            Assert.True(dialog.ApplyChanges(false), Errors(dialog));
            return Stored<OpcClientConfig>(dialog.Result.Id);
        }

        [Fact]
        public void EachEventKindKeepsItsParameters()
        {
            Start();
            var scheduled = Open<EventViewModel>(CSObjectTypes.Event);
            // A periodical scheduled event with interval 60; both values must survive reopening.
            scheduled.EventType = EventTypes.DatabaseLogInScheduled;
            var times = Page<ScheduledEventDetailViewModel>(scheduled);
            times.Type = ScheduledEventDetailViewModel.ScheduledEventType.Periodical;
            times.Interval = 60;
            Assert.True(scheduled.ApplyChanges(false), Errors(scheduled));
            var again = Open<EventViewModel>(CSObjectTypes.Event, Stored<CentralServer.Event>(scheduled.Result.Id));
            Assert.Equal(ScheduledEventDetailViewModel.ScheduledEventType.Periodical, Page<ScheduledEventDetailViewModel>(again).Type);
            Assert.Equal(60, Page<ScheduledEventDetailViewModel>(again).Interval);

            // Condition events: the operators follow the value type.
            var condition = Open<EventViewModel>(CSObjectTypes.Event);
            condition.EventType = EventTypes.Condition;
            var test = Page<ConditionEventDetailViewModel>(condition);
            test.ValueType = ConditionData.ConditionValueTypes.Boolean;
            // A boolean value offers only Equal and NotEqual, in that order; a double also offers
            // the ordering operators.
            Assert.Equal(new[] { ConditionData.ConditionOperators.Equal, ConditionData.ConditionOperators.NotEqual }, test.Operators.ToArray());
            test.ValueType = ConditionData.ConditionValueTypes.Double;
            Assert.Contains(ConditionData.ConditionOperators.GreaterThanOrEqual, test.Operators);
            test.Operator = ConditionData.ConditionOperators.GreaterThan;
            test.Variable = "Tank.Level";
            // "x" is not a number for a double condition, so apply fails; "12" then succeeds.
            test.Value = "x";
            Assert.False(condition.ApplyChanges(false));
            test.Value = "12";
            Assert.True(condition.ApplyChanges(false), Errors(condition));
            var stored = Open<EventViewModel>(CSObjectTypes.Event, Stored<CentralServer.Event>(condition.Result.Id));
            var read = Page<ConditionEventDetailViewModel>(stored);
            Assert.Equal(ConditionData.ConditionValueTypes.Double, read.ValueType);
            Assert.Equal(ConditionData.ConditionOperators.GreaterThan, read.Operator);
            Assert.Equal("Tank.Level", read.Variable);
            // The value is read back as something Convert can turn into 12.
            Assert.Equal(12, Convert.ToDouble(read.Value));

            var opc = Open<EventViewModel>(CSObjectTypes.Event);
            opc.EventType = EventTypes.OpcClientEvent;
            var change = Page<OpcClientEventDetailViewModel>(opc);
            // VariableId and Parameter1 are set through their Value members.
            change.VariableId.Value = "Plant.Pressure";
            change.ValueType = ConditionData.ConditionValueTypes.Integer;
            change.Operator = ConditionData.ConditionOperators.LessThan;
            change.Parameter1.Value = 3;
            Assert.True(opc.ApplyChanges(false), Errors(opc));
            var opcRead = Page<OpcClientEventDetailViewModel>(Open<EventViewModel>(CSObjectTypes.Event, Stored<CentralServer.Event>(opc.Result.Id)));
            Assert.Equal("Plant.Pressure", opcRead.VariableId.Value);
            Assert.Equal(ConditionData.ConditionOperators.LessThan, opcRead.Operator);
            Assert.Equal(3, Convert.ToInt32(opcRead.Parameter1.Value));

            var door = Open<EventViewModel>(CSObjectTypes.Event);
            door.EventType = EventTypes.AccessControlDoorOpen;
            // Door code 7 must come back unchanged.
            Page<AccessControlDoorEventDetailViewModel>(door).Code.Value = 7;
            Assert.True(door.ApplyChanges(false), Errors(door));
            var doorRead = Page<AccessControlDoorEventDetailViewModel>(Open<EventViewModel>(CSObjectTypes.Event, Stored<CentralServer.Event>(door.Result.Id)));
            Assert.Equal(7, doorRead.Code.Value);
        }

        [Fact]
        public void ConditionEventKeepsItsDecimalValueWhenSavedAgainUnderACommaCulture()
        {
            // The thread's culture is saved here and restored in finally, so later tests are not
            // affected.
            var culture = Thread.CurrentThread.CurrentCulture;
            Start();
            // de-DE uses a comma as decimal separator, so "1,5" below means one and a half.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var condition = Open<EventViewModel>(CSObjectTypes.Event);
                condition.EventType = EventTypes.Condition;
                var page = Page<ConditionEventDetailViewModel>(condition);
                page.ValueType = ConditionData.ConditionValueTypes.Double;
                page.Operator = ConditionData.ConditionOperators.GreaterThan;
                page.Variable = "Tank.Level";
                page.Value = "1,5";
                Assert.True(condition.ApplyChanges(false));

                // Opened again and saved as it is shown.
                var edit = Open<EventViewModel>(CSObjectTypes.Event, Stored<CentralServer.Event>(condition.Result.Id));
                // Saved again without changes, so the value shown under the comma culture must be
                // parsed back as 1.5.
                Assert.True(edit.ApplyChanges(false));
                Assert.Equal(1.5, Stored<CentralServer.Event>(condition.Result.Id).DecodeAsConditionData().DoubleValue);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OpcEventKeepsItsSignValue()
        {
            Start();
            var opc = Open<EventViewModel>(CSObjectTypes.Event);
            opc.EventType = EventTypes.OpcClientEvent;
            var change = Page<OpcClientEventDetailViewModel>(opc);
            change.VariableId.Value = "Plant.Trend";
            // A sign-type value; -1 must keep its sign through saving and reading.
            change.ValueType = ConditionData.ConditionValueTypes.ZeroNegativePositive;
            change.Parameter1.Value = -1;
            Assert.True(opc.ApplyChanges(false), Errors(opc));
            var read = Page<OpcClientEventDetailViewModel>(Open<EventViewModel>(CSObjectTypes.Event, Stored<CentralServer.Event>(opc.Result.Id)));
            Assert.Equal(-1, Convert.ToInt32(read.Parameter1.Value));
        }

        [Fact]
        public void ConditionsGlobalEventsCountersSchedulesAndMailServersAreSaved()
        {
            Start();
            // Opened as BaseObjectViewModel; the page holds the condition's fields.
            var condition = Open<BaseObjectViewModel>(CSObjectTypes.EventCondition);
            var state = Page<EventConditionDetailViewModel>(condition);
            state.Title = "Night mode";
            state.DefaultState = true;
            state.Server = Globals.CurrentSession.Server;
            Assert.True(condition.ApplyChanges(false), Errors(condition));
            Assert.Equal("Night mode", Stored<EventCondition>(condition.Result.Id).Title);

            var global = Open<GlobalEventViewModel>(CSObjectTypes.GlobalEvent);
            Page<GlobalEventDetailViewModel>(global).Title = "Evacuation";
            Assert.True(global.ApplyChanges(false), Errors(global));
            Assert.Equal("Evacuation", Stored<GlobalEvent>(global.Result.Id).Title);

            var counter = Open<CounterViewModel>(CSObjectTypes.SoftwareCounter);
            var count = Page<CounterDetailViewModel>(counter);
            count.Title = "Visitors";
            count.ServerId.Value = Globals.CurrentSession.Server.Id;
            Assert.True(counter.ApplyChanges(false), Errors(counter));
            // Only the counter's ServerId is checked after saving.
            Assert.Equal(Globals.CurrentSession.Server.Id, Stored<SoftwareCounter>(counter.Result.Id).ServerId);

            // A schedule item is added through its dialog: Monday 08:00 to Friday 18:00.
            var schedule = Open<EventScheduleViewModel>(CSObjectTypes.EventSchedule);
            var week = Page<EventScheduleDetailViewModel>(schedule);
            week.Title = "Office hours";
            // Registered before AddItemCommand, which opens the item dialog this answer fills in
            // and confirms.
            Answer<EventScheduleItemViewModel>(x =>
            {
                x.DayFrom = DayOfWeek.Monday;
                x.TimeFrom = new DateTime(2000, 1, 1, 8, 0, 0);
                x.DayTo = DayOfWeek.Friday;
                x.TimeTo = new DateTime(2000, 1, 1, 18, 0, 0);
                x.OkCommand.Execute(null);
            });
            week.AddItemCommand.Execute(null);
            // OK in the item dialog adds exactly one item.
            Assert.Equal(1, week.Items.Count);
            Assert.True(schedule.ApplyChanges(false), Errors(schedule));
            var reopened = Page<EventScheduleDetailViewModel>(Open<EventScheduleViewModel>(CSObjectTypes.EventSchedule, Stored<EventSchedule>(schedule.Result.Id)));
            // The reopened schedule's only item must show the same text as the one added.
            Assert.Equal(week.Items[0].Text, reopened.Items.Single().Text);

            var mail = Open<MailServerViewModel>(CSObjectTypes.MailServer);
            var smtp = Page<MailServerDetailViewModel>(mail);
            smtp.Title = "Office mail";
            smtp.Host = "localhost";
            smtp.Port = 25;
            smtp.Sender = "vms@example.com";
            Assert.True(mail.ApplyChanges(false), Errors(mail));
            var server = Stored<MailServer>(mail.Result.Id);
            Assert.Equal("localhost", server.Host);
            // Host and port are read back from the stored mail server.
            Assert.Equal(25, server.Port);
        }

        [Fact]
        public void OpcClientIsCreatedAndWrittenTo()
        {
            Start();
            var config = NewOpcClient("Plant OPC");
            Assert.Equal("Garvanex.Simulation.1", config.ProgId);

            // The OPC navigation table must list the new client.
            var table = Table<Garvanex.Shell.Views.TableViews.EventsActions.Opc.OpcTableViewModel, Garvanex.Shell.Views.TableViews.EventsActions.Opc.OpcTableItem>(ViewType.Opc);
            Assert.Contains(table.Items, x => x.Id == config.Id);

            // An OPC write action on that client.
            RoundTrip<OpcClientActionDetailViewModel>(ActionTypes.OpcClient,
                x =>
                {
                    // Picking the client opens its variable browser once the server answers; it is closed unchosen.
                    Answer<OpcClientVariableSelectorViewModel>(b => b.CancelCommand.Execute(null));
                    // The target is the client's resource from the session's reader; the Answer
                    // registered just before cancels the variable browser this opens.
                    x.Target = Globals.CurrentSession.DataReader.GetData<Resource>()[config.Id];
                    x.VariableId.Value = "Plant.Valve1"; x.ValueType = ConditionData.ConditionValueTypes.Double; x.Parameter1.Value = 2.5; },
                x => { Assert.Equal("Plant.Valve1", x.VariableId.Value); Assert.Equal(ConditionData.ConditionValueTypes.Double, x.ValueType); Assert.Equal(2.5, Convert.ToDouble(x.Parameter1.Value)); });
        }

        [Fact]
        public void AccessControlConfigsDoorsAndBolidOrionConfigsAreSaved()
        {
            Start();
            var controller = Open<AccessControlConfigViewModel>(CSObjectTypes.AccessControlConfig);
            controller.Title = "Main entrance";
            controller.Host = "localhost";
            controller.Port = 4000;
            controller.ServerId.Value = Globals.CurrentSession.Server.Id;
            Assert.True(controller.ApplyChanges(false), Errors(controller));
            Assert.Equal(4000, Stored<AccessControlConfig>(controller.Result.Id).Port);

            var door = Open<DoorConfigViewModel>(CSObjectTypes.DoorConfig);
            door.Title = "Door 1";
            door.AccessControlConfigId.Value = controller.Result.Id;
            door.SystemId.Value = "D1";
            Assert.True(door.ApplyChanges(false), Errors(door));
            var stored = Stored<DoorConfig>(door.Result.Id);
            Assert.Equal(controller.Result.Id, stored.AccessControlId);
            Assert.Equal("D1", stored.SystemId);

            var orion = Open<BolidOrionConfigViewModel>(CSObjectTypes.BolidOrionConfig);
            orion.Title = "Orion";
            orion.Host = "localhost";
            orion.Port = 5000;
            Assert.True(orion.ApplyChanges(false), Errors(orion));
            Assert.Equal(5000, Stored<BolidOrionConfig>(orion.Result.Id).Port);
        }

        [Fact]
        public void AccessControlConfigKeepsAndShowsItsChosenServer()
        {
            Start();
            var request = new UpdateRequest();
            request.Add(new Server { Id = -1, Title = "Recorder", Host = "localhost" }.ToUpdateRequestObject());
            // Map[-1] gives the id the server assigned to the temporary -1. Refreshing the
            // resources lets the config view offer the new server.
            var recorder = _session.Connection.DataManager.UpdateObjects(request).Map[-1];
            Globals.CurrentSession.DataReader.Refresh<Resource>();

            var config = Open<AccessControlConfigViewModel>(CSObjectTypes.AccessControlConfig);
            config.Title = "Doors";
            config.Host = "localhost";
            config.ServerId.Value = recorder;
            Assert.True(config.ApplyChanges(false));
            var stored = Stored<AccessControlConfig>(config.Result.Id);
            Assert.Equal(recorder, stored.ServerId);

            config = Open<AccessControlConfigViewModel>(CSObjectTypes.AccessControlConfig, stored);
            // Reopening must show the chosen server, not another one.
            Assert.Equal(recorder, config.ServerId.Value);
        }

        [Fact]
        public void RulesAreConfiguredSwitchedAndPaused()
        {
            Start();
            // An event with a source and an action with a target on this server, made in their views.
            var door = Open<EventViewModel>(CSObjectTypes.Event);
            door.EventType = EventTypes.AccessControlDoorOpen;
            var opened = Page<AccessControlDoorEventDetailViewModel>(door);
            opened.Source = Globals.CurrentSession.Server;
            opened.Code.Value = 1;
            Assert.True(door.ApplyChanges(false), Errors(door));
            // A StopAudioOutput action with nothing to fill and nothing to check.
            var stop = RoundTrip<StopAudioOutputActionDetailViewModel>(ActionTypes.StopAudioOutput, x => { }, x => { });

            // The view is created only for its view model, loaded with the current server's events
            // and actions.
            var configurator = new EventsActionRulesConfiguratorView().ViewModel;
            configurator.Load(Globals.CurrentSession.Server);
            // The new event, then the new action, are added to the rule, which ends up as the only
            // selected rule.
            configurator.EventsViewModel.SetSelectedItems(configurator.EventsViewModel.Items.Where(x => x.Item.Id == door.Result.Id));
            configurator.AddEventCommand.Execute(null);
            configurator.ActionsViewModel.SetSelectedItems(configurator.ActionsViewModel.Items.Where(x => x.Item.Id == stop.Id));
            configurator.AddActionCommand.Execute(null);
            var rule = configurator.RulesViewModel.GetSelectedItems().Single();
            var schedule = Open<EventScheduleViewModel>(CSObjectTypes.EventSchedule);
            Page<EventScheduleDetailViewModel>(schedule).Title = "Always";
            Assert.True(schedule.ApplyChanges(false), Errors(schedule));
            // The selector opened by SetScheduleCommand picks the new schedule and confirms.
            Answer<Garvanex.Shell.Views.Common.SelectSingleResourceSelectorViewModel>(x =>
            {
                x.Current = x.Items.Single(i => i.Id == schedule.Result.Id);
                x.OkCommand.Execute(null);
            });
            configurator.RulesViewModel.SetScheduleCommand.Execute(null);
            Assert.Equal(schedule.Result.Id, rule.Rule.ScheduleId);
            // OK saves the rules to the server.
            configurator.OkCommand.Execute(null);

            var table = Table<EventActionRulesTableViewModel, EventActionRulesTableItem>(ViewType.EventActionRules);
            // Single requires exactly one rule in the table.
            var row = table.Items.Single();
            Assert.Equal(stop.Id, row.Rule.ActionId);
            Assert.Equal(schedule.Result.Id, row.Rule.ScheduleId);

            table.SetSelectedItems(new[] { row });
            // The Disable action is found by its resource text and applied to the selected row.
            table.Actions.Single(x => x.Text == Garvanex.Shell.Properties.Resources.TableViewModel_Actions_Disable_Text).Execute(null);
            Assert.False(Stored<EventActionRule>(row.Id).Enabled);

            // Pause every rule for 1 min 30 s.
            table.SetSelectedItems(new EventActionRulesTableItem[0]);
            // The DateTime built from 90 seconds of ticks reads 00:01:30; the stored PauseTime is
            // 90000, so it is kept in milliseconds.
            Answer<PauseTimerViewModel>(x => { x.PauseTime = new DateTime(TimeSpan.FromSeconds(90).Ticks); x.OkCommand.Execute(null); });
            table.Actions.Single(x => x.Text == Garvanex.Shell.Properties.Resources.EventActionRulesTableViewModel_Actions_Pause_Text).Execute(null);
            Assert.Equal(90000, Stored<EventActionRule>(row.Id).PauseTime);
        }

        [Fact]
        public void RuleConfiguratorWithTwoActionsChosenDoesNotAddAnAction()
        {
            Start();
            var server = Globals.CurrentSession.Server.Id;
            var request = new UpdateRequest();
            // One event and two actions with temporary ids -1 to -3, saved in one request.
            request.Add(new Event { Id = -1, Title = "Door", EventType = EventTypes.AccessControlDoorOpen, SourceId = server, ServerId = server }.ToUpdateRequestObject());
            request.Add(new CentralServer.Action { Id = -2, Title = "Stop 1", ActionType = ActionTypes.StopAudioOutput, TargetId = server, ServerId = server }.ToUpdateRequestObject());
            request.Add(new CentralServer.Action { Id = -3, Title = "Stop 2", ActionType = ActionTypes.StopAudioOutput, TargetId = server, ServerId = server }.ToUpdateRequestObject());
            Assert.Equal(0, _session.Connection.DataManager.UpdateObjects(request).ErrorCode);
            var configurator = new EventsActionRulesConfiguratorView().ViewModel;
            configurator.Load(Globals.CurrentSession.Server);
            // One event is added, and then two actions are left selected.
            configurator.EventsViewModel.SetSelectedItems(configurator.EventsViewModel.Items.Take(1).ToList());
            configurator.AddEventCommand.Execute(null);
            configurator.ActionsViewModel.SetSelectedItems(configurator.ActionsViewModel.Items.Take(2).ToList());

            configurator.AddActionCommand.Execute(null);
            configurator.ReplaceActionCommand.Execute(null);

            // Add and Replace with two actions selected leave the rule's ActionId at 0.
            Assert.Equal(0, configurator.RulesViewModel.Items.Single().Rule.ActionId);
        }
    }
}
