/*
 * Shows a read-only page of six installation package entries: recording, console and monitor, each
 * in a 32 and a 64 variant. The constructor builds the controls and hooks the view model events.
 * When a view model is bound, each entry's description, edit value and visibility follow the
 * matching package data property. The Edit button runs the view model's EditCommand. Unbinding
 * clears every binding, so the next binding starts from nothing.
 */
using System;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    using Garvanex.Controls.Controls;
    using Garvanex.Infrastructure.Bindings.Commands;

    public class FileLocationsReadonlyPageView : GarvanexXtraView
    {
        #region Constructors (1) 

        public FileLocationsReadonlyPageView()
        {
            InitializeComponent();
            // The binding handler casts ViewModel to this type, so a view model that is not a
            // BaseFileLocationsPageViewModel makes that cast throw.
            ViewModelType = typeof(BaseFileLocationsPageViewModel);
            // These handlers are attached once, but binding can happen more than once; the
            // unbinding handler's Clear keeps a later binding from adding a second set on top of
            // the first.
            ViewModelBinding += FileLocationsPageView_ViewModelBinding;
            ViewModelUnbinding += FileLocationsPageView_ViewModelUnbinding;
        }

        #endregion Constructors 

        #region Methods (4) 

        private void FileLocationsPageView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = ((BaseFileLocationsPageViewModel)ViewModel);
            // A null package, or one whose Path is empty or whitespace, shows the "no file
            // selected" text; otherwise the format resource is filled with Version and Md5. For
            // example, a package whose Path is "  " still shows the no-file text, whatever its
            // Version says.
            ControlBindings.AddActionPropertyBinding(_console32, viewModel, x => x.Console32InstallationPackageData, (c, p) =>
            {
                c.Description = p == null || String.IsNullOrWhiteSpace(p.Path) ? Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected : String.Format(Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat, p.Version, p.Md5);
            });
            ControlBindings.AddActionPropertyBinding(_console64, viewModel, x => x.Console64InstallationPackageData, (c, p) =>
            {
                c.Description = p == null || String.IsNullOrWhiteSpace(p.Path) ? Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected : String.Format(Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat, p.Version, p.Md5);
            });
            ControlBindings.AddActionPropertyBinding(_monitor32, viewModel, x => x.Monitor32InstallationPackageData, (c, p) =>
            {
                c.Description = p == null || String.IsNullOrWhiteSpace(p.Path) ? Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected : String.Format(Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat, p.Version, p.Md5);
            });
            ControlBindings.AddActionPropertyBinding(_monitor64, viewModel, x => x.Monitor64InstallationPackageData, (c, p) =>
            {
                c.Description = p == null || String.IsNullOrWhiteSpace(p.Path) ? Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected : String.Format(Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat, p.Version, p.Md5);
            });
            ControlBindings.AddActionPropertyBinding(_recording32, viewModel, x => x.Recording32InstallationPackageData, (c, p) =>
            {
                c.Description = p == null || String.IsNullOrWhiteSpace(p.Path) ? Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected : String.Format(Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat, p.Version, p.Md5);
            });
            ControlBindings.AddActionPropertyBinding(_recording64, viewModel, x => x.Recording64InstallationPackageData, (c, p) =>
            {
                c.Description = p == null || String.IsNullOrWhiteSpace(p.Path) ? Properties.Resources.FileLocationsPageView_BindViewModel_No_file_selected : String.Format(Properties.Resources.FileLocationsPageView_InstallationPackageInfoFormat, p.Version, p.Md5);
            });

            // The edit box shows the raw Path, or null when there is no package, with no
            // whitespace check. So a path of "  " appears here while the description above reports
            // no file.
            ControlBindings.AddActionPropertyBinding(_console32.Edit, viewModel, x => x.Console32InstallationPackageData, (c, p) =>
            {
                c.EditValue = (p == null ? null : p.Path);
            });

            ControlBindings.AddActionPropertyBinding(_console64.Edit, viewModel, x => x.Console64InstallationPackageData, (c, p) =>
            {
                c.EditValue = (p == null ? null : p.Path);
            });

            ControlBindings.AddActionPropertyBinding(_monitor32.Edit, viewModel, x => x.Monitor32InstallationPackageData, (c, p) =>
            {
                c.EditValue = (p == null ? null : p.Path);
            });

            ControlBindings.AddActionPropertyBinding(_monitor64.Edit, viewModel, x => x.Monitor64InstallationPackageData, (c, p) =>
            {
                c.EditValue = (p == null ? null : p.Path);
            });

            ControlBindings.AddActionPropertyBinding(_recording32.Edit, viewModel, x => x.Recording32InstallationPackageData, (c, p) =>
            {
                c.EditValue = (p == null ? null : p.Path);
            });

            ControlBindings.AddActionPropertyBinding(_recording64.Edit, viewModel, x => x.Recording64InstallationPackageData, (c, p) =>
            {
                c.EditValue = (p == null ? null : p.Path);
            });

            // An entry is hidden only when its package data is null. Data with an empty path keeps
            // the entry visible and shows the no-file description.
            ControlBindings.AddOneWayBinding(_console32, x => x.Visible, viewModel, x => x.Console32InstallationPackageData, x => x != null);
            ControlBindings.AddOneWayBinding(_console64, x => x.Visible, viewModel, x => x.Console64InstallationPackageData, x => x != null);
            ControlBindings.AddOneWayBinding(_monitor32, x => x.Visible, viewModel, x => x.Monitor32InstallationPackageData, x => x != null);
            ControlBindings.AddOneWayBinding(_monitor64, x => x.Visible, viewModel, x => x.Monitor64InstallationPackageData, x => x != null);
            ControlBindings.AddOneWayBinding(_recording32, x => x.Visible, viewModel, x => x.Recording32InstallationPackageData, x => x != null);
            ControlBindings.AddOneWayBinding(_recording64, x => x.Visible, viewModel, x => x.Recording64InstallationPackageData, x => x != null);
            
            // The entries are created with ShowButtons set to false, so this command is the only
            // action these controls bind on the page.
            ControlBindings.AddCommandBinding(_edit, viewModel.EditCommand);
        }

        private void FileLocationsPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Removes all the description, edit value, visibility and command bindings added in
            // the binding handler.
            ControlBindings.Clear();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is created in InitializeComponent, so it is null only if
            // disposal runs before the constructor has finished.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a header in read-only mode, a scrollable table holding the six
        /// entries in rows 0 to 5 (recording, console, then monitor), a horizontal line, and a
        /// command bar holding the Edit button. The "MD5: " descriptions set here are only shown
        /// until binding replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileLocationsReadonlyPageView));
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this.garvanexFlowLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._edit = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._recording32 = new FileLocationEntry();
            this._recording64 = new FileLocationEntry();
            this._console32 = new FileLocationEntry();
            this._console64 = new FileLocationEntry();
            this._monitor32 = new FileLocationEntry();
            this._monitor64 = new FileLocationEntry();
            this._commandFlow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._line = new Garvanex.Controls.UserControls.GarvanexLine();
            this._header.ControlPanel.SuspendLayout();
            this._scrollable.SuspendLayout();
            this._table.SuspendLayout();
            this._commandFlow.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.ControlPanel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Controls.Add(this.garvanexFlowLayoutPanel1);
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.ReadOnly;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // garvanexFlowLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexFlowLayoutPanel1, "garvanexFlowLayoutPanel1");
            this.garvanexFlowLayoutPanel1.Name = "garvanexFlowLayoutPanel1";
            // 
            // _edit
            // 
            resources.ApplyResources(this._edit, "_edit");
            this._edit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Command;
            this._edit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Confirm;
            this._edit.Name = "_edit";
            // 
            // _scrollable
            // 
            this._scrollable.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._scrollable.Controls.Add(this._table);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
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
            this._recording32.ShowButtons = false;
            // 
            // _recording64
            // 
            resources.ApplyResources(this._recording64, "_recording64");
            this._recording64.Caption = "Recording server 64";
            this._recording64.Description = "MD5: ";
            this._recording64.Name = "_recording64";
            this._recording64.ShowButtons = false;
            // 
            // _console32
            // 
            resources.ApplyResources(this._console32, "_console32");
            this._console32.Caption = "[ProductNameConsole] 32";
            this._console32.Description = "MD5: ";
            this._console32.Name = "_console32";
            this._console32.ShowButtons = false;
            // 
            // _console64
            // 
            resources.ApplyResources(this._console64, "_console64");
            this._console64.Caption = "[ProductNameConsole] 64";
            this._console64.Description = "MD5: ";
            this._console64.Name = "_console64";
            this._console64.ShowButtons = false;
            // 
            // _monitor32
            // 
            resources.ApplyResources(this._monitor32, "_monitor32");
            this._monitor32.Caption = "[ProductNameMonitor] 32";
            this._monitor32.Description = "MD5: ";
            this._monitor32.Name = "_monitor32";
            this._monitor32.ShowButtons = false;
            // 
            // _monitor64
            // 
            resources.ApplyResources(this._monitor64, "_monitor64");
            this._monitor64.Caption = "[ProductNameMonitor] 64";
            this._monitor64.Description = "MD5: ";
            this._monitor64.Name = "_monitor64";
            this._monitor64.ShowButtons = false;
            // 
            // _commandFlow
            // 
            resources.ApplyResources(this._commandFlow, "_commandFlow");
            this._commandFlow.Controls.Add(this._edit);
            this._commandFlow.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandBarPanel;
            this._commandFlow.Name = "_commandFlow";
            // 
            // _line
            // 
            resources.ApplyResources(this._line, "_line");
            this._line.LineWidth = 1;
            this._line.Name = "_line";
            this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Controls.Add(this._line);
            this.Controls.Add(this._commandFlow);
            this.Controls.Add(this._header);
            this.Name = "FileLocationsReadonlyPageView";
            this._header.ControlPanel.ResumeLayout(false);
            this._header.ControlPanel.PerformLayout();
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._commandFlow.ResumeLayout(false);
            this._commandFlow.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods 

        #region Fields (14) 

        /// <summary>
        /// Holds designer components and is disposed together with the view in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _scrollable;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel garvanexFlowLayoutPanel1;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _edit;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _commandFlow;
        private Garvanex.Controls.UserControls.GarvanexLine _line;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        /// <summary>
        /// Each of the six entries is bound to exactly one package data property, matching by name
        /// and bitness.
        /// </summary>
        private FileLocationEntry _recording32;
        private FileLocationEntry _recording64;
        private FileLocationEntry _console32;
        private FileLocationEntry _console64;
        private FileLocationEntry _monitor32;
        private FileLocationEntry _monitor64;
        #endregion Fields 
    }
}
