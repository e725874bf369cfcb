/*
 * Shows six installation-package slots (recording server, console and monitor, each in 32 and 64
 * bit) as rows of a scrollable table under a header, and keeps them in step with a
 * BaseFileLocationsPageViewModel. When a view model is bound, each slot gets five bindings:
 * description text, edit box text from the package path, visibility from whether package data
 * exists, and select and clear buttons wired to shared view model commands. Each button binding
 * passes the matching InstallationPackages value as the command parameter. Unbinding clears every
 * binding at once through ControlBindings. The designer method builds the layout in the
 * constructor, before any binding can run.
 */
namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CentralServer;
    using Garvanex.Controls.Controls;
    using Garvanex.Controls.UserControls;
    using Garvanex.Infrastructure.Bindings.Commands;
    using BindingOptions = Garvanex.Infrastructure.Bindings.Commands.BindingOptions;

    /// <summary>
    /// Page view whose accepted view model type is fixed in the constructor and whose controls are
    /// filled only through the bindings set up when a view model is bound.
    /// </summary>
    public class FileLocationsPageView : GarvanexXtraView
    {
        #region Fields

        private IContainer components;
        private GarvanexViewHeaderControl _header;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexScrollableControl _scrollable;

        /// <summary>
        /// Each entry is tied to one package property and one InstallationPackages value in the
        /// binding handler, so the field, the property and the enum value used for it must agree or
        /// a button would act on another slot.
        /// </summary>
        private FileLocationEntry _recording32;
        private FileLocationEntry _recording64;
        private FileLocationEntry _console32;
        private FileLocationEntry _console64;
        private FileLocationEntry _monitor32;
        private FileLocationEntry _monitor64;

        #endregion Fields

        #region Constructors

        public FileLocationsPageView()
        {
            // Runs first so the entry fields exist before the binding handlers, which dereference
            // them, can be subscribed.
            InitializeComponent();

            // The binding handler casts ViewModel to this type, so a bound view model of any other
            // type makes that cast throw.
            ViewModelType = typeof (BaseFileLocationsPageViewModel);
            ViewModelBinding += FileLocationsPageView_ViewModelBinding;
            ViewModelUnbinding += FileLocationsPageView_ViewModelUnbinding;
        }

        #endregion Constructors

        #region Event Handling

        private void FileLocationsPageView_ViewModelBinding(object sender, EventArgs e)
        {
            // One cast is shared by all thirty bindings below.
            var viewModel = (BaseFileLocationsPageViewModel) ViewModel;

            // A slot counts as empty when its package data is null or its Path is null, empty or
            // only whitespace; for example a Path of "   " shows the "no file selected" text
            // instead of the version and MD5 line.
            ControlBindings.AddActionPropertyBinding(_console32, viewModel, x => x.Console32InstallationPackageData,
                (c, p) => c.Description = (p == null) || string.IsNullOrWhiteSpace(p.Path)
                    ? Shell.Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected
                    : string.Format(Shell.Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat,
                        p.Version, p.Md5));

            ControlBindings.AddActionPropertyBinding(_console64, viewModel, x => x.Console64InstallationPackageData,
                (c, p) => c.Description = (p == null) || string.IsNullOrWhiteSpace(p.Path)
                    ? Shell.Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected
                    : string.Format(Shell.Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat,
                        p.Version, p.Md5));

            ControlBindings.AddActionPropertyBinding(_monitor32, viewModel, x => x.Monitor32InstallationPackageData,
                (c, p) => c.Description = (p == null) || string.IsNullOrWhiteSpace(p.Path)
                    ? Shell.Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected
                    : string.Format(Shell.Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat,
                        p.Version, p.Md5));

            ControlBindings.AddActionPropertyBinding(_monitor64, viewModel, x => x.Monitor64InstallationPackageData,
                (c, p) => c.Description = (p == null) || string.IsNullOrWhiteSpace(p.Path)
                    ? Shell.Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected
                    : string.Format(Shell.Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat,
                        p.Version, p.Md5));

            ControlBindings.AddActionPropertyBinding(_recording32, viewModel, x => x.Recording32InstallationPackageData,
                (c, p) => c.Description = (p == null) || string.IsNullOrWhiteSpace(p.Path)
                    ? Shell.Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected
                    : string.Format(Shell.Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat,
                        p.Version, p.Md5));

            ControlBindings.AddActionPropertyBinding(_recording64, viewModel, x => x.Recording64InstallationPackageData,
                (c, p) => c.Description = (p == null) || string.IsNullOrWhiteSpace(p.Path)
                    ? Shell.Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected
                    : string.Format(Shell.Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat,
                        p.Version, p.Md5));


            // The edit box shows the raw path, or null when there is no package data; a package
            // whose Path is blank still puts that blank text in the box while its description says
            // no file is selected.
            ControlBindings.AddActionPropertyBinding(_console32.Edit, viewModel, x => x.Console32InstallationPackageData,
                (c, p) => c.EditValue = (p == null) ? null : p.Path);

            ControlBindings.AddActionPropertyBinding(_console64.Edit, viewModel, x => x.Console64InstallationPackageData,
                (c, p) => c.EditValue = (p == null) ? null : p.Path);

            ControlBindings.AddActionPropertyBinding(_monitor32.Edit, viewModel, x => x.Monitor32InstallationPackageData,
                (c, p) => c.EditValue = (p == null) ? null : p.Path);

            ControlBindings.AddActionPropertyBinding(_monitor64.Edit, viewModel, x => x.Monitor64InstallationPackageData,
                (c, p) => c.EditValue = (p == null) ? null : p.Path);

            ControlBindings.AddActionPropertyBinding(_recording32.Edit, viewModel, x => x.Recording32InstallationPackageData,
                (c, p) => c.EditValue = (p == null) ? null : p.Path);

            ControlBindings.AddActionPropertyBinding(_recording64.Edit, viewModel, x => x.Recording64InstallationPackageData,
                (c, p) => c.EditValue = (p == null) ? null : p.Path);


            // Visibility depends only on whether the package data object exists, not on its path,
            // so a slot with data but a blank path stays visible and a slot with null data is
            // hidden entirely.
            ControlBindings.AddOneWayBinding(_console32, x => x.Visible, viewModel,
                x => x.Console32InstallationPackageData, x => x != null);

            ControlBindings.AddOneWayBinding(_console64, x => x.Visible, viewModel,
                x => x.Console64InstallationPackageData, x => x != null);

            ControlBindings.AddOneWayBinding(_monitor32, x => x.Visible, viewModel,
                x => x.Monitor32InstallationPackageData, x => x != null);

            ControlBindings.AddOneWayBinding(_monitor64, x => x.Visible, viewModel,
                x => x.Monitor64InstallationPackageData, x => x != null);

            ControlBindings.AddOneWayBinding(_recording32, x => x.Visible, viewModel,
                x => x.Recording32InstallationPackageData, x => x != null);

            ControlBindings.AddOneWayBinding(_recording64, x => x.Visible, viewModel,
                x => x.Recording64InstallationPackageData, x => x != null);


            // All six select buttons share one command; the InstallationPackages value passed as
            // parameter is what tells the command which slot to fill.
            ControlBindings.AddParameterizedCommandBinding(_console32.SelectButton, viewModel.SelectFileCommand,
                BindingOptions.Default, InstallationPackages.Console32);

            ControlBindings.AddParameterizedCommandBinding(_console64.SelectButton, viewModel.SelectFileCommand,
                BindingOptions.Default, InstallationPackages.Console64);

            ControlBindings.AddParameterizedCommandBinding(_monitor32.SelectButton, viewModel.SelectFileCommand,
                BindingOptions.Default, InstallationPackages.Monitor32);

            ControlBindings.AddParameterizedCommandBinding(_monitor64.SelectButton, viewModel.SelectFileCommand,
                BindingOptions.Default, InstallationPackages.Monitor64);

            ControlBindings.AddParameterizedCommandBinding(_recording32.SelectButton, viewModel.SelectFileCommand,
                BindingOptions.Default, InstallationPackages.Recording32);

            ControlBindings.AddParameterizedCommandBinding(_recording64.SelectButton, viewModel.SelectFileCommand,
                BindingOptions.Default, InstallationPackages.Recording64);


            // Clear buttons follow the same pattern as the select buttons, with one shared command
            // told which slot to act on by the InstallationPackages parameter.
            ControlBindings.AddParameterizedCommandBinding(_console32.ClearButton, viewModel.ClearFileCommand,
                BindingOptions.Default, InstallationPackages.Console32);

            ControlBindings.AddParameterizedCommandBinding(_console64.ClearButton, viewModel.ClearFileCommand,
                BindingOptions.Default, InstallationPackages.Console64);

            ControlBindings.AddParameterizedCommandBinding(_monitor32.ClearButton, viewModel.ClearFileCommand,
                BindingOptions.Default, InstallationPackages.Monitor32);

            ControlBindings.AddParameterizedCommandBinding(_monitor64.ClearButton, viewModel.ClearFileCommand,
                BindingOptions.Default, InstallationPackages.Monitor64);

            ControlBindings.AddParameterizedCommandBinding(_recording32.ClearButton, viewModel.ClearFileCommand,
                BindingOptions.Default, InstallationPackages.Recording32);

            ControlBindings.AddParameterizedCommandBinding(_recording64.ClearButton, viewModel.ClearFileCommand,
                BindingOptions.Default, InstallationPackages.Recording64);
        }

        private void FileLocationsPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Removes, in one call, every binding the binding handler registered, so the next
            // binding starts from an empty set rather than adding a second copy of each.
            ControlBindings.Clear();
        }

        #endregion Event Handling

        #region Overrides

        /// <summary>
        /// Disposes the component container only on an explicit dispose, not from a finalizer, then
        /// lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Windows Component Designer generated code

        /// <summary>
        /// Builds the controls with layout suspended so the many property changes cause one layout
        /// pass at the end. Table rows run recording 32 and 64 (rows 0–1), console (rows 2–3), then
        /// monitor (rows 4–5). The table sits inside the scrollable control docked at the top. The
        /// "MD5: " descriptions are placeholders that the description bindings overwrite.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileLocationsPageView));
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._recording32 = new Garvanex.Shell.Views.MainView.SystemUpgrade.FileLocationEntry();
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._recording64 = new Garvanex.Shell.Views.MainView.SystemUpgrade.FileLocationEntry();
            this._console32 = new Garvanex.Shell.Views.MainView.SystemUpgrade.FileLocationEntry();
            this._console64 = new Garvanex.Shell.Views.MainView.SystemUpgrade.FileLocationEntry();
            this._monitor32 = new Garvanex.Shell.Views.MainView.SystemUpgrade.FileLocationEntry();
            this._monitor64 = new Garvanex.Shell.Views.MainView.SystemUpgrade.FileLocationEntry();
            this._table.SuspendLayout();
            this._scrollable.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.OneLine;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._recording32, 0, 0);
            this._table.Controls.Add(this._recording64, 0, 1);
            this._table.Controls.Add(this._console32, 0, 2);
            this._table.Controls.Add(this._console64, 0, 3);
            this._table.Controls.Add(this._monitor32, 0, 4);
            this._table.Controls.Add(this._monitor64, 0, 5);
            this._table.Name = "_table";
            // 
            // _recording32
            // 
            resources.ApplyResources(this._recording32, "_recording32");
            this._recording32.Caption = "Recording server 32";
            this._recording32.Description = "MD5: ";
            this._recording32.Name = "_recording32";
            // 
            // _scrollable
            // 
            this._scrollable.Control = this._table;
            this._scrollable.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._scrollable.Controls.Add(this._table);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _recording64
            // 
            resources.ApplyResources(this._recording64, "_recording64");
            this._recording64.Caption = "Recording server 64";
            this._recording64.Description = "MD5: ";
            this._recording64.Name = "_recording64";
            // 
            // _console32
            // 
            resources.ApplyResources(this._console32, "_console32");
            this._console32.Caption = "[ProductNameConsole] 32";
            this._console32.Description = "MD5: ";
            this._console32.Name = "_console32";
            // 
            // _console64
            // 
            resources.ApplyResources(this._console64, "_console64");
            this._console64.Caption = "[ProductNameConsole] 64";
            this._console64.Description = "MD5: ";
            this._console64.Name = "_console64";
            // 
            // _monitor32
            // 
            resources.ApplyResources(this._monitor32, "_monitor32");
            this._monitor32.Caption = "[ProductNameMonitor] 32";
            this._monitor32.Description = "MD5: ";
            this._monitor32.Name = "_monitor32";
            // 
            // _monitor64
            // 
            resources.ApplyResources(this._monitor64, "_monitor64");
            this._monitor64.Caption = "[ProductNameMonitor] 64";
            this._monitor64.Description = "MD5: ";
            this._monitor64.Name = "_monitor64";
            // 
            // FileLocationsPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Controls.Add(this._header);
            this.Name = "FileLocationsPageView";
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
