/*
 * Lets the user pick a certificate file and a private key file, plus a password when the key needs
 * one, and stores them in the Cert given to the constructor. Each pick reads the file's bytes into
 * the Cert at once, so the Cert changes even if the dialog is later cancelled. Loading a key asks
 * CertificateHelper whether it needs a password and sets Password.IsApplicable, which both the
 * password rule and the OK command read. OK runs the three field rules, then checks the key with
 * the password, then the certificate. Only after that does it store the password and close with
 * true.
 */
using System;
using System.Drawing;
using System.IO;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using CentralServer;
using Garvanex.Properties;
using Garvanex.Shell.Views.Common;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
	public class ImportCertificateDialogViewModel : DialogViewModel
	{
		private readonly Cert _cert;

		public ImportCertificateDialogViewModel(Cert cert)
		{
			_cert = cert;

			Caption = Properties.Resources.ImportDigitalCertificateDialogViewModel_Caption;

			// Both file fields start with the no-file text. The validation rules below check the
			// Cert, not this displayed text.
			AssignSubmodel(this, x => x.CertificateFile, new ObjectImageTextProperty { Value = Resources.ImportCertificateDialogViewModel_No_file_selected });
			AssignSubmodel(this, x => x.KeyFile, new ObjectImageTextProperty { Value = Resources.ImportCertificateDialogViewModel_No_file_selected });
			AssignSubmodel(this, x => x.Password, new BaseProperty<string>());

			SetCommand<ImportCertificateDialogViewModel, ICommand>(this, x => x.LoadCertificateFileCommand, new HardCommand(ExecuteLoadCertificateFileCommand, CanExecuteLoadCertificateFileCommand));
			SetCommand<ImportCertificateDialogViewModel, ICommand>(this, x => x.LoadPrimaryKeyFileCommand, new HardCommand(ExecuteLoadPrimaryKeyFileCommand, CanExecuteLoadPrimaryKeyFileCommand));

			CertificateFile.AddValidationRule(
				() => CertificateFile.Text,
				() => this,
				x => _cert.CertificateFile != null,
				x => Resources.ImportCertificateDialogViewModel_Certificate_file_is_not_selected);

			KeyFile.AddValidationRule(
				() => KeyFile.Text,
				() => this,
				x => _cert.PivateKeyFile != null,
				x => Resources.ImportCertificateDialogViewModel_Key_file_is_not_selected);

			// The password is required only while it is applicable, so an unencrypted key passes
			// with an empty box.
			Password.AddValidationRule(
				() => Password.Value,
				() => this,
				x => !Password.IsApplicable || !string.IsNullOrEmpty(Password.GetValue()),
				x => Resources.ImportCertificateDialogViewModel_Key_file_requires_a_password);

			var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
			OkCommand = okCommand;
			RegisterCommand(okCommand);
			var cancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
			CancelCommand = cancelCommand;
			RegisterCommand(cancelCommand);

			// It starts as not applicable, so the password rule passes until a key that needs a
			// password is loaded.
			Password.IsApplicable = false;
		}

		public ICommand CancelCommand { get; private set; }

		public ImageTextProperty CertificateFile { get; private set; }

		public override Bitmap IconBitmap
		{
			get
			{
				return Images.icon_32_digital_certificate;
			}
		}

		public ImageTextProperty KeyFile { get; private set; }

		public ICommand LoadCertificateFileCommand { get; private set; }

		public ICommand LoadPrimaryKeyFileCommand { get; private set; }

		public ICommand OkCommand { get; private set; }

		public BaseProperty<string> Password { get; private set; }

		public bool CanExecuteLoadCertificateFileCommand()
		{
			return true;
		}

		public bool CanExecuteLoadPrimaryKeyFileCommand()
		{
			return true;
		}

		public void ExecuteLoadCertificateFileCommand()
		{
			string path = _cert.CertificateFile;

			var ofd = new OpenFileDialog
			{
				Title = Resources.ImportCertificateDialogViewModel_Select_certificate_file,
				InitialDirectory = path == null ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : Path.GetDirectoryName(path),
				Filter = Resources.ImportCertificateDialogViewModel_All_files_Filter,
				FilterIndex = 1
			};

			// Cancelling the file dialog leaves the Cert and the displayed name as they were.
			if (ofd.ShowDialog() != DialogResult.OK) return;
			path = ofd.FileName;

			_cert.CertificateFile = path;
			_cert.Certificate = File.ReadAllBytes(path);

			// Only the file name is shown, so C:\certs\site.crt displays as site.crt.
			CertificateFile.Value = _cert.CertificateFile != null ? Path.GetFileName(_cert.CertificateFile) : Resources.ImportCertificateDialogViewModel_No_file_selected;
		}

		public void ExecuteLoadPrimaryKeyFileCommand()
		{
			string path = _cert.PivateKeyFile;

			var ofd = new OpenFileDialog
			{
				Title = Resources.ImportCertificateDialogViewModel_Select_private_key_file,
				InitialDirectory = path == null ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : Path.GetDirectoryName(path),
				Filter = Resources.ImportCertificateDialogViewModel_All_files_Filter,
				FilterIndex = 1
			};

			if (ofd.ShowDialog() != DialogResult.OK) return;
			path = ofd.FileName;

			_cert.PivateKeyFile = path;
			_cert.PivateKey = File.ReadAllBytes(path);

			KeyFile.Value = _cert.PivateKeyFile != null ? Path.GetFileName(_cert.PivateKeyFile) : Resources.ImportCertificateDialogViewModel_No_file_selected;

			if (_cert.PivateKey != null)
			{
				// A throwaway HttpsCertificate holding only the key is enough for
				// ValidatePrivateKey to report, through its out flag, whether the key needs a
				// password. Its return value is not used here.
				var httpsCert = new HttpsCertificate { PrivateKey = _cert.PivateKey };
				bool requiresPassword;
				CertificateHelper.ValidatePrivateKey(httpsCert, out requiresPassword);
				Password.IsApplicable = requiresPassword;
				Password.UpdateState();
			}
			else
			{
				Password.IsApplicable = false;
				Password.UpdateState();
			}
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

			try
			{
				// Everything from here to storing the password sits inside the try, so a throw
				// from CertificateHelper shows an exception dialog and the dialog stays open.
				var sslCert = new HttpsCertificate
				{
					Certificate = _cert.Certificate,
					PrivateKey = _cert.PivateKey
				};
				if (Password.IsApplicable)
				{
					sslCert.Password = Password.GetValue();
				}
				
				bool requresPassword;
				var isPrivateKeyValid = CertificateHelper.ValidatePrivateKey(sslCert, out requresPassword);

				// If the key still reports needing a password after the entered one was supplied,
				// or when none was, the throw is caught below and shown as an error dialog.
				if (requresPassword)
				{
					throw new InvalidOperationException();
				}

				if (!isPrivateKeyValid)
				{
					// The message depends on whether a password took part, since with a password
					// the failure may come from either the password or the key.
					if (Password.IsApplicable)
					{
						DialogUtils.ShowError(Resources.ImportCertificateDialogViewModel_Invalid_password_or_private_key_file);
					}
					else
					{
						DialogUtils.ShowError(Resources.ImportCertificateDialogViewModel_Private_key_validation_failed);
					}

					return;
				}

				// The certificate is checked only after the key passes.
				var isSslValid = CertificateHelper.ValidateCertificate(sslCert);

				if (!isSslValid)
				{
					DialogUtils.ShowError(Resources.ImportCertificateDialogViewModel_Certificate_validation_failed);
					return;
				}

				// The password is kept only on success, and it is cleared when the key needs none.
				_cert.Pass = Password.IsApplicable ? Password.GetValue() : null;
			}
			catch (Exception ex)
			{
				DialogUtils.ShowExceptionDialog(ex, "Error");
				return;
			}

			Close(true);
		}

		private bool CanExecuteCancelCommand()
		{
			return true;
		}
	}
}
