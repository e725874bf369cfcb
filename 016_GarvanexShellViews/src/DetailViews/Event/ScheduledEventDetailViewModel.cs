/*
 * Edits a scheduled event made of a list of weekly times plus either a Scheduled mode or a
 * Periodical mode with a repeat interval. Load decodes the event's parameters into _data, keeps
 * the stored times in _originalItems and gives the UI cloned copies in _items, then derives _type
 * and _interval from RepeatTimeSec. The Add, Edit and Remove commands change _items through a
 * dialog, and the SelectedIndexes setter supplied by the view re-evaluates which commands are
 * enabled. Save writes the current times and repeat time back into the same _data and encodes it
 * into the entity, so Load must run before Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using static Garvanex.Controls.UserControls.GarvanexViewHeaderControl;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    public class ScheduledEventDetailViewModel : EventDetailViewModel
    {
        /// <summary>
        /// Editable copies bound to the UI; the change delegate compares them against
        /// _originalItems, the snapshot taken at Load.
        /// </summary>
        readonly UiBindingList<ScheduledEventItem> _items;
        readonly List<ScheduledEventItem> _originalItems;
        /// <summary>
        /// Row indexes into _items, as reported by the view; they alone decide whether Edit and
        /// Remove can run.
        /// </summary>
        readonly List<int> _selectedIndexes;
        /// <summary>
        /// Decoded parameter object from Load, reused by Save so any fields it does not touch keep
        /// their loaded values.
        /// </summary>
        ScheduledEventData _data;
        /// <summary>
        /// Load writes these tracked fields directly and then calls ResetChanges, so loaded values
        /// do not count as edits.
        /// </summary>
        [TrackChanges]
        int _interval;
        [TrackChanges]
        ScheduledEventType _type;

        public ScheduledEventDetailViewModel()
            : base(EventTypes.DatabaseLogInScheduled, Garvanex.Infrastructure.Validation.UseOption.None)
        {
            _items = new UiBindingList<ScheduledEventItem>();
            _originalItems = new List<ScheduledEventItem>();
            _selectedIndexes = new List<int>();
            AddItemCommand = new HardCommand(ExecuteAddNewItemCommand);
            RegisterCommand(AddItemCommand);
            EditItemCommand = new HardCommand(ExecuteEditSelectedItemCommand, CanExecuteEditSelectedItemCommand);
            RegisterCommand(EditItemCommand);
            RemoveItemCommand = new HardCommand(ExecuteRemoveSelectedItemsCommand, CanExecuteRemoveSelectedItemsCommand);
            RegisterCommand(RemoveItemCommand);
            // List edits are not tracked fields, so the view model also counts as changed whenever
            // the two item lists differ.
            RegisterGetIsChangedDelegate(() => CollectionHelpers.Compare(_originalItems, _items) == false);
            // The range check applies only in Periodical mode: Interval 10 fails when Type is
            // Periodical but passes when Type is Scheduled.
            AddValidationRule(() => Interval, () => this, x => 
                Type == ScheduledEventType.Scheduled || 
                ValidationHelpers.IsInRange(Interval, 15, 86400), 
                x => Resources.GenericValidation_FieldOutOfRange_ErrorFormat);
        }

        public ICommand AddItemCommand { get; private set; }
        public ICommand EditItemCommand { get; private set; }
        public ICommand RemoveItemCommand { get; private set; }

        /// <remarks>
        /// Using this property instead of <see cref="Tag"/> because <see cref="GarvanexGridView"/> will 
        /// raise <see cref="GarvanexTabPageBase.TagChanged"/> with each selection change.
        /// </remarks>
        [UsedImplicitly]
        public IList<int> SelectedIndexes
        {
            get
            {
                return _selectedIndexes;
            }
            // Replaces the contents rather than the list, so the instance returned by the getter
            // stays the same; a null value makes AddRange throw.
            set
            {
                _selectedIndexes.Clear();
                _selectedIndexes.AddRange(value);
                // Re-evaluates the Edit and Remove commands for the new selection.
                NotifyCommands();
            }
        }

        [NotifyPropertyChanged(false)]
        public int Interval
        {
            get
            {
                return _interval;
            }

            set
            {
                SetField2(ref _interval, value);
            }
        }

        public IList<ScheduledEventItem> Items
        {
            get
            {
                return _items;
            }
        }

        [NotifyPropertyChanged(false)]
        public ScheduledEventType Type
        {
            get
            {
                return _type;
            }

            set
            {
                SetField2(ref _type, value);
            }
        }

        bool CanExecuteRemoveSelectedItemsCommand()
        {
            // Remove is enabled as soon as at least one row is selected.
            return _selectedIndexes.Any();
        }

        void ExecuteRemoveSelectedItemsCommand()
        {
            // Indexes are resolved to items before anything is removed, because each removal
            // shifts later indexes: with rows 1 and 3 selected out of five, removing row 1 first
            // would leave index 3 pointing at the former fifth item.
            var items = _selectedIndexes.Select(x => _items[x]).ToList();

            // Suspends list-change notifications so bound listeners are not notified once per
            // removed item.
            using (_items.SuspendListChangedEvents())
            {
                foreach (var item in items)
                {
                    _items.Remove(item);
                }
            }

            UpdateState();
        }

        bool CanExecuteEditSelectedItemCommand()
        {
            // Edit needs exactly one selected row, which lets Single below succeed.
            return _selectedIndexes.Count == 1;
        }

        void ExecuteEditSelectedItemCommand()
        {
            var item = _selectedIndexes.Select(x => _items[x]).Single();
            var itemViewModel = new ScheduledEventItemViewModel(item);
            var viewWrapper = new ViewWrapper
            {
                View = new ScheduledEventItemView(itemViewModel),
                ViewHeaderControlMode = ViewHeaderControlMode.Add,
                Caption = Resources.ScheduledEventItemViewModel_Caption
            };

            // The item and the view-model state are refreshed only when the dialog is confirmed.
            if (DialogUtils.ShowDialogView(viewWrapper))
            {
                item.UpdateState();
                UpdateState();
            }
        }

        void ExecuteAddNewItemCommand()
        {
            // The new item starts with IsNew set; it joins _items only if the dialog is confirmed,
            // and cancelling simply discards it.
            var item = new ScheduledEventItem(0, true);
            var itemViewModel = new ScheduledEventItemViewModel(item);
            var viewWrapper = new ViewWrapper
            {
                View = new ScheduledEventItemView(itemViewModel),
                ViewHeaderControlMode = ViewHeaderControlMode.Add,
                Caption = Resources.ScheduledEventItemViewModel_Caption
            };

            if (DialogUtils.ShowDialogView(viewWrapper))
            {
                item.IsNew = false;
                _items.Add(item);
                UpdateState();
            }
        }

        /// <summary>
        /// Other event types are ignored and leave the current state as it is; a new resource of
        /// another type gets empty ScheduledEventData.
        /// </summary>
        public override void Load(ICSObject resource, ObjectResult response)
        {
            var entity = (CentralServer.Event)resource;

            if (resource.IsNew() || entity.EventType == _eventType)
            {
                _originalItems.Clear();
                _items.Clear();

                base.Load(resource, response);

                _data = 
                    entity.EventType == _eventType
                    ? ParameterHelper.DecodeAsScheduledEventData(entity)
                    : new ScheduledEventData();

                if (_data.Times != null)
                {
                    // The originals are built from the stored times, and _items receives clones so
                    // that edits never alter the snapshot used for change detection.
                    _originalItems.AddRange(_data.Times.Select(x => new ScheduledEventItem(x, false)));
                }

                _items.AddRange(_originalItems.Select(x => x.Clone()));

                // A positive repeat time means Periodical: 300 gives Periodical with interval 300,
                // while 0 gives Scheduled with the interval defaulted to 15, the lower bound of
                // the validation rule.
                if (_data.RepeatTimeSec > 0)
                {
                    _type = ScheduledEventType.Periodical;
                    _interval = _data.RepeatTimeSec;
                }
                else
                {
                    _type = ScheduledEventType.Scheduled;
                    _interval = 15;
                }

                // Must follow the direct field writes above so that the freshly loaded state
                // counts as unchanged.
                ResetChanges();
                UpdateState();
            }
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);

            var entity = (CentralServer.Event)resource;
            // Times are saved in the current list order, including any new or edited entries.
            var times = _items.Select(x => x.SecondsSinceWeekStart).ToList();

            _data.Times = times;

            // Scheduled writes a repeat time of 0, so the next Load maps it back to Scheduled.
            if (_type == ScheduledEventType.Periodical)
            {
                _data.RepeatTimeSec = _interval;
            }
            else if (_type == ScheduledEventType.Scheduled)
            {
                _data.RepeatTimeSec = 0;
            }

            ParameterHelper.Encode(_data, entity);
        }

        protected override string GenerateTitle()
        {
            // The source title is used only when a Source exists with a nonzero Id; otherwise an
            // empty string is passed to the format.
            var source = this.Source != null && this.Source.Id != 0 ? Source.Title : string.Empty;
            var eventTypeTitle = _eventType.GetDisplayName();

            return string.Format(
                Resources.ScheduledEventDetailViewModel_GenerateTitle_Format, 
                source, 
                eventTypeTitle);
        }

        public enum ScheduledEventType
        {
            Scheduled,
            Periodical
        }
    }
}
