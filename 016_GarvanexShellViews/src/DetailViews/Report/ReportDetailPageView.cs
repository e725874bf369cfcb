/*
 * Provides a DevExpress-based WinForms page for editing a report's settings: title, date range,
 * weekday and time-of-day filters, chart type, aggregation, value kind, summing, and automatic
 * sending with a mail server and recipient. The constructor builds the controls, prepares the
 * three lookup editors and joins the three chart check edits into one chart-type value. The
 * ViewModelBinding event delivers the page view model, whose parent ReportViewModel receives every
 * binding, both visibility rules, the field captions and the error manager. The ViewModelUnbinding
 * event empties the lookup lists and drops all bindings.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;

#endregion

namespace Garvanex.Shell.Views.DetailViews.Report
{
    public class ReportDetailPageView : GarvanexXtraView
    {

        /// <summary>
        /// Maps the bar, line and pie check edits to one nullable chart-type value, which is bound
        /// to the view model's ChartType and also controls whether _sum is shown.
        /// </summary>
        private readonly CheckEditGroup < ReportChartTypes? > _radioEditGroup;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only created by InitializeComponent, so the null check covers disposal
            // of an instance whose designer setup never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDetailPageView));
            this._weekdaysFilter = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._weekDays = new Garvanex.Controls.UserControls.WeekDayEditor();
            this._timeFilter = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._timeTo = new Garvanex.Controls.Controls.GarvanexTimeEdit();
            this._timeFrom = new Garvanex.Controls.Controls.GarvanexTimeEdit();
            this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._chartType = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this.garvanexTableLayoutPanel2 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._bar = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this._line = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this._pie = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._valueKind = new Garvanex.Controls.UserControls.GarvanexLookupEditBox2();
            this._aggregatedBy = new Garvanex.Controls.UserControls.GarvanexLookupEditBox2();
            this._sum = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._to = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._reportInterval = new Garvanex.Controls.UserControls.GarvanexLookupEditBox();
            this._mailServer = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._automatic = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this.Header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._weekdaysFilter.Panel.SuspendLayout();
            this._weekdaysFilter.SuspendLayout();
            this._timeFilter.Panel.SuspendLayout();
            this._timeFilter.SuspendLayout();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timeFrom.Properties)).BeginInit();
            this._chartType.Panel.SuspendLayout();
            this._chartType.SuspendLayout();
            this.garvanexTableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._bar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._line.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pie.Properties)).BeginInit();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._valueKind.LookUpEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._aggregatedBy.LookUpEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._sum.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._to.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mailServer.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._automatic.CheckEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _weekdaysFilter
            // 
            resources.ApplyResources(this._weekdaysFilter, "_weekdaysFilter");
            this._weekdaysFilter.Name = "_weekdaysFilter";
            // 
            // _weekdaysFilter.Panel
            // 
            resources.ApplyResources(this._weekdaysFilter.Panel, "_weekdaysFilter.Panel");
            this._weekdaysFilter.Panel.Controls.Add(this._weekDays);
            this._weekdaysFilter.Panel.Name = "Panel";
            // 
            // _weekDays
            // 
            resources.ApplyResources(this._weekDays, "_weekDays");
            this._weekDays.Name = "_weekDays";
            // 
            // _timeFilter
            // 
            resources.ApplyResources(this._timeFilter, "_timeFilter");
            this._timeFilter.Name = "_timeFilter";
            // 
            // _timeFilter.Panel
            // 
            resources.ApplyResources(this._timeFilter.Panel, "_timeFilter.Panel");
            this._timeFilter.Panel.Controls.Add(this.garvanexTableLayoutPanel1);
            this._timeFilter.Panel.Name = "Panel";
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            this.garvanexTableLayoutPanel1.Controls.Add(this._timeTo, 2, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._timeFrom, 0, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this.garvanexLabel1, 1, 0);
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            // 
            // _timeTo
            // 
            this._timeTo.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Gray;
            this._timeTo.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GrayControl;
            resources.ApplyResources(this._timeTo, "_timeTo");
            this._timeTo.Name = "_timeTo";
            this._timeTo.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_timeTo.Properties.Appearance.Font")));
            this._timeTo.Properties.Appearance.Options.UseFont = true;
            this._timeTo.Properties.AutoHeight = ((bool)(resources.GetObject("_timeTo.Properties.AutoHeight")));
            this._timeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_timeTo.Properties.Buttons"))))});
            this._timeTo.Properties.DisplayFormat.FormatString = "T";
            this._timeTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._timeTo.Properties.EditFormat.FormatString = "T";
            this._timeTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            // 
            // _timeFrom
            // 
            this._timeFrom.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Gray;
            this._timeFrom.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GrayControl;
            resources.ApplyResources(this._timeFrom, "_timeFrom");
            this._timeFrom.Name = "_timeFrom";
            this._timeFrom.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_timeFrom.Properties.Appearance.Font")));
            this._timeFrom.Properties.Appearance.Options.UseFont = true;
            this._timeFrom.Properties.AutoHeight = ((bool)(resources.GetObject("_timeFrom.Properties.AutoHeight")));
            this._timeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_timeFrom.Properties.Buttons"))))});
            this._timeFrom.Properties.DisplayFormat.FormatString = "T";
            this._timeFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._timeFrom.Properties.EditFormat.FormatString = "T";
            this._timeFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            // 
            // garvanexLabel1
            // 
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Gray;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GrayLabel;
            resources.ApplyResources(this.garvanexLabel1, "garvanexLabel1");
            this.garvanexLabel1.Name = "garvanexLabel1";
            // 
            // _chartType
            // 
            resources.ApplyResources(this._chartType, "_chartType");
            this._chartType.Name = "_chartType";
            // 
            // _chartType.Panel
            // 
            resources.ApplyResources(this._chartType.Panel, "_chartType.Panel");
            this._chartType.Panel.Controls.Add(this.garvanexTableLayoutPanel2);
            this._chartType.Panel.Name = "Panel";
            // 
            // garvanexTableLayoutPanel2
            // 
            resources.ApplyResources(this.garvanexTableLayoutPanel2, "garvanexTableLayoutPanel2");
            this.garvanexTableLayoutPanel2.Controls.Add(this._bar, 0, 0);
            this.garvanexTableLayoutPanel2.Controls.Add(this._line, 1, 0);
            this.garvanexTableLayoutPanel2.Controls.Add(this._pie, 2, 0);
            this.garvanexTableLayoutPanel2.Name = "garvanexTableLayoutPanel2";
            // 
            // _bar
            // 
            this._bar.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Gray;
            this._bar.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GrayLabel;
            resources.ApplyResources(this._bar, "_bar");
            this._bar.Name = "_bar";
            this._bar.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._bar.Properties.AutoHeight = ((bool)(resources.GetObject("_bar.Properties.AutoHeight")));
            this._bar.Properties.AutoWidth = true;
            this._bar.Properties.Caption = resources.GetString("_bar.Properties.Caption");
            this._bar.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            // 
            // _line
            // 
            this._line.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Gray;
            this._line.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GrayLabel;
            resources.ApplyResources(this._line, "_line");
            this._line.Name = "_line";
            this._line.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._line.Properties.AutoHeight = ((bool)(resources.GetObject("_line.Properties.AutoHeight")));
            this._line.Properties.AutoWidth = true;
            this._line.Properties.Caption = resources.GetString("_line.Properties.Caption");
            this._line.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            // 
            // _pie
            // 
            this._pie.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Gray;
            this._pie.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GrayLabel;
            resources.ApplyResources(this._pie, "_pie");
            this._pie.Name = "_pie";
            this._pie.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._pie.Properties.AutoHeight = ((bool)(resources.GetObject("_pie.Properties.AutoHeight")));
            this._pie.Properties.AutoWidth = true;
            this._pie.Properties.Caption = resources.GetString("_pie.Properties.Caption");
            this._pie.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            // 
            // _container
            // 
            this._container.Control = this._table;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._container.Controls.Add(this._table);
            resources.ApplyResources(this._container, "_container");
            this._container.Name = "_container";
            this._container.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._valueKind, 0, 6);
            this._table.Controls.Add(this._chartType, 0, 4);
            this._table.Controls.Add(this._aggregatedBy, 0, 5);
            this._table.Controls.Add(this._sum, 0, 7);
            this._table.Controls.Add(this._to, 0, 10);
            this._table.Controls.Add(this._reportInterval, 0, 1);
            this._table.Controls.Add(this._mailServer, 0, 9);
            this._table.Controls.Add(this._title, 0, 0);
            this._table.Controls.Add(this._weekdaysFilter, 0, 2);
            this._table.Controls.Add(this._timeFilter, 0, 3);
            this._table.Controls.Add(this._automatic, 0, 8);
            this._table.Name = "_table";
            // 
            // _valueKind
            // 
            resources.ApplyResources(this._valueKind, "_valueKind");
            this._valueKind.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._valueKind.LookUpEditProperties.AutoHeight = ((bool)(resources.GetObject("_valueKind.LookUpEditProperties.AutoHeight")));
            this._valueKind.LookUpEditProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_valueKind.LookUpEditProperties.Buttons"))))});
            this._valueKind.Name = "_valueKind";
            // 
            // _aggregatedBy
            // 
            resources.ApplyResources(this._aggregatedBy, "_aggregatedBy");
            this._aggregatedBy.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._aggregatedBy.LookUpEditProperties.AutoHeight = ((bool)(resources.GetObject("_aggregatedBy.LookUpEditProperties.AutoHeight")));
            this._aggregatedBy.LookUpEditProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_aggregatedBy.LookUpEditProperties.Buttons"))))});
            this._aggregatedBy.Name = "_aggregatedBy";
            // 
            // _sum
            // 
            this._sum.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_sum.Appearance.BackColor")));
            this._sum.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._sum, "_sum");
            this._sum.Checked = false;
            this._sum.CheckEditProperties.AutoHeight = ((bool)(resources.GetObject("_sum.CheckEditProperties.AutoHeight")));
            this._sum.CheckEditProperties.AutoWidth = true;
            this._sum.CheckEditProperties.Caption = resources.GetString("_sum.CheckEditProperties.Caption");
            this._sum.CheckEditProperties.FullFocusRect = true;
            this._sum.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.RadioGlyph;
            this._sum.IsDescriptionVisible = true;
            this._sum.Name = "_sum";
            // 
            // _to
            // 
            resources.ApplyResources(this._to, "_to");
            this._to.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._to.Name = "_to";
            // 
            // _reportInterval
            // 
            resources.ApplyResources(this._reportInterval, "_reportInterval");
            this._reportInterval.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._reportInterval.Name = "_reportInterval";
            // 
            // _mailServer
            // 
            resources.ApplyResources(this._mailServer, "_mailServer");
            this._mailServer.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._mailServer.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            // 
            // _mailServer.IconTextEditProperties
            // 
            this._mailServer.IconTextEditProperties.Image = null;
            this._mailServer.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._mailServer.IconTextEditProperties.ReadOnly = true;
            this._mailServer.IsButtonVisible = true;
            this._mailServer.Name = "_mailServer";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _automatic
            // 
            this._automatic.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_automatic.Appearance.BackColor")));
            this._automatic.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._automatic, "_automatic");
            this._automatic.Checked = false;
            this._automatic.CheckEditProperties.AutoHeight = ((bool)(resources.GetObject("_automatic.CheckEditProperties.AutoHeight")));
            this._automatic.CheckEditProperties.AutoWidth = true;
            this._automatic.CheckEditProperties.Caption = resources.GetString("_automatic.CheckEditProperties.Caption");
            this._automatic.CheckEditProperties.FullFocusRect = true;
            this._automatic.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.RadioGlyph;
            this._automatic.IsDescriptionVisible = true;
            this._automatic.Name = "_automatic";
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            // 
            // Header.Panel
            // 
            resources.ApplyResources(this.Header.ControlPanel, "Header.Panel");
            this.Header.ControlPanel.Name = "Panel";
            this.Header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Standard;
            this.Header.IsFormHeader = true;
            this.Header.Name = "Header";
            // 
            // ReportDetailPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Controls.Add(this.Header);
            this.Name = "ReportDetailPageView";
            this._weekdaysFilter.Panel.ResumeLayout(false);
            this._weekdaysFilter.Panel.PerformLayout();
            this._weekdaysFilter.ResumeLayout(false);
            this._weekdaysFilter.PerformLayout();
            this._timeFilter.Panel.ResumeLayout(false);
            this._timeFilter.Panel.PerformLayout();
            this._timeFilter.ResumeLayout(false);
            this._timeFilter.PerformLayout();
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timeFrom.Properties)).EndInit();
            this._chartType.Panel.ResumeLayout(false);
            this._chartType.Panel.PerformLayout();
            this._chartType.ResumeLayout(false);
            this._chartType.PerformLayout();
            this.garvanexTableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._bar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._line.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pie.Properties)).EndInit();
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._valueKind.LookUpEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._aggregatedBy.LookUpEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._sum.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._to.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mailServer.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._automatic.CheckEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GarvanexScrollableControl _container;
        /// <summary>
        /// Grid column 0 holds one field per row: title 0, interval 1, weekdays 2, time range 3,
        /// chart type 4, aggregation 5, value kind 6, sum 7, automatic 8, mail server 9, recipient
        /// 10.
        /// </summary>
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _mailServer;
        private Garvanex.Controls.UserControls.GarvanexTextBox _title;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox _reportInterval;
        private Garvanex.Controls.UserControls.GarvanexWrapper _weekdaysFilter;
        private Garvanex.Controls.UserControls.WeekDayEditor _weekDays;
        private Garvanex.Controls.UserControls.GarvanexWrapper _timeFilter;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        private Garvanex.Controls.Controls.GarvanexTimeEdit _timeTo;
        private Garvanex.Controls.Controls.GarvanexTimeEdit _timeFrom;
        private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel1;
        private Garvanex.Controls.UserControls.GarvanexTextBox _to;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _automatic;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox2 _valueKind;
        private Garvanex.Controls.UserControls.GarvanexWrapper _chartType;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel2;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _bar;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _line;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _pie;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox2 _aggregatedBy;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _sum;
        public Garvanex.Controls.UserControls.GarvanexViewHeaderControl Header;

        public ReportDetailPageView()
        {
            InitializeComponent();
            // OnViewModelBinding casts ViewModel to this type before taking its ParentViewModel,
            // so both must match for the binding to succeed.
            ViewModelType = typeof(GarvanexPageViewModel);
            ViewModelBinding += OnViewModelBinding;
            ViewModelUnbinding += ReportDetailPageView_ViewModelUnbinding;
            // The interval, aggregation and value-kind lookups receive the same four settings;
            // their item lists are only assigned once a view model is bound.
            _reportInterval.LookUpEdit.Properties.DefaultUi();
            _reportInterval.LookUpEdit.Properties.FormatForLookupEntry();
            _reportInterval.LookUpEdit.HandleEmptyText = true;
            _reportInterval.LookUpEdit.HandleNotInList = true;
            // Collection initializer pairs each check edit with the chart type it represents.
            _radioEditGroup = new CheckEditGroup<ReportChartTypes?>
            {
                { _bar, ReportChartTypes.Bar },
                { _line, ReportChartTypes.Line },
                { _pie, ReportChartTypes.Pie },
            };
            _aggregatedBy.LookUpEdit.Properties.DefaultUi();
            _aggregatedBy.LookUpEdit.Properties.FormatForLookupEntry();
            _aggregatedBy.LookUpEdit.HandleEmptyText = true;
            _aggregatedBy.LookUpEdit.HandleNotInList = true;

            _valueKind.LookUpEdit.Properties.DefaultUi();
            _valueKind.LookUpEdit.Properties.FormatForLookupEntry();
            _valueKind.LookUpEdit.HandleEmptyText = true;
            _valueKind.LookUpEdit.HandleNotInList = true;
        }

        private void OnViewModelBinding(object sender, EventArgs e)
        {
            // Throws InvalidCastException if the parent view model is not a ReportViewModel; every
            // binding below targets this vm.
            var vm = (ReportViewModel) ( (GarvanexPageViewModel) ViewModel).ParentViewModel;

            // Each lookup lists enum values as entries formatted by their display names and is
            // filled before its EditValue is bound.
            _reportInterval.LookUpEdit.Properties.DataSource = vm.ReportDateRanges.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
            ControlBindings.AddBinding(_title.TextEdit, i => i.EditValue, vm, x => x.Title);
            ControlBindings.AddBinding(_reportInterval.LookUpEdit, i => i.EditValue, vm, x => x.DateRange);

            // The view model holds a time of day as a TimeSpan and the editor holds a DateTime.
            // For 08:30 (306,000,000,000 ticks), new DateTime(ticks) yields 08:30 on the first day
            // of year 1, and TimeOfDay turns the edited value back into 08:30, dropping any date
            // part.
            ControlBindings.AddBinding(_timeFrom, i => i.EditValue, vm, x => x.TimeFrom, x => new DateTime(x.Ticks), x => x.TimeOfDay);
            ControlBindings.AddBinding(_timeTo, i => i.EditValue, vm, x => x.TimeTo, x => new DateTime(x.Ticks), x => x.TimeOfDay);

            ControlBindings.AddBinding(_weekDays, i => i.WeekDays, vm, x => x.WeekDays);

            _aggregatedBy.LookUpEdit.Properties.DataSource = vm.AggregationKinds.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
            _valueKind.LookUpEdit.Properties.DataSource = vm.ValueTypes.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);

            ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, i => i.Value, vm, x => x.ChartType); 
            // Reruns whenever the group's Value changes.
            ControlBindings.AddActionBinding(_sum, _radioEditGroup, i => i.Value, (box, edits)=>
            {
                // _sum stays visible for bar, line or no selection and is hidden only while Pie is
                // chosen.
                box.Visible = edits.Value != ReportChartTypes.Pie || edits.Value == null;
            });
            ControlBindings.AddBinding(_aggregatedBy.LookUpEdit, i => i.EditValue, vm, x => x.AggregationKind);
            ControlBindings.AddBinding(_valueKind.LookUpEdit, i => i.EditValue, vm, x => x.ValueType);
            ControlBindings.AddBinding(_sum.CheckEdit, i => i.EditValue, vm, x => x.SumCounters);


            ControlBindings.AddBinding(_automatic.CheckEdit, i => i.EditValue, vm, x => x.IsAutomatic);
            // The editor is read-only from the designer, so a server is picked only through the
            // button bound to SelectServerIdCommand; the text and image come from separate
            // MailServerId members.
            ControlBindings.AddBinding(_mailServer.GarvanexIconTextEditButton.IconTextEdit, i => i.EditValue, vm, x => x.MailServerId.Text);
            ControlBindings.AddBinding(_mailServer.GarvanexIconTextEditButton.IconTextEdit, i => i.Image, vm, x => x.MailServerId.Image);
            ControlBindings.AddCommandBinding(_mailServer.GarvanexIconTextEditButton.SimpleButton, vm.SelectServerIdCommand);

            ControlBindings.AddBinding(_to.TextEdit, i => i.EditValue, vm, x => x.SendTo);

            // Mail server and recipient fields are visible only while IsAutomatic is true.
            ControlBindings.AddActionBinding(this, vm, x => x.IsAutomatic, (c, model) =>
            {
                c._mailServer.Visible = model.IsAutomatic;
                c._to.Visible = model.IsAutomatic;
            });

            // Maps view model property names to the captions shown on screen; only Title and
            // SendTo have entries here, and the mail server's text gets its own map on
            // MailServerId.
            vm.FieldNames = new Dictionary<string, string>
            {
                { ReflectionHelpers.GetPropertyName<ReportViewModel, string>(x=>x.Title), _title.Caption},
                { ReflectionHelpers.GetPropertyName<ReportViewModel, string>(x=>x.SendTo), _to.Caption}
            };
            vm.MailServerId.FieldNames = new Dictionary<string, string>
            {
                { ReflectionHelpers.GetPropertyName<ImageTextProperty,string>(x => x.Text) , _mailServer.Caption}
            };

            // Registered after all bindings, with the bound view model as its data source, and
            // held in ControlBindings.
            ControlBindings.Register(new DxPropertyErrorManager(this)
            {
                DataSource = vm
            });
        }

        /// <summary>
        /// Clearing the lookup lists and every binding lets the next ViewModelBinding start from an
        /// empty set instead of adding bindings on top of the old ones.
        /// </summary>
        private void ReportDetailPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _reportInterval.LookUpEdit.Properties.DataSource = null;
            _aggregatedBy.LookUpEdit.Properties.DataSource = null;
            _valueKind.LookUpEdit.Properties.DataSource = null;
            ControlBindings.Clear();
        }
    }
}
