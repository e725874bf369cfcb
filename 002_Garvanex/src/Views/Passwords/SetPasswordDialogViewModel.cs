/*
 * Backs the set-or-change password dialog, which has five string fields: description, existing
 * password, two copies of the new password, and a hint. A rule on Pass2 requires both new entries
 * to match. The caption switches between change and set wording whenever ExistingPass raises
 * PropertyChanged. The constructor calls that handler once so the caption is correct from the
 * start. OK closes with true only when validation passes, including an optional caller check run
 * after the built-in rules, and Cancel closes with false.
 */
using System;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Properties;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Views.Passwords
{
	public class SetPasswordDialogViewModel : DialogViewModel
	{
		private string _heading;





		public SetPasswordDialogViewModel()
		{
			AssignSubmodel(x => Description, new BaseProperty<string>());
			AssignSubmodel(x => ExistingPass, new BaseProperty<string>());
			AssignSubmodel(x => Pass1, new BaseProperty<string>());
			AssignSubmodel(x => Pass2, new BaseProperty<string>());
			AssignSubmodel(x => Hint, new BaseProperty<string>());

			SetCommand(x => OkCommand, new HardCommand(ExecuteOkCommand));
			SetCommand(x => CancelCommand, new HardCommand(ExecuteCancelCommand));

			Caption = Resources.PasswordDialogViewModel_Set_password;
			// Heading copies the initial set wording and is not refreshed when the caption later
			// switches to change wording.
			Heading = Caption;

			// Each side is read with GetValue(""), and the two are compared with Equals. Example:
			// Pass1 "abc" and Pass2 "abd" differ, so Pass2 carries the mismatch message and OK
			// refuses to close.
			Pass2.AddValidationRule(() => Pass2.Value, () => this, x => Equals(x.Pass1.GetValue(""), x.Pass2.GetValue("")), x => Resources.PasswordDialogViewModel_Passwords_do_not_match);

			Validated += SetPasswordDialogViewModel_Validated;
			ExistingPass.PropertyChanged += ExistingPass_PropertyChanged;
			// Called directly, with an empty property name, so Caption reflects IsApplicable
			// before any real change event arrives.
			ExistingPass_PropertyChanged(ExistingPass, new System.ComponentModel.PropertyChangedEventArgs(""));
		}

		public ICommand CancelCommand { get; private set; }
		public BaseProperty<string> Description { get; private set; }
		public BaseProperty<string> ExistingPass { get; private set; }
		public string Heading
		{
			get { return _heading; }
			set { SetProperty2(ref _heading, value, "Heading"); }
		}
		public BaseProperty<string> Hint { get; private set; }
		public override Bitmap IconBitmap { get { return Images.icon_32_key; } }
		public ICommand OkCommand { get; private set; }
		public BaseProperty<string> Pass1 { get; private set; }
		public BaseProperty<string> Pass2 { get; private set; }
		public Func<string> ValidationFunc { get; set; }






		protected virtual void ExecuteCancelCommand()
		{
			Close(false);
		}

		protected virtual void ExecuteOkCommand()
		{
			// A failed validation raises the error and leaves the dialog open.
			if (!Validate())
			{
				RaiseValidationError();
				return;
			}

			Close(true);
		}

		private void ExistingPass_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// When IsApplicable is true the caption reads change password, and otherwise it reads
			// set password.
			Caption = ExistingPass.IsApplicable ? Resources.PasswordDialogViewModel_Change_password : Resources.PasswordDialogViewModel_Set_password;
		}

		private void SetPasswordDialogViewModel_Validated(object sender, EventArgs e)
		{
			// The caller's check runs only if the mismatch rule and other built-in rules passed,
			// so it adds at most one error.
			if (!IsValid)
				return;
			if (ValidationFunc == null)
				return;
			// A null return means accepted. A non-null string is recorded as an error sourced from
			// this view model.
			var error = ValidationFunc();
			if (error == null)
				return;

			LastValidationResult.AddError(new ValidationError { Message = error, Source = this });
		}
	}
}
