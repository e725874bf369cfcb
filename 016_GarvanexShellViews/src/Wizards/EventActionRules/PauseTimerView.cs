/*
 * Dialog page for a pause timer that edits a pause time and a pause mode bound to a
 * PauseTimerViewModel. The time editor shows only minutes and seconds. Each change to its text
 * re-parses the value, and the pause mode controls are enabled only when the time is not zero. The
 * view model is created in the constructor. The radio list is filled from the pause mode lookup
 * and the bindings are made in OnLoad, so they exist only after the control loads.
 */
namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Forms;

    using Garvanex.Controls.Controls;
    using Garvanex.Controls.Layouts;
    using Garvanex.Controls.UserControls;
    using static Garvanex.Controls.UiGlobals;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;

    /// <summary>
    /// Represents a view for pause timer wizard page.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2215:Dispose methods should call base class dispose", Justification = "Statement in Dispose method is located outside of methods which never return control to caller.")]
    public class PauseTimerView : DialogControlBase, IDialogView, IView
    {
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private GarvanexViewHeaderControl _header;
        private GarvanexScrollableControl _scrollable;
        private GarvanexTableLayoutPanel _table;
        private GarvanexDateTime1 _time;
        private GarvanexLabel _pauseModeLabel;
        private GarvanexLine _pauseModeLine;
        private GarvanexRadioList _pauseMode;
        private GarvanexTableLayoutPanel _garvanexTableLayoutPanel1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PauseTimerView"/> class.
        /// </summary>
        public PauseTimerView()
        {
            // Runs first because the handlers and settings below use _time, which is created here.
            this.InitializeComponent();
            _time.DateTimeEdit.TimeEdit.MaskBox.TextChanged += MaskBox_TextChanged;
            // Called once directly so the pause mode controls start in the correct enabled state
            // before the user types anything.
            MaskBox_TextChanged(_time.DateTimeEdit.TimeEdit.MaskBox, EventArgs.Empty);
            // The quoted '00' is a literal, so hours are always shown as 00 and only minutes and
            // seconds can be edited. The same string is used as the parse format in
            // MaskBox_TextChanged.
            _time.DateTimeEdit.TimeEdit.Properties.EditMask = "'00':mm:ss";
            ViewModel = new PauseTimerViewModel();
        }

        /// <summary>
        /// Gets ViewModel.
        /// </summary>
        public PauseTimerViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets or sets ViewModel.
        /// </summary>
        object IView.ViewModel
        {
            get
            {
                return ViewModel;
            }

            // Assignments through IView are ignored, so the view model cannot be replaced through
            // this interface.
            set
            {
            }
        }

        /// <summary>
        /// Gets DialogViewModel.
        /// </summary>
        IDialogViewModel IDialogView.DialogViewModel
        {
            get
            {
                return ViewModel;
            }
        }

        /// <summary>
        /// Gets AcceptButton.
        /// </summary>
        IButtonControl IDialogView.AcceptButton
        {
            get
            {
                // Both buttons are reported as null through IDialogView.
                return null;
            }
        }

        /// <summary>
        /// Gets CancelButton.
        /// </summary>
        IButtonControl IDialogView.CancelButton
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Appends component initialization on load operations.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The lookup items are set before BindViewModel runs, so SelectedValue is bound
            // against them rather than the single placeholder item added in InitializeComponent.
            _pauseMode.SetData(Globals.Lookups.EventActionRulePauseModes);

            this.BindViewModel();
        }

        ////========================================================================================
        //// METHODS
        ////========================================================================================
        #region Methods 

        //----------------------------------------------------------------------------------------
        // Method: BindViewModel
        //
        /// <summary>
        /// Binds all UI elements to view model.
        /// </summary>
        private void BindViewModel()
        {
            // Both buttons are bound with the AlwaysEnabled option.
            ControlBindings.AddCommandBinding(_okButton, ViewModel.OkCommand, BindingOptions.AlwaysEnabled, null);
            ControlBindings.AddCommandBinding(_cancelButton, ViewModel.CancelCommand, BindingOptions.AlwaysEnabled, null);

            // OnPropertyChanged pushes each edit to the view model at once instead of waiting for
            // validation.
            ControlBindings.AddBinding(_time.DateTimeEdit, x => x.DateTime, ViewModel, x => x.PauseTime, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_pauseMode, x => x.SelectedValue, ViewModel, x => x.PauseMode, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void MaskBox_TextChanged(object sender, EventArgs e)
        {
            DateTime data;

            // Example: the text "00:00:00" parses with all parts zero, so isTimeSpecified is
            // false. The text "00:05:00" has Minute 5, so it is true. Text that does not match the
            // format also gives false.
            bool isTimeSpecified = DateTime.TryParseExact(
                _time.DateTimeEdit.TimeEdit.MaskBox.MaskBoxText,
                _time.DateTimeEdit.TimeEdit.Properties.EditMask,
                new DateTimeFormatInfo(),
                DateTimeStyles.None,
                out data) && (data.Hour != 0 || data.Minute != 0 || data.Second != 0);

            // The label and line follow the radio list's state, so the whole pause mode group is
            // enabled or disabled together.
            _pauseMode.Enabled = isTimeSpecified;
            _pauseModeLabel.Enabled = isTimeSpecified;
            _pauseModeLine.Enabled = isTimeSpecified;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c>if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed here. The base call always runs, whether disposing is
            // true or false.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garvanex.Shell.Views.Wizards.EventActionRules.PauseTimerView));
            Garvanex.Controls.UserControls.RadioListItem radioListItem1 = new Garvanex.Controls.UserControls.RadioListItem();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._time = new Garvanex.Controls.UserControls.GarvanexDateTime1();
            this._pauseModeLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._pauseModeLine = new Garvanex.Controls.UserControls.GarvanexLine();
            this._pauseMode = new Garvanex.Controls.UserControls.GarvanexRadioList();
            this._garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.Panel.SuspendLayout();
            this._scrollable.SuspendLayout();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this._scrollable);
            this.Panel.Controls.Add(this._header);
            resources.ApplyResources(this.Panel, "Panel");
            // 
            // LeftCommandPanel
            // 
            resources.ApplyResources(this.LeftCommandPanel, "LeftCommandPanel");
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.TitleAndImage;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _scrollable
            // 
            this._scrollable.Controls.Add(this._table);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Control = this._table;
            this._scrollable.ControlDockStyle = System.Windows.Forms.DockStyle.None;
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._time, 0, 0);
            this._table.Controls.Add(this._pauseModeLabel, 0, 1);
            this._table.Controls.Add(this._pauseModeLine, 0, 2);
            this._table.Controls.Add(this._pauseMode, 0, 3);
            this._table.Name = "_table";
            // 
            // _time
            // 
            resources.ApplyResources(this._time, "_time");
            this._time.IsDateVisible = false;
            this._time.Name = "_time";
            // 
            // _pauseModeLabel
            // 
            resources.ApplyResources(this._pauseModeLabel, "_pauseModeLabel");
            this._pauseModeLabel.Name = "_pauseModeLabel";
            // 
            // _pauseModeLine
            // 
            resources.ApplyResources(this._pauseModeLine, "_pauseModeLine");
            this._pauseModeLine.LineWidth = 1;
            this._pauseModeLine.Name = "_pauseModeLine";
            this._pauseModeLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // _pauseMode
            // 
            resources.ApplyResources(this._pauseMode, "_pauseMode");
            radioListItem1.Description = "Item 1 Description";
            radioListItem1.Key = 1;
            radioListItem1.Text = "Item 1";
            this._pauseMode.Items.Add(radioListItem1);
            this._pauseMode.Name = "_pauseMode";
            this._pauseMode.SelectedValue = 1;
            // 
            // _garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(this._garvanexTableLayoutPanel1, "_garvanexTableLayoutPanel1");
            this._garvanexTableLayoutPanel1.Name = "_garvanexTableLayoutPanel1";
            // 
            // PauseTimerView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PauseTimerView";
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
