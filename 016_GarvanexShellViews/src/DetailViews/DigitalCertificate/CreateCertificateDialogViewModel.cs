/*
 * Collects a common name and an expiry date, generates a new certificate and private key through
 * CertificateHelper, and writes them into the Cert passed to the constructor. Both fields start
 * with defaults and carry validation rules. OK validates first, then generates and checks the
 * certificate, and fills the Cert and closes with true only if nothing throws. Cancel closes with
 * false and leaves the Cert untouched.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using CentralServer;
using System.Drawing;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
	public class CreateCertificateDialogViewModel : DialogViewModel
	{
		private readonly Cert _cert;
		private string _commonName;
		private DateTime _expiratioDate;

		public CreateCertificateDialogViewModel(Cert cert)
		{
			_cert = cert;

			Caption = Properties.Resources.GenerateDigitalCertificateDialogViewModel_Caption;

			AddValidationRule(
				() => CommonName,
				() => this,
				x => !string.IsNullOrWhiteSpace(CommonName),
				x => string.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

			AddValidationRule(
				() => ExpiratioDate,
				() => this,
				x => ExpiratioDate.Date > DateTime.Now.Date,
				x => string.Format(Properties.Resources.GenericValidation_Field_NotValid_ErrorFormat));

			SetCommand<CreateCertificateDialogViewModel, ICommand>(this, x => OkCommand, new HardCommand(ExecuteOkCommand, CanExecuteOkCommand));
			SetCommand<CreateCertificateDialogViewModel, ICommand>(this, x => CancelCommand, new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand));

			// The defaults make the form valid from the start: a non-blank name and a date two
			// years ahead.
			CommonName = "*.mydomain.com";
			ExpiratioDate = DateTime.Now.AddYears(2);
		}

		public ICommand CancelCommand { get; private set; }

		public string CommonName
		{
			get
			{
				return _commonName;
			}
			set
			{
				SetProperty2(ref _commonName, value, "CommonName");
			}
		}

		public DateTime ExpiratioDate
		{
			get
			{
				return _expiratioDate;
			}
			set
			{
				SetProperty2(ref _expiratioDate, value, "ExpiratioDate");
			}
		}

		public override Bitmap IconBitmap
		{
			get
			{
				return Images.icon_32_digital_certificate;
			}
		}

		public ICommand OkCommand { get; private set; }

		protected virtual bool CanExecuteCancelCommand()
		{
			return true;
		}

		protected virtual bool CanExecuteOkCommand()
		{
			return true;
		}

		protected virtual void ExecuteCancelCommand()
		{
			Close(false);
		}

		protected virtual void ExecuteOkCommand()
		{
			if (!Validate())
			{
				RaiseValidationError();
				return;
			}

			var sslCert = new HttpsCertificate();
			try
			{
				// The lifetime is the whole days left until the expiry, and TimeSpan.Days
				// truncates, so 1 day 23 hours gives 1. Any exception from generating or checking
				// lands in the catch, which shows a dialog and keeps this dialog open with the
				// Cert unchanged.
				CertificateHelper.MakeCertificate(CommonName, (ExpiratioDate - DateTime.Now).Days, sslCert);
				CertificateHelper.ValidateCertificate(sslCert);

				bool isValid;
				CertificateHelper.ValidatePrivateKey(sslCert, out isValid);
			}
			catch (Exception ex)
			{
				DialogUtils.ShowExceptionDialog(ex, "Error");
				return;
			}

			// Pass is cleared so that no earlier password stays paired with the new key.
			_cert.PivateKey = sslCert.PrivateKey;
			_cert.Certificate = sslCert.Certificate;
			_cert.Pass = null;

			Close(true);
		}
	}
}
