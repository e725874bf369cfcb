/*
 * Dialog body for editing one schedule item: two weekday lookups and two time editors, set out as
 * a from row and a to row, each two-way bound to EventScheduleItemViewModel. The constructor
 * assigns the view model before the control loads. OnLoad then wires error display, the value
 * bindings, the weekday lookup sources and the OK and Cancel command bindings. The dialog host
 * reaches the buttons and the view model through the IDialogView members.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.EventSchedule
{
    public partial class EventScheduleItemView : DialogControlBase, IDialogView, IView
    {
        public EventScheduleItemView(EventScheduleItemViewModel viewModel) : this()
        {
            ViewModel = viewModel;
        }

        public EventScheduleItemView()
        {
            // The editors must exist before their lookup properties can be formatted for entry.
            InitializeComponent();
            LookupHelpers.FormatForLookupEntry(_dayFrom.LookUpEdit.Properties);
            LookupHelpers.FormatForLookupEntry(_dayTo.LookUpEdit.Properties);
        }

        public EventScheduleItemViewModel ViewModel { get; set; }

        object IView.ViewModel
        {
            get { return ViewModel; }
            set { }
        }

        IButtonControl IDialogView.AcceptButton
        {
            get { return _okButton; }
        }

        IButtonControl IDialogView.CancelButton
        {
            get { return _cancelButton; }
        }

        IDialogViewModel IDialogView.DialogViewModel
        {
            get { return ViewModel; }
        }

        /// <summary>
        /// Binding happens here rather than in the constructor, so the ViewModel assigned after
        /// this() returns is in place; in the designer nothing is bound.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
                return;

            base.OnLoad(e);

            BindViewModel();
        }

        private void BindViewModel()
        {
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
            ControlBindings.Register(new ValidationErrorUiInformer(this) {DataSource = ViewModel});
            // OnPropertyChanged pushes each edit to the view model at once, so IsChanged, and with
            // it whether OK can run, follows the user's edits.
            ControlBindings.AddBinding(_dayFrom.LookUpEdit, x => x.EditValue,
                                  ViewModel, x => x.DayFrom, DataSourceUpdateMode.OnPropertyChanged);
            LookupHelpers.BindLookupEditSource(_dayFrom.LookUpEdit.Properties, Globals.Lookups.WeekDayLookup).HandleEmpty(0);
            LookupHelpers.UpdateRowCount(_dayFrom.LookUpEdit.Properties);
            ControlBindings.AddBinding(_timeFrom, x => x.EditValue, ViewModel, x => x.TimeFrom, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_dayTo.LookUpEdit, x => x.EditValue,
                                  ViewModel, x => x.DayTo, DataSourceUpdateMode.OnPropertyChanged);
            LookupHelpers.BindLookupEditSource(_dayTo.LookUpEdit.Properties, Globals.Lookups.WeekDayLookup).HandleEmpty(0);
            LookupHelpers.UpdateRowCount(_dayTo.LookUpEdit.Properties);
            ControlBindings.AddBinding(_timeTo, x => x.EditValue, ViewModel, x => x.TimeTo, DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddCommandBinding(_okButton, ViewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancelButton, ViewModel.CancelCommand);
        }
    }
}
