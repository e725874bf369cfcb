/*
 * A page that shows a certificate's title, a generate button, an import button and a read-only
 * information area, laid out in a table inside a scrollable container. The constructor builds the
 * controls and subscribes to the base view's ViewModelBinding event. When that event fires, the
 * handler binds the two editors to the view model's Title and Info, the two buttons to its
 * commands, and registers an error manager that reads the same view model. The table places the
 * title in row 0, the buttons in row 1 and the information area in row 2. The title and the
 * information area each span three columns.
 */
namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate {
    using Garvanex.Controls.Controls;
    using Garvanex.Controls.Layouts;
    using Garvanex.Controls.UserControls;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Controls.Helpers;

    /// <summary>
    /// Represents a control that displays the detailed page for digital certificate.
    /// </summary>
    public class DigitalCertificateDetailPageView : DetailPageView {

        /// <summary>
        /// Container for disposable objects.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Container control.
        /// </summary>
        private GarvanexScrollableControl _container;

        /// <summary>
        /// Table layout panel.
        /// </summary>
        private GarvanexTableLayoutPanel _table;

        /// <summary>
        /// Certificate Title box.
        /// </summary>
        private GarvanexTextBox _title;

        /// <summary>
        /// Generate certificate button.
        /// </summary>
        private GarvanexSimpleButton _createCertificate;

        /// <summary>
        /// Import Certificate button.
        /// </summary>
        private GarvanexSimpleButton _importCertificate;

        /// <summary>
        /// Certificate info box.
        /// </summary>
        private GarvanexMemoBox _info;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DigitalCertificateDetailPageView() {
            this.InitializeComponent();

            this.ViewModelType = typeof(DigitalCertificateDetailViewModel);
            this.ViewModelBinding += this.OnViewModelBinding;

            // Docks the inner memo editor to fill its box, so the information text uses the whole
            // area of row 2.
            this._info.MemoEdit.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Handlers view model bindings.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnViewModelBinding(object sender, System.EventArgs e) {
            // The cast throws if ViewModel is not a DigitalCertificateDetailViewModel, so the view
            // model must be set before this event fires.
            DigitalCertificateDetailViewModel viewModel = (DigitalCertificateDetailViewModel)this.ViewModel;

            this.ControlBindings.AddBinding(this._title.TextEdit, x => x.EditValue, viewModel, x => x.Title);
            this.ControlBindings.AddBinding(this._info.MemoEdit, x => x.EditValue, viewModel, x => x.Info);

            this.ControlBindings.AddCommandBinding(this._createCertificate, viewModel.GenerateCertificateCommand);
            this.ControlBindings.AddCommandBinding(this._importCertificate, viewModel.ImportCertificateCommand);

            // The error manager's data source is the same view model, so that view model's
            // validation rules, such as an empty title or a certificate message, can be shown on
            // this view.
            this.ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = this.ViewModel });
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Disposing flag.</param>
        protected override void Dispose(bool disposing) {
            // Disposes the designer's components only on an explicit dispose; the base class is
            // disposed in both cases.
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalCertificateDetailPageView));
            this._container = new GarvanexScrollableControl();
            this._table = new GarvanexTableLayoutPanel();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._info = new Garvanex.Controls.UserControls.GarvanexMemoBox();
            this._importCertificate = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._createCertificate = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._info.MemoEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            // 
            // _container
            // 
            this._container.Control = this._table;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Fill;
            this._container.Controls.Add(this._table);
            resources.ApplyResources(this._container, "_container");
            this._container.Name = "_container";
            this._container.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._title, 0, 0);
            this._table.Controls.Add(this._info, 0, 2);
            this._table.Controls.Add(this._importCertificate, 1, 1);
            this._table.Controls.Add(this._createCertificate, 0, 1);
            this._table.Name = "_table";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._table.SetColumnSpan(this._title, 3);
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _info
            // 
            resources.ApplyResources(this._info, "_info");
            this._table.SetColumnSpan(this._info, 3);
            this._info.IsDescriptionVisible = false;
            this._info.MemoEditProperties.PreferredHeightLinesCount = 6;
            this._info.MemoEditProperties.ReadOnly = true;
            this._info.MemoEditProperties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._info.Name = "_info";
            // 
            // _importCertificate
            // 
            resources.ApplyResources(this._importCertificate, "_importCertificate");
            this._importCertificate.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Light;
            this._importCertificate.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SimpleBlueStyle;
            this._importCertificate.Name = "_importCertificate";
            // 
            // _createCertificate
            // 
            resources.ApplyResources(this._createCertificate, "_createCertificate");
            this._createCertificate.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Light;
            this._createCertificate.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SimpleBlueStyle;
            this._createCertificate.Name = "_createCertificate";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Name = "DigitalCertificateDetailPageView";
            this.Controls.SetChildIndex(this.Header, 0);
            this.Controls.SetChildIndex(this._container, 0);
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._info.MemoEditProperties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
