/*
 * Edits a scheduled event: its type, title, a read-only source with a button to change it, and
 * whether it runs at listed weekday times or at an interval. The constructor builds the grid
 * columns and joins the two check boxes into one group whose Value decides which section shows:
 * the weekday/time grid for Scheduled, the interval box for Periodical. BindViewModel then
 * connects every control to ScheduledEventDetailViewModel, and grid selection goes back to it as
 * indexes. UnbindViewModel clears those bindings, while the constructor's wiring stays for the
 * next bind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.RecordingSchedule;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    public partial class ScheduledEventDetailView : GarvanexXtraView
    {
        /// <summary>
        /// Defines the Day, Time and filler columns, and is later used to look up columns by
        /// property for sorting and alignment.
        /// </summary>
        private readonly GridViewBinder _gridViewBinder;
        /// <summary>
        /// Turns the grid's selection into indexes and receives the view model as its DataSource in
        /// BindViewModel.
        /// </summary>
        private readonly GridViewHandler _gridViewHandler;
        /// <summary>
        /// Ties each of the two check boxes to one event type; the value is nullable, so it can
        /// also hold no choice, which hides both the grid section and the interval box.
        /// </summary>
        private readonly CheckEditGroup<ScheduledEventDetailViewModel.ScheduledEventType?> _radioEditGroup;

        public ScheduledEventDetailView()
        {
            InitializeComponent();

            // Checkeditgroup and the binding for them
            _radioEditGroup = new CheckEditGroup<ScheduledEventDetailViewModel.ScheduledEventType?>
                {
                    { _scheduled.CheckEdit, ScheduledEventDetailViewModel.ScheduledEventType.Scheduled },
                    { _periodical.CheckEdit, ScheduledEventDetailViewModel.ScheduledEventType.Periodical },
                };

            // Subscribed before any binding exists, so the first Value pushed from the view model
            // already sets which section is visible.
            _radioEditGroup.PropertyChanged += _radioEditGroup_PropertyChanged;

            Ui.DefaultUi(_eventType.ImageComboBoxEdit.Properties);

            _gridView.DefaultUi();

            _gridViewBinder = new GridViewBinder(_gridView);
            // Day is a lookup column shown through the weekday formatter and Time uses the short
            // time formatter; the filler column takes up the remaining width.
            _gridViewBinder.AddColumn(c => c.NewColumn<ScheduledEventItem, DayOfWeek>(GridColumnType.Lookup,
                                                                                      Resources.
                                                                                          RecordingScheduleDetailView_DayColumn_Caption,
                                                                                      100, x => x.Day)
                                   .FormatWith(Globals.Formatters.WeekDayFormatter)
                                   .Do(x => x.GridColumn.SortOrder = ColumnSortOrder.Ascending))
                            .AddColumn(c => c.NewColumn<ScheduledEventItem, DateTime>(Resources.RecordingScheduleDetailView_TimeColumn_Caption, 100,
                                                                                   x => x.Time)
                                          .FormatWith(Globals.Formatters.ShortTimeFormatter))
                                                .AddColumn(c => c.NewFillerColumn())
                          .SetDefaultRowVisibility();

            _gridView.Readonly()
                     .MultiSelect(false)
                     .CapitalizeColumnCaptions()
                     .AutoFit();
            // A double-click runs the same command as the Edit button, so it acts on the row the
            // selection handler last reported.
            _gridView.RowDoubleClicked += GridViewManagerRowDoubleClicked;

            // Order the children grid
            using (_gridView.BegindDataUpdate())
            {
                // Clearing first drops the ascending order set on Day while it was being added;
                // the sort orders are then set again, Day before Time, so rows group by weekday
                // and run by time within each day.
                _gridViewBinder.GridView.ClearSorting();
                _gridViewBinder.GetColumn<RecordingScheduleGridItemViewModel, DayOfWeek>(x => x.Day).SortOrder =
                    ColumnSortOrder.Ascending;
                _gridViewBinder.GetColumn<RecordingScheduleGridItemViewModel, DateTime>(x => x.Time).SortOrder =
                    ColumnSortOrder.Ascending;
            }

            // Forces left-side alignment for the Day cell text, which would otherwise follow the
            // lookup column's default.
            _gridViewBinder.GetColumn<RecordingScheduleGridItemViewModel, DayOfWeek>(x => x.Day).AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _gridViewHandler = new GridViewHandler(_gridView);
            _gridView.SelectionChanged += _gridView_SelectionChanged;
        }

        /// <summary>
        /// Casts the base ViewModel on every access; if another view model type is assigned, the
        /// cast throws InvalidCastException in any handler that uses it.
        /// </summary>
        private ScheduledEventDetailViewModel ScheduledEventDetailViewModel
        {
            get
            {
                return (ScheduledEventDetailViewModel) ViewModel;
            }
        }

        private void _radioEditGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The group can raise changes for other properties; only a change of the selected
            // value should switch the visible sections.
            if (e.PropertyName != "Value")
            {
                return;
            }

            // Layout of Table is held while both visibilities change, so it is rearranged once
            // instead of after each change.
            using (Table.NoLayout(true))
            {
                // Equals compares the boxed values, so a null Value matches neither type and both
                // sections end up hidden.
                _scheduledTable.Visible = Equals(_radioEditGroup.Value, ScheduledEventDetailViewModel.ScheduledEventType.Scheduled);
                _interval.Visible = Equals(_radioEditGroup.Value, ScheduledEventDetailViewModel.ScheduledEventType.Periodical);
            }
        }

        private void GridViewManagerRowDoubleClicked(object sender, RowDoubleClickedEventArgs e)
        {
            ScheduledEventDetailViewModel.EditItemCommand.Execute(null);
        }

        private void _gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Sends the full set of selected indexes on every change; with MultiSelect off this is
            // at most one row.
            ScheduledEventDetailViewModel.SelectedIndexes = _gridViewHandler.GetSelectedIndexes();
        }

        protected override void BindViewModel()
        {
            // The parent must be an EventViewModel or the cast throws; a new event offers
            // KnownNewEventTypes, an existing one KnownEventTypes.
            var eventTypes = ScheduledEventDetailViewModel.IsNew
                                    ? ((EventViewModel) ScheduledEventDetailViewModel.ParentViewModel).KnownNewEventTypes
                                    : ((EventViewModel) ScheduledEventDetailViewModel.ParentViewModel).KnownEventTypes;

            // Emptied first so binding again to another view model doesn't append a second copy of
            // the list.
            _eventType.ImageComboBoxEdit.Properties.Items.Clear();
            foreach (var eventType in eventTypes)
            {
                // Each item shows the type's display name, stores the type itself as its value so
                // EditValue maps straight onto EventType, and uses image index -1, meaning no
                // image.
                _eventType.ImageComboBoxEdit.Properties.Items.Add(
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(eventType.GetDisplayName(), eventType, -1));
            }

            ControlBindings.AddBinding(_eventType.ImageComboBoxEdit, x => x.EditValue,
                                              ScheduledEventDetailViewModel, x => x.EventType,
                                              DataSourceUpdateMode.OnPropertyChanged);

            // The type editor is enabled only while the event is new, so an existing event's type
            // can't be changed here.
            ControlBindings.AddBinding(_eventType.ImageComboBoxEdit, x => x.Enabled,
                                              ScheduledEventDetailViewModel, x => x.IsNew,
                                              DataSourceUpdateMode.OnPropertyChanged);
            _eventType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;

            ControlBindings.AddBinding(_title.TextEdit, c => c.Text, ScheduledEventDetailViewModel, x => x.Title,
                                       DataSourceUpdateMode.OnPropertyChanged);
            // Source text and image only flow from the view model to the control; changing them
            // goes through ChangeTargetCommand on the button.
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, c => c.Text, ScheduledEventDetailViewModel,
                                             x => x.SourceTitle, false);
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, c => c.Image,
                                             ScheduledEventDetailViewModel, x => x.SourceImage, false);

            ControlBindings.AddCommandBinding(_source.GarvanexIconTextEditButton.SimpleButton,
                                              ScheduledEventDetailViewModel.ChangeTargetCommand);

            // Load data to visibile stuff
            ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value, ScheduledEventDetailViewModel,
                                                            x => x.Type, ControlUpdateMode.OnPropertyChanged,
                                                            ControlUpdateMode.OnPropertyChanged);

            // Updating the group's Value through this binding fires
            // _radioEditGroup_PropertyChanged, which shows the matching section.
            ControlBindings.AddBinding(_interval.TextEdit, x => x.EditValue, ScheduledEventDetailViewModel, x => x.Interval,
                                       DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddCommandBinding(_addProfileButton, ScheduledEventDetailViewModel.AddItemCommand);
            ControlBindings.AddCommandBinding(_editProfileButton, ScheduledEventDetailViewModel.EditItemCommand);
            ControlBindings.AddCommandBinding(_removeProfileButton, ScheduledEventDetailViewModel.RemoveItemCommand);

            _grid.DataSource = ScheduledEventDetailViewModel.Items;

            _gridViewHandler.DataSource = ScheduledEventDetailViewModel;

            // Pairs the Interval property's name with the caption shown on its editor.
            ScheduledEventDetailViewModel.FieldNames = new Dictionary<string, string>
                {
                    {
                        ReflectionHelpers.GetPropertyName<ScheduledEventDetailViewModel, int>(x => x.Interval),
                        _interval.Caption
                    },
                };

            // Registered inside ControlBindings with the view model as its source, so the
            // ControlBindings.Clear call in UnbindViewModel covers it along with the other
            // bindings.
            ControlBindings.Register(new DxPropertyErrorManager(this)
                {
                    DataSource = ViewModel,
                });
        }

        protected override void UnbindViewModel()
        {
            // Only ControlBindings is cleared; the event handlers and grid columns set up in the
            // constructor stay in place for a later BindViewModel.
            ControlBindings.Clear();
        }
    }
}
