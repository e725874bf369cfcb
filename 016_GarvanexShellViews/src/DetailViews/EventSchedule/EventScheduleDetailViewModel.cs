/*
 * Holds the periods of an event schedule while its page is open and turns the edits into server
 * requests on save. Load keeps the loaded periods apart from the edited list. Add, edit and remove
 * change the edited list and set a flag, because plain list changes are not seen by title
 * tracking. Save then deletes the periods that were dropped, creates the new ones and updates the
 * rest. The list's selection decides which commands can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.EventSchedule
{
    /// <summary>One period of an event schedule as the list shows it, e.g. "Monday 08:00 - Friday 18:00".</summary>
    public class EventScheduleGridItem
    {
        public EventScheduleGridItem(EventScheduleItem item)
        {
            Item = item;
        }

        public EventScheduleItem Item { get; private set; }

        public string Text
        {
            get { return Format(Item.TimeFrom) + " - " + Format(Item.TimeTo); }
        }

        private static string Format(int serverSeconds)
        {
            // The stored value is turned into UI seconds within one week, then shown as that
            // weekday's name and the time of day.
            var seconds = ConversionHelpers.FromServerToUiSeconds(serverSeconds, ConversionHelpers.SecondsPerWeek);
            return Garvanex.Data.Localization.Utils.GetDisplayName(ConversionHelpers.ConvertSecondsToWeekDay(seconds)) + " " + ConversionHelpers.ConvertSecondsToDateTime(seconds).ToString("HH:mm");
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// The details page of an event schedule: its title and the weekly periods in which the
    /// schedule is on; periods are added, edited and removed in the item dialog.
    /// </summary>
    public class EventScheduleDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        /// <summary>
        /// The list being edited and bound to the page; _originalItems holds what Load read, so
        /// Save can find removed periods by comparing the same objects.
        /// </summary>
        private readonly UiBindingList<EventScheduleGridItem> _items = new UiBindingList<EventScheduleGridItem>();
        private readonly List<EventScheduleGridItem> _originalItems = new List<EventScheduleGridItem>();
        /// <summary>
        /// Indexes into _items; edit needs exactly one and remove at least one.
        /// </summary>
        private readonly List<int> _selectedIndexes = new List<int>();
        private ICSObject _resource;
        private string _title;
        /// <summary>
        /// The title is tracked by TrackChanges but list changes are not; this flag adds them to
        /// IsChanged and is cleared on Load.
        /// </summary>
        private bool _itemsChanged;

        public EventScheduleDetailViewModel()
        {
            RegisterGetIsChangedDelegate(() => _itemsChanged);
            AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat);

            ICommand add = AddItemCommand = new HardCommand(ExecuteAddItemCommand);
            RegisterCommand(add);
            ICommand edit = EditItemCommand = new HardCommand(ExecuteEditItemCommand, () => _selectedIndexes.Count == 1);
            RegisterCommand(edit);
            ICommand remove = RemoveItemCommand = new HardCommand(ExecuteRemoveItemsCommand, () => _selectedIndexes.Any());
            RegisterCommand(remove);
        }

        public ICommand AddItemCommand { get; private set; }

        public ICommand EditItemCommand { get; private set; }

        public ICommand RemoveItemCommand { get; private set; }

        public IList<EventScheduleGridItem> Items
        {
            get { return _items; }
        }

        [UsedImplicitly]
        public IList<int> SelectedIndexes
        {
            get { return _selectedIndexes; }
            // The contents are replaced in place and the commands told to recheck whether they can
            // run, so the edit and remove buttons follow the selection.
            set
            {
                _selectedIndexes.Clear();
                _selectedIndexes.AddRange(value);
                NotifyCommands();
            }
        }

        public int SelectedIndex
        {
            // More than one index or none gives -1; the setter turns any negative value into an
            // empty selection, e.g. -1 from a cleared list box disables edit and remove.
            get { return _selectedIndexes.Count == 1 ? _selectedIndexes[0] : -1; }
            [UsedImplicitly]
            set { SelectedIndexes = value < 0 ? new int[0] : new[] { value }; }
        }

        public string Title
        {
            get { return _title; }
            [UsedImplicitly] set { SetProperty2(ref _title, value); }
        }

        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;
            // The field is set without change notice; TrackChanges below takes this value as the
            // unchanged state.
            _title = ((CentralServer.EventSchedule)resource).Title;
            _originalItems.Clear();
            if (response != null)
                _originalItems.AddRange(response.GetCsObjects<EventScheduleItem>().Where(x => x.ResourceId == resource.Id).Select(x => new EventScheduleGridItem(x)));
            _items.Reset(_originalItems);
            _itemsChanged = false;

            TrackChanges(() => _title);
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            ((CentralServer.EventSchedule)resource).Title = _title;

            // Removed periods are deleted, new ones created and the others written back.
            foreach (var removed in _originalItems.Where(x => !_items.Contains(x)))
                request.Add(new UpdateRequestObject(RequestOperationType.Delete, removed.Item));
            foreach (var item in _items)
            {
                // Each remaining period is tied to the saved schedule, and IsNew chooses create or
                // update.
                item.Item.ResourceId = resource.Id;
                request.Add(new UpdateRequestObject(item.Item.IsNew() ? RequestOperationType.Create : RequestOperationType.Update, item.Item));
            }
        }

        private void ExecuteAddItemCommand()
        {
            // Needs Load first, since the new period takes its owner from the loaded resource.
            var item = new EventScheduleItem { Id = Globals.CurrentSession.ObjectFactory.GetNextId(), ResourceId = _resource.Id };
            if (EditItem(item))
            {
                _items.Add(new EventScheduleGridItem(item));
                _itemsChanged = true;
                UpdateState();
            }
        }

        private void ExecuteEditItemCommand()
        {
            // The command runs only with one selected index, so index 0 is the selected row.
            var selected = _items[_selectedIndexes[0]];
            // The dialog edits a copy, so cancelling leaves the period as it was.
            var copy = (EventScheduleItem)selected.Item.Clone();
            if (EditItem(copy))
            {
                // Only the times are copied back, so the list item keeps the same object and Save
                // still finds it among the originals.
                selected.Item.TimeFrom = copy.TimeFrom;
                selected.Item.TimeTo = copy.TimeTo;
                _itemsChanged = true;
                // The grid item sends no change notice of its own, so the bindings are reset to
                // redraw its text.
                _items.ResetBindings();
                UpdateState();
            }
        }

        private void ExecuteRemoveItemsCommand()
        {
            // The items are looked up and collected with ToList before any removal, so removing
            // one does not shift the indexes of the rest; e.g. indexes {1, 3} remove the second
            // and fourth periods.
            foreach (var item in _selectedIndexes.OrderByDescending(x => x).Select(x => _items[x]).ToList())
                _items.Remove(item);
            // The old indexes would point at other periods after removal, so the selection is
            // dropped.
            _selectedIndexes.Clear();
            _itemsChanged = true;
            UpdateState();
        }

        private static bool EditItem(EventScheduleItem item)
        {
            var viewModel = new EventScheduleItemViewModel();
            viewModel.Load(item);
            // The dialog's result is read as true when its edits were accepted.
            return (bool)DialogUtils.ShowDialogView(new EventScheduleItemView(viewModel));
        }
    }
}
