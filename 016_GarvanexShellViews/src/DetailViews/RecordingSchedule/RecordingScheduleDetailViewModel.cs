/*
 * Backs the detail page for a recording schedule. Load takes the schedule object and its item
 * results and shows them as grid rows. Save writes the title back and passes the original and
 * current rows to the update request. The add, edit and remove commands change the rows through
 * modal dialogs and then call UpdateState. The page counts as changed when
 * CollectionHelpers.Compare finds the loaded rows and the current rows differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using GarvanexRecordingScheduleItem = CentralServer.RecordingScheduleItem;
using GarvanexResource = CentralServer.Resource;
using GarvanexRecordingSchedule = CentralServer.RecordingSchedule;

namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
    public class RecordingScheduleDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        private readonly UiBindingList<RecordingScheduleGridItemViewModel> _items;
        /// <summary>
        /// Rows as loaded; they are the baseline for change detection and for Save, while _items
        /// holds the live grid rows.
        /// </summary>
        private readonly List<RecordingScheduleGridItemViewModel> _originalItems;
        private readonly UiBindingList<ILookupEntry> _recordingProfiles;
        /// <summary>
        /// Grid selection as row indexes into _items; the edit and remove commands check it to
        /// decide whether they can run.
        /// </summary>
        private readonly List<int> _selectedIndexes;
        private CentralServer.ICSObject _resource;
        private string _title;

        public RecordingScheduleDetailViewModel()
        {
            _items = new UiBindingList<RecordingScheduleGridItemViewModel>();
            _originalItems = new List<RecordingScheduleGridItemViewModel>();
            _recordingProfiles = new UiBindingList<ILookupEntry>();
            _selectedIndexes = new List<int>();

            // Change state comes from comparing the loaded rows with the current rows, not from
            // tracking each add or remove.
            RegisterGetIsChangedDelegate(() => !CollectionHelpers.Compare(_originalItems, _items));
            AddValidationRule(
                () => Title,
                () => this,
                x => !string.IsNullOrWhiteSpace(x.Title),
                x => Properties.Resources.RecordingScheduleDetailViewModel_TitleField_Error
            );

            ICommand addItemCommand = AddItemCommand = new HardCommand(ExecuteAddNewItemCommand);
            RegisterCommand(addItemCommand);

            ICommand editItemCommand = EditItemCommand = new HardCommand(ExecuteEditSelectedItemCommand, CanExecuteEditSelectedItemCommand);
            RegisterCommand(editItemCommand);

            ICommand removeItemCommand = RemoveItemCommand = new HardCommand(ExecuteRemoveSelectedItemsCommand, CanExecuteRemoveSelectedItemsCommand);
            RegisterCommand(removeItemCommand);

            UpdateRecordingProfiles();
        }

        public ICommand AddItemCommand { get; private set; }
        public ICommand EditItemCommand { get; private set; }
        public ICommand RemoveItemCommand { get; private set; }

        public IList<ILookupEntry> RecordingProfiles => _recordingProfiles;

        [UsedImplicitly]
        public IList<int> SelectedIndexes
        {
            get { return _selectedIndexes; }
            set
            {
                // The list is copied into the existing instance rather than replaced. A null value
                // makes AddRange throw. NotifyCommands then lets edit and remove check their
                // CanExecute again.
                _selectedIndexes.Clear();
                _selectedIndexes.AddRange(value);
                NotifyCommands();
            }
        }

        public IList<RecordingScheduleGridItemViewModel> Items => _items;

        public string Title
        {
            get { return _title; }
            [UsedImplicitly] set { SetProperty2(ref _title, value); }
        }

        private void UpdateRecordingProfiles()
        {
            // Only resources of type RecordingProfile become lookup entries, each keyed by Id and
            // shown by Title.
            var resources = Globals.CurrentSession.DataReader.GetData<GarvanexResource>().Values.Where(x => x.Type == CentralServer.ResourceType.RecordingProfile).ToList();
            _recordingProfiles.Reset(resources.Select(x => new LookupEntry<int>(x.Id, x.Title)));
        }

        private bool CanExecuteRemoveSelectedItemsCommand()
        {
            return _selectedIndexes.Any();
        }

        private void ExecuteRemoveSelectedItemsCommand()
        {
            // Items are collected by index with ToList before any removal. Removing by reference
            // then avoids later indexes pointing at shifted rows, e.g. selection {0, 1} removing
            // rows 0 and 2.
            IEnumerable<RecordingScheduleGridItemViewModel> selectedItems = _selectedIndexes.Select(x => _items[x]).ToList();
            // List-changed events are paused while several rows are removed.
            using (Garvanex.Infrastructure.Bindings.Helpers.SuspendListChangedEvents(_items))
            {
                foreach (RecordingScheduleGridItemViewModel selectedItem in selectedItems)
                {
                    _items.Remove(selectedItem);
                }
            }

            UpdateState();
        }

        private bool CanExecuteEditSelectedItemCommand()
        {
            return _selectedIndexes.Count == 1;
        }

        private void ExecuteEditSelectedItemCommand()
        {
            // Single is safe only because CanExecuteEditSelectedItemCommand requires exactly one
            // selected index.
            var selectedItem = _selectedIndexes.Select(x => _items[x]).Single();
            var recordingScheduleItemViewModel = new RecordingScheduleItemViewModel(selectedItem.RecordingScheduleItem);
            var wrapper = new Garvanex.Views.ViewWrapper
                              {
                                  View = new RecordingScheduleItemView(recordingScheduleItemViewModel),
                                  ViewHeaderControlMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.AcceptCancel,
                                  Caption = Properties.Resources.RecordingScheduleDetailViewModel_Schedule_item_DefaultCaption
                              };
            // Only an accepted dialog leads to a refresh: the profile lookup is reloaded, the row
            // re-evaluates its Day, Time and ProfileId, and the page state is updated.
            if (DialogUtils.ShowDialogView(wrapper)==true)
            {
                UpdateRecordingProfiles();
                selectedItem.UpdateState();
                UpdateState();
            }            
        }

        private void ExecuteAddNewItemCommand()
        {
            // The new item gets a fresh id from the session's object factory and belongs to the
            // loaded schedule, so Load must run before this command.
            var scheduleItem = new GarvanexRecordingScheduleItem
                               {
                                   Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                                   ResourceId = _resource.Id
                               };
            var item = new RecordingScheduleItemViewModel(scheduleItem);
            var wrapper = new Garvanex.Views.ViewWrapper
                              {
                                  View = new RecordingScheduleItemView(item),
                                  ViewHeaderControlMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.AcceptCancel,
                                  Caption = Properties.Resources.RecordingScheduleDetailViewModel_Schedule_item_DefaultCaption
                              };
            if ((bool)DialogUtils.ShowDialogView(wrapper)==true)
            {
                UpdateRecordingProfiles();
                // The row is added only if the dialog is accepted, so a cancelled dialog leaves
                // the grid unchanged.
                _items.Add(new RecordingScheduleGridItemViewModel(scheduleItem));
                UpdateState();
            }
        }

        public void Load(CentralServer.ICSObject resource, CentralServer.ObjectResult response)
        {
            _resource = resource;
            // The cast throws if the object is not a recording schedule.
            var resourceTyped = (GarvanexRecordingSchedule)_resource;
            // The title is set on the field, before tracking starts, rather than through the Title
            // setter.
            _title = resourceTyped.Title;
            if (response != null)
            {
                // After this, both lists hold the same row instances, so adds and removes show up
                // as differences between them.
                _originalItems.AddRange(response.GetCsObjects<GarvanexRecordingScheduleItem>().Select(x => new RecordingScheduleGridItemViewModel(x)));
                _items.Reset(_originalItems);
            }

            TrackChanges(() => _title);

            UpdateState();
        }

        public void Save(CentralServer.ICSObject resource, CentralServer.UpdateRequest request)
        {
            var resourceTyped = (GarvanexRecordingSchedule)resource;
            resourceTyped.Title = _title;

            // Both selectors pull out the wrapped server item, so the request is built from items,
            // not rows.
            request.CreateUpdateRequestObjects(_originalItems, _items, x => x.RecordingScheduleItem, x => x.RecordingScheduleItem);
        }

        protected override void OnStateChanged()
        {
            base.OnStateChanged();
            // The bindings are reset so the grid reads the computed row values again after a state
            // change.
            _items.ResetBindings();
        }
    }
}
