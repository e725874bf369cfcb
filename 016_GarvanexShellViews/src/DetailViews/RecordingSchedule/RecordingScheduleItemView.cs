/*
 * A dialog control for editing one recording schedule entry, with a weekday lookup, a time editor
 * and a recording profile box that has a button. The parameterless constructor only builds the
 * controls. The view model comes from the other constructor or the ViewModel setter, and it is
 * bound only in OnLoad, so it must be set before the control loads. Day and Time are bound both
 * ways, the profile title and image are bound one way, and the profile button, OK and Cancel run
 * the view model's commands.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;


namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
	public partial class RecordingScheduleItemView : DialogControlBase, IDialogView, IView
	{
		#region Constructors

		/// <summary>
		/// Chains to the parameterless constructor so the controls exist before the view model is
		/// stored.
		/// </summary>
		public RecordingScheduleItemView([NotNull] RecordingScheduleItemViewModel viewModel)
			: this()
		{
			ViewModel = viewModel;
		}


		public RecordingScheduleItemView()
		{
			InitializeComponent();

			// templated lookup edit
			_day.Properties.FormatForLookupEntry();
		}

		#endregion Constructors



		#region Properties

		public RecordingScheduleItemViewModel ViewModel { get; set; }

		/// <summary>
		/// The setter ignores assignments, so through IView the view model can only be read; set it
		/// through the typed ViewModel property.
		/// </summary>
		object IView.ViewModel
		{
			get { return ViewModel; }
			set { } // do nothing
		}

		public IDialogViewModel DialogViewModel
		{
			get { return ViewModel; }
		}

		IButtonControl IDialogView.AcceptButton
		{
			get { return _okButton; }
		}

		IButtonControl IDialogView.CancelButton
		{
			get { return _cancelButton; }
		}

		#endregion Properties



		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			// In the designer this returns before base.OnLoad and binding, so no view model is
			// needed there.
			if (DesignMode) { return; }    // Не продолжаем, если в дизайнере

			base.OnLoad(e);

			// ViewModel is dereferenced for its commands while binding, so it must not be null at
			// load.
			BindViewModel();
		}



		private void BindViewModel()
		{
			// Специально не возвращаем Disposable т.к. не храним в переменной. Само освобождится.
			ControlBindings.Register(
				new DxPropertyErrorManager(this) { DataSource = ViewModel }
				);
			ControlBindings.Register(
				new ValidationErrorUiInformer(this) { DataSource = ViewModel }
				);

			// Each change of the selected day is written to ViewModel.Day at once, not on
			// validation.
			ControlBindings
				.AddBinding(_day, x => x.EditValue, ViewModel, x => x.Day, DataSourceUpdateMode.OnPropertyChanged)
				;

			// templated lookup edit
			_day.Properties.BindLookupEditSource(Globals.Lookups.WeekDayLookup).HandleEmpty(0, "");
			_day.Properties.UpdateRowCount(10);

			ControlBindings
				.AddBinding(_garvanexTimeEdit, x => x.EditValue, ViewModel, x => x.Time, DataSourceUpdateMode.OnPropertyChanged)
				;

			// The profile box only mirrors the view model; the profile changes through
			// ChangeControllerCommand, whose setter raises notifications for the title and the
			// image.
			ControlBindings
				.AddOneWayBinding(_recordingProfileEditBox.GarvanexIconTextEditButton.IconTextEdit,
								  x => x.Text, ViewModel, x => x.RecordingProfileTitle)
				;
			ControlBindings
				.AddOneWayBinding(_recordingProfileEditBox.GarvanexIconTextEditButton.IconTextEdit,
								  x => x.Image, ViewModel, x => x.RecordingProfileImage)
				;

			ControlBindings.AddCommandBinding(_recordingProfileEditBox.GarvanexIconTextEditButton.SimpleButton, ViewModel.ChangeControllerCommand);
			ControlBindings.AddCommandBinding(_okButton, ViewModel.OkCommand);
			ControlBindings.AddCommandBinding(_cancelButton, ViewModel.CancelCommand);
		}
		#endregion Methods
	}
}
