/*
 * Backs a password-entry dialog. The constructor wires one string field, OK and Cancel commands,
 * and two event handlers. On each Updating event, the free-text description and an optional
 * formatted hint are joined into the field's description, which is null when neither is present.
 * OK closes the dialog with true only after Validate succeeds, and a caller-supplied
 * ValidationFunc can add one extra error during validation. Cancel closes with false.
 */
using System;
using System.Drawing;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Properties;

namespace Garvanex.Views.Passwords
{
	public class EnterPasswordDialogViewModel : DialogViewModel
	{
		private string _description;
		private string _heading;
		private string _hint;





		public EnterPasswordDialogViewModel()
		{
			// Pass is the submodel the view binds the typed text to, and it also carries the
			// description shown under the field.
			AssignSubmodel(x => Pass, new BaseProperty<string>());
			SetCommand(x => OkCommand, new HardCommand(ExecuteOkCommand));
			SetCommand(x => CancelCommand, new HardCommand(ExecuteCancelCommand));

			Validated += SetPasswordDialogViewModel_Validated;

			Caption = Resources.PasswordDialogViewModel_Enter_password;
			// Heading starts with the caption text, but the two can be set independently
			// afterwards.
			Heading = Caption;

			Updating += EnterPasswordDialogViewModel_Updating;
		}

		public ICommand CancelCommand { get; private set; }
		public string Description
		{
			get { return _description; }
			set { SetProperty2(ref _description, value, "Description"); }
		}
		public string Heading
		{
			get { return _heading; }
			set { SetProperty2(ref _heading, value, "Heading"); }
		}
		public string Hint
		{
			get { return _hint; }
			set { SetProperty2(ref _hint, value, "Hint"); }
		}
		public override Bitmap IconBitmap { get { return Images.icon_32_key; } }
		public ICommand OkCommand { get; private set; }
		public BaseProperty<string> Pass { get; private set; }
		public Func<string> ValidationFunc { get; set; }






		protected virtual void ExecuteCancelCommand()
		{
			Close(false);
		}

		protected virtual void ExecuteOkCommand()
		{
			// When validation fails, the dialog stays open and the error is raised instead.
			if (!Validate())
			{
				RaiseValidationError();
				return;
			}

			Close(true);
		}

		private void EnterPasswordDialogViewModel_Updating(object sender, EventArgs e)
		{
			// Example: Description "Unlock" with Hint "pet" gives "Unlock", a newline, then the
			// formatted hint. Null entries are filtered out so no blank line appears.
			var description = string.Join(Environment.NewLine, new[]
			                                                   {
				                                                   _description,
				                                                   _hint == null ? null : string.Format(Resources.EnterPasswordDialogViewModel_Password_hint_format, _hint),
			                                                   }.Where(x => x != null));
			// An empty result, such as an empty Description with no hint, becomes null, which the
			// view treats as "hide the description".
			if (string.IsNullOrEmpty(description)) description = null;
			Pass.Description = description;
		}

		private void SetPasswordDialogViewModel_Validated(object sender, EventArgs e)
		{
			// The extra check runs only after the built-in rules pass, so its message is never
			// added on top of other errors.
			if (!IsValid)
				return;
			if (ValidationFunc == null)
				return;
			// A null return means accepted. Any other string becomes an error whose source is this
			// view model.
			var error = ValidationFunc();
			if (error == null)
				return;

			LastValidationResult.AddError(new ValidationError { Message = error, Source = this });
		}
	}
}
