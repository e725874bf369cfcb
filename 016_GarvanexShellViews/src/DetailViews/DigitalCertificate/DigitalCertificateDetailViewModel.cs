namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate {
    using CentralServer;
    using Garvanex.Data;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Infrastructure.Extensions;
    using Garvanex.Shell.Properties;
    using System;

    /// <summary>
    /// Represents a view model for the digital certificate detail page.
    /// </summary>
    public class DigitalCertificateDetailViewModel : GarvanexPageViewModel,  ICSObjectPageViewModel {

        /// <summary>
        /// Current certificate data.
        /// </summary>
        [TrackChanges]
        private Cert _cert;

        /// <summary>
        /// Invalid cert message.
        /// </summary>
        private string _certMessage;

        /// <summary>
        /// Represents a certificate resource.
        /// </summary>
        private HttpsCertificate _resource;

        /// <summary>
        /// Certificate title.
        /// </summary>
        private string _title;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DigitalCertificateDetailViewModel() {
            this.SetCommand(x => x.GenerateCertificateCommand, new HardCommand(this.ExecuteGenerateCertificateCommand));
            this.SetCommand(x => x.ImportCertificateCommand, new HardCommand(this.ExecuteImportCertificateCommand));

            // A null, empty or whitespace-only title fails, and a null title is shown as "null" in
            // the message.
            this.AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title),
                x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat, Resources.TableView_TitleColumn_Caption, x.Title ?? "null"));
            // This rule holds only while _certMessage is null, and the message text itself becomes
            // the error shown.
            this.AddValidationRule(() => this, x => _certMessage == null, x => _certMessage);
        }

        /// <summary>
        /// Command that opens Create Certificate Dialog.
        /// </summary>
        public ICommand GenerateCertificateCommand { get; private set; }

        /// <summary>
        /// Command that opens Import Certificate Dialog.
        /// </summary>
        public ICommand ImportCertificateCommand { get; private set; }

        /// <summary>
        /// Gets certificate information text.
        /// </summary>
        [NotifyPropertyChangedAttribute(false)]
        public string Info { get; private set; }

        /// <summary>
        /// Gets or sets an auxiliary property.
        /// </summary>
        private object Fake { get; set; }

        /// <summary>
        /// Loads data from server object.
        /// </summary>
        /// <param name="resource">Server resource to load data from.</param>
        /// <param name="response">Result of object retrieving from server.</param>
        public void Load(ICSObject resource, ObjectResult response) {
            // This throws InvalidCastException unless the resource is an HttpsCertificate.
            this._resource = (HttpsCertificate)resource;

            // The field is set directly rather than through the property, and ResetChanges below
            // makes the loaded title the baseline.
            this._title = this._resource.Title;

            try {
                var info = CertificateHelper.GetCertificateInfo(this._resource);
                this.Info = info.Dump.Replace1("\n", Environment.NewLine);

                CertificateHelper.ValidateCertificate(this._resource);
            } catch {
                // A new resource simply has no certificate yet, while an existing one that fails
                // to load is reported as invalid.
                this.Info = this._resource.IsNew() ? "No certificate" : "Failed to load certificate";
                this._certMessage = this._resource.IsNew() ? "No certificate is loaded" : "Invalid certificate";
            }

            // Values just loaded from the server must not count as user edits.
            this.ResetChanges();
            this.UpdateState();
        }

        /// <summary>
        /// Save view model data into server object.
        /// </summary>
        /// <param name="resource">Server resource to save data to.</param>
        /// <param name="request">Parameters for object updating on server.</param>
        public void Save(ICSObject resource, UpdateRequest request) {
            HttpsCertificate disk = (HttpsCertificate)resource;

            // Only the title is written here, because certificate, key and password go onto
            // _resource when a dialog succeeds.
            disk.Title = this._title;
        }

        /// <summary>
        /// Gets or sets certificate title.
        /// </summary>
        [TrackChanges]
        public string Title {
            get { return this._title; }
            // The setter is called through the control binding.
            [UsedImplicitly]
            set { this.SetProperty2(ref this._title, value, "Title"); }
        }

        /// <summary>
        /// Opens Create Certificate dialog and applies the generated certificate.
        /// </summary>
        private void ExecuteGenerateCertificateCommand() {
            // The dialog fills this fresh Cert, and on cancel it is dropped so the current
            // certificate stays unchanged.
            Cert cert = new Cert();
            var dialog = new CreateCertificateView() { ViewModel = new CreateCertificateDialogViewModel(cert) };
            var dialogResult = DialogUtils.ShowDialogView(dialog);

            if (!dialogResult.IsSuccess) {
                return;
            }

            // _cert must be set before UpdateCert, which reads it.
            this._cert = cert;
            this.UpdateCert();
            this.UpdateState();
        }

        /// <summary>
        /// Opens Import Certificate dialog and applies the imported certificate.
        /// </summary>
        private void ExecuteImportCertificateCommand() {
            // The dialog fills this fresh Cert, and on cancel it is dropped so the current
            // certificate stays unchanged.
            Cert cert = new Cert();
            var dialog = new ImportCertificateView() { ViewModel = new ImportCertificateDialogViewModel(cert) };
            var dialogResult = DialogUtils.ShowDialogView(dialog);

            if (!dialogResult.IsSuccess) {
                return;
            }

            this._cert = cert;
            this._resource.ResetCertificate();
            this._resource.Certificate = this._cert.Certificate;
            this._resource.PrivateKey = this._cert.PivateKey;
            this.UpdateCert();
            this.UpdateState();
        }

        /// <summary>
        /// Updates certificate.
        /// </summary>
        private void UpdateCert() {
            // The old certificate is cleared before the new bytes and key are assigned.
            this._resource.ResetCertificate();
            this._resource.Certificate = this._cert.Certificate;
            this._resource.PrivateKey = this._cert.PivateKey;
            // A null Pass means no password, so any earlier password is cleared rather than kept.
            if (this._cert.Pass == null) {
                this._resource.ResetPassword();
            } else {
                this._resource.Password = this._cert.Pass;
            }

            try {
                var info = CertificateHelper.GetCertificateInfo(this._resource);
                this.Info = info.Dump.Replace1("\n", Environment.NewLine);

                // A passing check clears the message, lifting the certificate validation error,
                // and a failing one sets it.
                this._certMessage = CertificateHelper.ValidateCertificate(this._resource) ? null : "Invalid certificate";
            } catch {
                // A new resource that fails here is still reported as having no certificate
                // loaded.
                this.Info = "Failed to load certificate";
                this._certMessage = this._resource.IsNew() ? "No certificate is loaded" : "Invalid certificate";
            }
        }
    }

    /// <summary>
    /// Certificate bytes.
    /// </summary>
    public class Cert {
        /// <summary>
        /// Certificate bytes.
        /// </summary>
        public byte[] Certificate;

        /// <summary>
        /// Certificate file.
        /// </summary>
        public string CertificateFile;

        /// <summary>
        /// Certificate pass.
        /// </summary>
        public string Pass;

        /// <summary>
        /// Private key bytes.
        /// </summary>
        public byte[] PivateKey;

        /// <summary>
        /// Private key from file.
        /// </summary>
        public string PivateKeyFile;
    }
}
