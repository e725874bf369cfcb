/*
 * Dialog view for a single scheduled item: it binds a weekday lookup and a time editor to a
 * ScheduledEventItemViewModel and wires the OK and Cancel buttons to the model's commands. Binding
 * happens in OnLoad, so ViewModel must be set before the control loads, either through the
 * constructor or the property.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    public partial class ScheduledEventItemView : DialogControlBase , IDialogView, IView
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components = null;

        public ScheduledEventItemView(ScheduledEventItemViewModel viewModel)
            : this()
        {
            ViewModel = viewModel;
        }

        public ScheduledEventItemView()
        {
            InitializeComponent();
            // Lookup entry formatting is applied right after InitializeComponent creates _day,
            // before any binding.
            _day.Properties.FormatForLookupEntry();
        }
        public ScheduledEventItemViewModel ViewModel { get; set; }

        object IView.ViewModel
        {
            get { return ViewModel; }
            // Assignments through IView are ignored; the model can only be set through the typed
            // ViewModel property or the constructor.
            set { }
        }

        public IDialogViewModel DialogViewModel
        {
            get
            {
                return ViewModel;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // In the designer no view model exists, so base loading and binding are skipped.
            if (DesignMode)
            {
                return;
            }
            base.OnLoad(e);
            BindViewModel();
        }

        private void BindViewModel()
        {
            // The error manager and the validation informer both take ViewModel as their data
            // source, so it must be non-null here.
            ControlBindings.Register(new DxPropertyErrorManager(this){ DataSource = ViewModel });
            // With OnPropertyChanged, each edit is written to the model's Day as it happens, not
            // when the control is validated.
            ControlBindings.AddBinding<GarvanexLookupEdit, object, ScheduledEventItemViewModel, DayOfWeek>(_day,
                                                                                               x => x.EditValue,
                                                                                               ViewModel,
                                                                                               x => x.Day,
                                                                                               DataSourceUpdateMode.
                                                                                                   OnPropertyChanged);
            // The lookup's rows come from the weekday lookup, with HandleEmpty(0, "") applied to
            // it.
            _day.Properties.BindLookupEditSource(Globals.Lookups.WeekDayLookup).HandleEmpty(0, "");
            _day.Properties.UpdateRowCount(10);
            ControlBindings.AddBinding<GarvanexTimeEdit, object, ScheduledEventItemViewModel, DateTime>(_garvanexTimeEdit,
                                                                                               x => x.EditValue,
                                                                                               ViewModel,
                                                                                               x => x.Time,
                                                                                               DataSourceUpdateMode.
                                                                                                   OnPropertyChanged);
            // HandleComplete is passed for both the OK and Cancel command bindings.
            ControlBindings.AddCommandBinding(_okButton, ViewModel.OkCommand, BindingOptions.HandleComplete, null);
            ControlBindings.AddCommandBinding(_cancelButton, ViewModel.CancelCommand, BindingOptions.HandleComplete, null);
            ControlBindings.Register(new ValidationErrorUiInformer(this){DataSource = ViewModel});

        }
        IButtonControl IDialogView.AcceptButton
        {
            get { return _okButton; }
        }

        IButtonControl IDialogView.CancelButton
        {
            get { return _cancelButton; }
        }
    }
}
