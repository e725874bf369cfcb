/*
 * Builds the detail page for configuring a data source profile. It offers encoding and line-ending
 * pickers, a read-only rich text preview of the loaded data, load, save, clear, stop and test
 * buttons, and a mappings view. The constructor only prepares controls, because no model exists
 * yet. All model wiring happens in the ViewModelBinding handler, which binds buttons and editors
 * to the model's commands and properties and creates a RichTextBindingHelper. That helper copies
 * the editor's Text into the preview and paints translucent highlights over every occurrence of
 * the pre-processing and post-processing rule texts. The current preview selection is kept in
 * _selectionProperty, which feeds the transaction start and end menu commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using CentralServer;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Menu;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class DataSourceProfileConfigurationPageView : DetailPageView
    {
        /// <summary>
        /// Holds the preview's current selection text. It is refreshed on every SelectionChanged
        /// and is the parameter passed to the transaction start and end commands.
        /// </summary>
        private readonly ObservableProperty _selectionProperty;
        /// <summary>
        /// Both menu items are created once per view, bound on each model binding, and inserted at
        /// the top of that binding's helper menu.
        /// </summary>
        private readonly DXMenuItem _transactionEndDxMenuItem;
        private readonly DXMenuItem _transactionStartDxMenuItem;
        private System.ComponentModel.IContainer components;
        private GarvanexSplitContainer garvanexSplitContainer1;
        private GarvanexSplitContainer _topContaner;
        private GarvanexPanel garvanexPanel1;
        private GarvanexRichEditViewerControl _richEdit;
        private GarvanexSplitterControl garvanexSplitterControl2;
        private GarvanexScrollableControl garvanexScrollableControl3;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _loadButtonsTable;
        private GarvanexSimpleButton _test;
        private GarvanexSimpleButton _clear;
        private GarvanexSimpleButton _stop;
        private GarvanexSimpleButton _loadFromFile;
        private GarvanexSimpleButton _loadFromDataSource;
        private MappingsView _mappingsView;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _parametersTable;
        private GarvanexLookupEdit _encoding;
        private GarvanexLabel _lineEndingCaption;
        private GarvanexLabel _lineEndingDescription;
        private GarvanexLookupEdit _lineEnding;
        private GarvanexSimpleButton _detectLineEnding;
        private GarvanexLabel _encodingCaption;
        private GarvanexLabel _encodingDescription;
        private GarvanexMemoEdit _customLineEnding;
        private GarvanexSimpleButton _saveToFile;

        public DataSourceProfileConfigurationPageView()
        {
            InitializeComponent();
            // Seeded with the current selection so the property has a value before the first
            // SelectionChanged fires.
            _selectionProperty = new ObservableProperty {Value = _richEdit.GetSelectionText()};
            _richEdit.SelectionChanged += (c, ee) => _selectionProperty.Value = _richEdit.GetSelectionText();
            _transactionStartDxMenuItem = new DXMenuItem("Transaction start");
            _transactionEndDxMenuItem = new DXMenuItem("Transaction end");

            ViewModelType = typeof(DataSourceProfileConfigurationViewModel);
            // No model exists at construction, so everything that needs one is done in these
            // handlers.
            ViewModelBinding += DeviceDetailView_ViewModelBinding;
            ViewModelUnbinding += DataSourceProfileConfigurationPageView_ViewModelUnbinding;
            // The lookup shows the DisplayName column and stores the chosen EncodingInfo's
            // CodePage integer as EditValue, which is later bound to DataProfileEditor.CodePage.
            _encoding.Properties.Columns.Clear();
            _encoding.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName"));
            _encoding.Properties.DisplayMember = "DisplayName";
            _encoding.Properties.ValueMember = "CodePage";
            LookupHelpers.DefaultUi(_encoding.Properties);

            _encoding.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoFilter;
            _encoding.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            _encoding.Properties.UseCustomDataAdapterFilter = true;
            // Lists every encoding the runtime reports; a search mode of AutoFilter lets the user
            // type to narrow the list.
            _encoding.Properties.DataSource = new List<EncodingInfo>(Encoding.GetEncodings());
            // The line-ending list comes from the model, so its DataSource is assigned only at
            // binding time.
            LookupHelpers.FormatForLookupEntry(_lineEnding.Properties);
            LookupHelpers.DefaultUi(_lineEnding.Properties);
            _lineEnding.EditValueChanged += _lineEnding_EditValueChanged;
            // Caps the parameter column at padding plus the encoding box's maximum width and
            // margins plus the detect button's width and margins. For example, 6 + 300 + 6 + 75 +
            // 6 gives 393. A height of 0 leaves the height unbounded.
            _parametersTable.MaximumSize = new Size(_parametersTable.Padding.Horizontal + 
                _encoding.MaximumSize.Width +  _encoding.Margin.Horizontal +
                _detectLineEnding.Width + _detectLineEnding.Margin.Horizontal, 0);
            // Dragging left is limited by this minimum, and dragging right by the SplitterMoving
            // handler below.
            _topContaner.Panel1.MinSize = _parametersTable.MinimumSize.Width;
            _topContaner.SplitterMoving += _topContaner_SplitterMoving;
            // Starts the splitter at the widest position that SplitterMoving allows.
            _topContaner.SplitterPosition = _parametersTable.MaximumSize.Width;
        }

        /// <summary>
        /// The custom line-ending memo is visible only while the selected value is not one of
        /// DataProfileEditor.BuiltInLineEndings.
        /// </summary>
        private void _lineEnding_EditValueChanged(object sender, EventArgs e)
        {
            _customLineEnding.Visible = !DataProfileEditor.BuiltInLineEndings.Contains(_lineEnding.EditValue);
        }

        private void _topContaner_SplitterMoving(object sender, SplitMovingEventArgs e)
        {
            // Cancels any drag that would widen the left panel past the parameter table's maximum
            // width.
            if (e.CurrentPosition > _parametersTable.MaximumSize.Width)
                e.Cancel = true;
        }

        private void DataSourceProfileConfigurationPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Detaches the mappings view from the outgoing model's mappings view model, which was
            // set in the binding handler.
            _mappingsView.ViewModel = null;
        }

        private void DeviceDetailView_ViewModelBinding(object sender, EventArgs e)
        {
            // Empties the preview before the helper below writes the new model's text.
            _richEdit.Document.Text = string.Empty;
            // ViewModel must be the type set in ViewModelType; any other type makes this cast
            // throw InvalidCastException.
            var model = ((DataSourceProfileConfigurationViewModel) ViewModel);
            // Assigned before the EditValue binding to LineEndingType further down.
            _lineEnding.Properties.DataSource = model.DataProfileEditor.LineEndings;
            ControlBindings.AddCommandBinding(
                _loadFromDataSource,
                model.LoadFromDataProfileCommand,
                BindingOptions.LocalMarshalling);

            ControlBindings.AddCommandBinding(
                _saveToFile,
                model.SaveToFileCommand,
                BindingOptions.LocalMarshalling);

            ControlBindings.AddCommandBinding(
                _loadFromFile,
                model.LoadFromFileCommand,
                BindingOptions.LocalMarshalling);

            ControlBindings.AddCommandBinding(
                _clear,
                model.ClearCommand,
                BindingOptions.LocalMarshalling);

            ControlBindings.AddCommandBinding(
                _stop,
                model.StopCommand,
                BindingOptions.LocalMarshalling);

            ControlBindings.AddCommandBinding(
                _test,
                model.TestCommand,
                BindingOptions.LocalMarshalling);

            // The encoding lookup's EditValue is a code page number, matching ValueMember
            // "CodePage" set in the constructor.
            ControlBindings.AddBinding(
                _encoding,
                x => x.EditValue,
                model,
                x => x.DataProfileEditor.CodePage);

            ControlBindings.AddBinding(
                _lineEnding,
                x => x.EditValue,
                model,
                x => x.DataProfileEditor.LineEndingType);

            ControlBindings.AddBinding(
                _customLineEnding,
                x => x.EditValue,
                model,
                x => x.DataProfileEditor.CustomLineEnding);

            ControlBindings.AddCommandBinding(
                _detectLineEnding,
                model.DataProfileEditor.DetectLineEndingCommand,
                BindingOptions.LocalMarshalling);

            // Each menu item runs its command with the text currently held by _selectionProperty,
            // so the selected preview text becomes the transaction start or end marker.
            ControlBindings.AddParameterizedCommandBinding(
                _transactionStartDxMenuItem,
                model.DataProfileEditor.SetTransactionStartCommand,
                BindingOptions.LocalMarshalling, 
                _selectionProperty);

            ControlBindings.AddParameterizedCommandBinding(
                _transactionEndDxMenuItem,
                model.DataProfileEditor.SetTransactionEndCommand,
                BindingOptions.LocalMarshalling,
                _selectionProperty);

            // The helper loads the model's text into the preview and subscribes to model and
            // control events. Its Menu replaces the preview's context menu. Inserting at index 0
            // and 1 puts the two transaction items above the helper's own "Auto scroll" item.
            var richTextBindingHelper = new RichTextBindingHelper(_richEdit, model);
            richTextBindingHelper.Menu.Items.Insert(0, _transactionStartDxMenuItem);
            richTextBindingHelper.Menu.Items.Insert(1, _transactionEndDxMenuItem);
            ControlBindings.Register(richTextBindingHelper);

            // Maps DataProfileEditor property names to on-screen captions. The names come from
            // lambdas, so the keys follow the properties if they are renamed. Both line-ending
            // properties share the line-ending caption.
            model.DataProfileEditor.FieldNames = new Dictionary<string, string>
            {
                {ReflectionHelpers.GetPropertyName<DataProfileEditor, int>(x => x.CodePage), _encodingCaption.Text},
                {ReflectionHelpers.GetPropertyName<DataProfileEditor, string>(x => x.LineEndingType), _lineEndingCaption.Text},
                {ReflectionHelpers.GetPropertyName<DataProfileEditor, string>(x => x.CustomLineEnding), _lineEndingCaption.Text}
            };

            // Cleared again in the unbinding handler.
            _mappingsView.ViewModel = model.DataProfileEditor.MappingsViewModel;
            // Watches the whole view model for property errors and is registered with
            // ControlBindings alongside the other bindings.
            var propertyErrorManager = new DxPropertyErrorManager(this) {DataSource = ViewModel};
            ControlBindings.Register(propertyErrorManager);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds the control tree: a vertical split whose top half holds the parameter table on
        /// the left and the preview plus its button column on the right, with the mappings view in
        /// the bottom half. Sizes and texts come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceProfileConfigurationPageView));
            this.garvanexSplitContainer1 = new Garvanex.Controls.Controls.GarvanexSplitContainer();
            this._topContaner = new Garvanex.Controls.Controls.GarvanexSplitContainer();
            this._parametersTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._encoding = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            this._lineEndingCaption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._lineEndingDescription = new Garvanex.Controls.Controls.GarvanexLabel();
            this._lineEnding = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            this._detectLineEnding = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._encodingCaption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._encodingDescription = new Garvanex.Controls.Controls.GarvanexLabel();
            this._customLineEnding = new Garvanex.Controls.Controls.GarvanexMemoEdit();
            this.garvanexPanel1 = new Garvanex.Controls.Controls.GarvanexPanel();
            this._richEdit = new Garvanex.Controls.Controls.GarvanexRichEditViewerControl();
            this.garvanexSplitterControl2 = new Garvanex.Controls.Controls.GarvanexSplitterControl();
            this.garvanexScrollableControl3 = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._loadButtonsTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._saveToFile = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._test = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._clear = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._stop = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._loadFromFile = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._loadFromDataSource = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._mappingsView = new Garvanex.Shell.Views.DetailViews.DataSourceProfile.MappingsView();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer1)).BeginInit();
            this.garvanexSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._topContaner)).BeginInit();
            this._topContaner.SuspendLayout();
            this._parametersTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._encoding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._lineEnding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._customLineEnding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexPanel1)).BeginInit();
            this.garvanexPanel1.SuspendLayout();
            this.garvanexScrollableControl3.SuspendLayout();
            this._loadButtonsTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // Header
            // 
            this.Header.CausesValidation = false;
            resources.ApplyResources(this.Header, "Header");
            // 
            // garvanexSplitContainer1
            // 
            resources.ApplyResources(this.garvanexSplitContainer1, "garvanexSplitContainer1");
            this.garvanexSplitContainer1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.garvanexSplitContainer1.Horizontal = false;
            this.garvanexSplitContainer1.Name = "garvanexSplitContainer1";
            // 
            // garvanexSplitContainer1.Panel1
            // 
            this.garvanexSplitContainer1.Panel1.Controls.Add(this._topContaner);
            resources.ApplyResources(this.garvanexSplitContainer1.Panel1, "garvanexSplitContainer1.Panel1");
            // 
            // garvanexSplitContainer1.Panel2
            // 
            this.garvanexSplitContainer1.Panel2.Controls.Add(this._mappingsView);
            resources.ApplyResources(this.garvanexSplitContainer1.Panel2, "garvanexSplitContainer1.Panel2");
            this.garvanexSplitContainer1.SplitterPosition = 330;
            // 
            // _topContaner
            // 
            resources.ApplyResources(this._topContaner, "_topContaner");
            this._topContaner.Name = "_topContaner";
            // 
            // _topContaner.Panel1
            // 
            resources.ApplyResources(this._topContaner.Panel1, "_topContaner.Panel1");
            this._topContaner.Panel1.Controls.Add(this._parametersTable);
            this._topContaner.Panel2.Controls.Add(this.garvanexPanel1);
            resources.ApplyResources(this._topContaner.Panel2, "_topContaner.Panel2");
            this._topContaner.SplitterPosition = 250;
            // 
            // _parametersTable
            // 
            resources.ApplyResources(this._parametersTable, "_parametersTable");
            this._parametersTable.CausesValidation = false;
            this._parametersTable.Controls.Add(this._encoding, 0, 1);
            this._parametersTable.Controls.Add(this._lineEndingCaption, 0, 3);
            this._parametersTable.Controls.Add(this._lineEndingDescription, 0, 6);
            this._parametersTable.Controls.Add(this._lineEnding, 0, 4);
            this._parametersTable.Controls.Add(this._detectLineEnding, 1, 4);
            this._parametersTable.Controls.Add(this._encodingCaption, 0, 0);
            this._parametersTable.Controls.Add(this._encodingDescription, 0, 2);
            this._parametersTable.Controls.Add(this._customLineEnding, 0, 5);
            this._parametersTable.Name = "_parametersTable";
            // 
            // _encoding
            // 
            this._encoding.CausesValidation = false;
            this._encoding.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Input;
            this._encoding.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThickBorder;
            resources.ApplyResources(this._encoding, "_encoding");
            this._encoding.Name = "_encoding";
            this._encoding.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("_encoding.Properties.Buttons"))});
            // 
            // _lineEndingCaption
            // 
            this._lineEndingCaption.CausesValidation = false;
            this._parametersTable.SetColumnSpan(this._lineEndingCaption, 2);
            this._lineEndingCaption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this._lineEndingCaption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Nada;
            resources.ApplyResources(this._lineEndingCaption, "_lineEndingCaption");
            this._lineEndingCaption.Name = "_lineEndingCaption";
            // 
            // _lineEndingDescription
            // 
            this._lineEndingDescription.CausesValidation = false;
            this._parametersTable.SetColumnSpan(this._lineEndingDescription, 2);
            this._lineEndingDescription.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SoftText;
            this._lineEndingDescription.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.NormalText;
            resources.ApplyResources(this._lineEndingDescription, "_lineEndingDescription");
            this._lineEndingDescription.Name = "_lineEndingDescription";
            // 
            // _lineEnding
            // 
            this._lineEnding.CausesValidation = false;
            this._lineEnding.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Input;
            this._lineEnding.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThickBorder;
            resources.ApplyResources(this._lineEnding, "_lineEnding");
            this._lineEnding.Name = "_lineEnding";
            this._lineEnding.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("_lineEnding.Properties.Buttons"))});
            // 
            // _detectLineEnding
            // 
            resources.ApplyResources(this._detectLineEnding, "_detectLineEnding");
            this._detectLineEnding.CausesValidation = false;
            this._detectLineEnding.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this._detectLineEnding.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThinBorder;
            this._detectLineEnding.Name = "_detectLineEnding";
            this._detectLineEnding.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _encodingCaption
            // 
            this._encodingCaption.CausesValidation = false;
            this._parametersTable.SetColumnSpan(this._encodingCaption, 2);
            this._encodingCaption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this._encodingCaption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Nada;
            resources.ApplyResources(this._encodingCaption, "_encodingCaption");
            this._encodingCaption.Name = "_encodingCaption";
            // 
            // _encodingDescription
            // 
            this._encodingDescription.CausesValidation = false;
            this._parametersTable.SetColumnSpan(this._encodingDescription, 2);
            this._encodingDescription.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SoftText;
            this._encodingDescription.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.NormalText;
            resources.ApplyResources(this._encodingDescription, "_encodingDescription");
            this._encodingDescription.Name = "_encodingDescription";
            // 
            // _customLineEnding
            // 
            this._customLineEnding.CausesValidation = false;
            this._customLineEnding.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this._customLineEnding.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThickBorder;
            resources.ApplyResources(this._customLineEnding, "_customLineEnding");
            this._customLineEnding.Name = "_customLineEnding";
            this._customLineEnding.Properties.PreferredHeightLinesCount = 1;
            // 
            // garvanexPanel1
            // 
            this.garvanexPanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.garvanexPanel1.ContentImageOffset = new System.Drawing.Point(0, 0);
            this.garvanexPanel1.Controls.Add(this._richEdit);
            this.garvanexPanel1.Controls.Add(this.garvanexSplitterControl2);
            this.garvanexPanel1.Controls.Add(this.garvanexScrollableControl3);
            resources.ApplyResources(this.garvanexPanel1, "garvanexPanel1");
            this.garvanexPanel1.Name = "garvanexPanel1";
            // 
            // _richEdit
            // 
            this._richEdit.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this._richEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._richEdit.CausesValidation = false;
            resources.ApplyResources(this._richEdit, "_richEdit");
            this._richEdit.EnableToolTips = true;
            this._richEdit.Name = "_richEdit";
            this._richEdit.Options.FormattingMarkVisibility.HiddenText = DevExpress.XtraRichEdit.RichEditFormattingMarkVisibility.Visible;
            this._richEdit.Options.FormattingMarkVisibility.ParagraphMark = DevExpress.XtraRichEdit.RichEditFormattingMarkVisibility.Visible;
            this._richEdit.Options.FormattingMarkVisibility.Separator = DevExpress.XtraRichEdit.RichEditFormattingMarkVisibility.Visible;
            this._richEdit.Options.FormattingMarkVisibility.TabCharacter = DevExpress.XtraRichEdit.RichEditFormattingMarkVisibility.Visible;
            this._richEdit.ReadOnly = true;
            this._richEdit.Views.SimpleView.BackColor = System.Drawing.Color.WhiteSmoke;
            this._richEdit.Views.SimpleView.Padding = new System.Windows.Forms.Padding(5);
            // 
            // garvanexSplitterControl2
            // 
            resources.ApplyResources(this.garvanexSplitterControl2, "garvanexSplitterControl2");
            this.garvanexSplitterControl2.Name = "garvanexSplitterControl2";
            this.garvanexSplitterControl2.TabStop = false;
            // 
            // garvanexScrollableControl3
            // 
            resources.ApplyResources(this.garvanexScrollableControl3, "garvanexScrollableControl3");
            this.garvanexScrollableControl3.Control = this._loadButtonsTable;
            this.garvanexScrollableControl3.Controls.Add(this._loadButtonsTable);
            this.garvanexScrollableControl3.Name = "garvanexScrollableControl3";
            this.garvanexScrollableControl3.TabStop = false;
            // 
            // _loadButtonsTable
            // 
            resources.ApplyResources(this._loadButtonsTable, "_loadButtonsTable");
            this._loadButtonsTable.CausesValidation = false;
            this._loadButtonsTable.Controls.Add(this._saveToFile, 0, 2);
            this._loadButtonsTable.Controls.Add(this._test, 0, 5);
            this._loadButtonsTable.Controls.Add(this._clear, 0, 3);
            this._loadButtonsTable.Controls.Add(this._stop, 0, 4);
            this._loadButtonsTable.Controls.Add(this._loadFromFile, 0, 1);
            this._loadButtonsTable.Controls.Add(this._loadFromDataSource, 0, 0);
            this._loadButtonsTable.Name = "_loadButtonsTable";
            // 
            // _saveToFile
            // 
            resources.ApplyResources(this._saveToFile, "_saveToFile");
            this._saveToFile.CausesValidation = false;
            this._saveToFile.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._saveToFile.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThinBorder;
            this._saveToFile.Name = "_saveToFile";
            // 
            // _test
            // 
            resources.ApplyResources(this._test, "_test");
            this._test.CausesValidation = false;
            this._test.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._test.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThinBorder;
            this._test.Name = "_test";
            // 
            // _clear
            // 
            resources.ApplyResources(this._clear, "_clear");
            this._clear.CausesValidation = false;
            this._clear.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._clear.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThinBorder;
            this._clear.Name = "_clear";
            // 
            // _stop
            // 
            resources.ApplyResources(this._stop, "_stop");
            this._stop.CausesValidation = false;
            this._stop.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._stop.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThinBorder;
            this._stop.Name = "_stop";
            // 
            // _loadFromFile
            // 
            resources.ApplyResources(this._loadFromFile, "_loadFromFile");
            this._loadFromFile.CausesValidation = false;
            this._loadFromFile.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._loadFromFile.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThinBorder;
            this._loadFromFile.Name = "_loadFromFile";
            // 
            // _loadFromDataSource
            // 
            resources.ApplyResources(this._loadFromDataSource, "_loadFromDataSource");
            this._loadFromDataSource.CausesValidation = false;
            this._loadFromDataSource.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._loadFromDataSource.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ThinBorder;
            this._loadFromDataSource.Name = "_loadFromDataSource";
            // 
            // _mappingsView
            // 
            resources.ApplyResources(this._mappingsView, "_mappingsView");
            this._mappingsView.Name = "_mappingsView";
            // 
            // DataSourceProfileConfigurationPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.Controls.Add(this.garvanexSplitContainer1);
            this.Name = "DataSourceProfileConfigurationPageView";
            this.Controls.SetChildIndex(this.Header, 0);
            this.Controls.SetChildIndex(this.garvanexSplitContainer1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer1)).EndInit();
            this.garvanexSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._topContaner)).EndInit();
            this._topContaner.ResumeLayout(false);
            this._parametersTable.ResumeLayout(false);
            this._parametersTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._encoding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._lineEnding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._customLineEnding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexPanel1)).EndInit();
            this.garvanexPanel1.ResumeLayout(false);
            this.garvanexPanel1.PerformLayout();
            this.garvanexScrollableControl3.ResumeLayout(false);
            this.garvanexScrollableControl3.PerformLayout();
            this._loadButtonsTable.ResumeLayout(false);
            this._loadButtonsTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Keeps the preview in step with DataProfileEditor.Text and overlays colored bands for
        /// transaction markers. Format rebuilds _marks, the Paint handler draws them, and a 250 ms
        /// timer coalesces reformat requests triggered by state changes.
        /// </summary>
        private class RichTextBindingHelper : CommandViewModel, IDisposable
        {
            /// <summary>
            /// Checked by default; it decides whether incoming text scrolls the preview to the end.
            /// </summary>
            private readonly DXMenuCheckItem _autoScrollMenuCheckItem;
            private readonly DataSourceProfileConfigurationViewModel _model;
            private readonly GarvanexRichEditViewerControl _richEdit;
            /// <summary>
            /// A WinForms timer, so Tick runs on the UI thread, the same thread that touches
            /// _richEdit and _marks.
            /// </summary>
            private readonly System.Windows.Forms.Timer _timer;
            /// <summary>
            /// Sorted by start position and rebuilt wholesale on each Format call.
            /// </summary>
            private readonly List<Mark> _marks = new List<Mark>();
            public readonly RichEditPopupMenu Menu;
            private bool _isDisposed;

            public RichTextBindingHelper(GarvanexRichEditViewerControl richEdit, DataSourceProfileConfigurationViewModel model)
            {
                _richEdit = richEdit;
                _model = model;
                // The initial text is copied once; later changes arrive through
                // DataProfileEditor_PropertyChanged.
                _richEdit.Text = _model.DataProfileEditor.Text;
                Subscribe();
                _timer = new System.Windows.Forms.Timer {Interval = 250};
                _timer.Tick += _timer_Tick;
                Menu = new RichEditPopupMenu();

                // This item is added first, so the two items inserted at 0 and 1 by the page end
                // up above it.
                Menu.Items.Add(_autoScrollMenuCheckItem = new DXMenuCheckItem("Auto scroll", true));
            }

            public void Dispose()
            {
                // Makes repeated Dispose calls no-ops.
                if (_isDisposed)
                    return;
                _isDisposed = true;
                // Detaches every handler from Subscribe and stops the timer, so the model stops
                // calling into this helper.
                Unsubscribe();
                Menu.Items.Clear();
                Menu.Dispose();
            }

            /// <summary>
            /// Stops any pending timer tick so a scheduled reformat does not run again, rebuilds
            /// the marks, then posts Invalidate through BeginInvoke. The repaint therefore happens
            /// after the current handler returns, for example after EndUpdate in the text-change
            /// handler.
            /// </summary>
            public void DoFormat()
            {
                _timer.Stop();
                Format();
                _richEdit.BeginInvoke(
                    new System.Action(
                        () =>
                        {
                            _richEdit.Invalidate();
                        }));
            }

            private void _model_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
            }

            /// <summary>
            /// Paints the marks over the control's own rendering. Each mark's document range is
            /// turned into screen rectangles, with ranges that run off the visible pages clamped to
            /// the client edges.
            /// </summary>
            private void _richEdit_Paint(object sender, PaintEventArgs e)
            {
                if (_marks.Count == 0)
                    return;
                // Saves the graphics state so the clip set below is undone in finally even if a
                // layout call throws.
                var state = e.Graphics.Save();

                try
                {
                    // Clips the fills to the client area.
                    using (var clipRegion = new Region(_richEdit.ClientBounds))
                    {
                        e.Graphics.Clip = clipRegion;
                        // Marks outside the visible pages range are skipped.
                        var visibleRange = _richEdit.ActiveView.GetVisiblePagesRange();
                        foreach (var mark in _marks)
                        {
                            if (!RichEditHelpers.Intersects(visibleRange, mark.Range))
                                continue;

                            // Format creates only the two mark types that have entries here, so
                            // the lookup finds a key.
                            var format = FormatMap[mark.MarkType];

                            // The mark starts above and ends below the visible range, so the whole
                            // client area from the view's left edge is filled.
                            if (mark.Range.Start < visibleRange.Start && mark.Range.End > visibleRange.End)
                            {
                                var viewRectangle = _richEdit.ViewBounds;
                                var lineRectangle = Rectangle.FromLTRB(viewRectangle.Left, _richEdit.ClientBounds.Top, _richEdit.ClientBounds.Right, _richEdit.ClientBounds.Bottom);

                                using (var brush = new SolidBrush(format.Color))
                                {
                                    e.Graphics.FillRectangle(brush, lineRectangle);
                                }

                                continue;
                            }

                            Rectangle startRectangle;

                            // When the start is scrolled off the top, a 1-pixel-high rectangle at
                            // the client top stands in for the start position.
                            if (mark.Range.Start < visibleRange.Start)
                            {
                                var viewRectangle = _richEdit.ViewBounds;
                                startRectangle = Rectangle.FromLTRB(viewRectangle.Left, _richEdit.ClientBounds.Top, _richEdit.ClientBounds.Right, _richEdit.ClientBounds.Bottom);
                                startRectangle.Height = 1;
                            }
                            else
                            {
                                startRectangle = _richEdit.GetLayoutPhysicalBoundsFromPositionWithOffset(mark.Range.Start);
                            }

                            Rectangle endRectangle;
                            // When the end is scrolled off the bottom, the rectangle is shifted
                            // down by its own height so its top sits at the client bottom, then
                            // made 1 pixel high.
                            if (mark.Range.End > visibleRange.End)
                            {
                                var viewRectangle = _richEdit.ViewBounds;
                                endRectangle = Rectangle.FromLTRB(viewRectangle.Left, _richEdit.ClientBounds.Top, _richEdit.ClientBounds.Right, _richEdit.ClientBounds.Bottom);
                                endRectangle.Offset(0, endRectangle.Height);
                                endRectangle.Height = 1;
                            }
                            else
                            {
                                endRectangle = _richEdit.GetLayoutPhysicalBoundsFromPositionWithOffset(mark.Range.End);
                            }

                            using (var brush = new SolidBrush(format.Color))
                            {
                                // Start and end are on the same line, so one rectangle is filled
                                // from the start character's left edge to the end character's left
                                // edge.
                                if (endRectangle.Y == startRectangle.Y)
                                {
                                    var rectangle = Rectangle.FromLTRB(startRectangle.Left, startRectangle.Top, endRectangle.Left, endRectangle.Bottom);
                                    e.Graphics.FillRectangle(brush, rectangle);
                                }
                                else
                                {
                                    // For a range spanning lines, the first line is filled from
                                    // the start to the right edge, the last line from the view's
                                    // left edge to the end position, and any full lines in between
                                    // are filled edge to edge. For example, a start at Y 40 with
                                    // bottom 56 and an end at Y 88 fill 40–56, 88 to the end's
                                    // bottom, and the gap 56–88.
                                    var topRectangle = Rectangle.FromLTRB(startRectangle.Left, startRectangle.Top, _richEdit.ClientBounds.Right, startRectangle.Bottom);
                                    e.Graphics.FillRectangle(brush, topRectangle);
                                    {
                                        var viewport = _richEdit.ViewBounds;
                                        var middleRectangle = Rectangle.FromLTRB(viewport.Left, endRectangle.Top, endRectangle.Left, endRectangle.Bottom);
                                        e.Graphics.FillRectangle(brush, middleRectangle);
                                        if (startRectangle.Bottom < endRectangle.Top)
                                        {
                                            var viewport1 = _richEdit.ViewBounds;
                                            var bottomRectangle = Rectangle.FromLTRB(viewport1.Left, startRectangle.Bottom, _richEdit.ClientBounds.Right, endRectangle.Top);
                                            e.Graphics.FillRectangle(brush, bottomRectangle);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Restores the clip and any other state saved before drawing.
                    e.Graphics.Restore(state);
                }
            }

            private void _richEdit_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
            {
                // Every right-click shows this helper's menu instead of the control's default one.
                e.Menu = Menu;
            }

            private void _timer_Tick(object sender, EventArgs e)
            {
                // DoFormat stops the timer, so each Start produces at most one tick.
                DoFormat();
            }

            private void DataProfileEditor_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Only Text changes are handled; all other property changes are ignored.
                if (e.PropertyName == ReflectionHelpers.GetPropertyName<DataProfileEditor, string>(x => x.Text))
                {
                    // Batches the text replacement and scrolling; finally ends both updates,
                    // including on the early return below.
                    _richEdit.BeginUpdate();
                    _richEdit.Document.BeginUpdate();
                    try
                    {
                        // Captures the caret, selection and caret's vertical position before the
                        // text is replaced, so the view can be restored or kept steady afterwards.
                        var prevPosition = _richEdit.Document.CaretPosition;
                        var prevSelection = _richEdit.Document.Selection;
                        var y = _richEdit.GetBoundsFromPosition(prevPosition).Y;
                        _richEdit.Text = _model.DataProfileEditor.Text;

                        // Marks are recomputed at once here rather than through the debounce
                        // timer.
                        DoFormat();
                        // When the model is not receiving data, the caret and scroll are left
                        // where the text replacement put them.
                        if (!_model.IsReceivingData)
                            return;
                        if (_autoScrollMenuCheckItem.Checked)
                        {
                            _richEdit.Document.CaretPosition = _richEdit.Document.Range.End;
                            _richEdit.ScrollToCaret();
                        }
                        // Restore caret position
                        _richEdit.Document.CaretPosition = prevPosition;
                        _richEdit.Document.Selection = prevSelection;
                        // Without auto scroll, the caret's vertical shift is measured and the view
                        // is scrolled by that offset, converted from document units to pixels at
                        // the control's DpiX, so the same text stays at the same screen height.
                        if (!_autoScrollMenuCheckItem.Checked)
                        {
                            var newY = _richEdit.GetBoundsFromPosition(_richEdit.Document.CaretPosition);

                            new DevExpress.XtraRichEdit.Commands.ScrollVerticallyByPhysicalOffsetEnsurePageGenerationCommand(_richEdit)
                            {
                                PhysicalOffset = DevExpress.Office.Utils.Units.DocumentsToPixels(newY.Y - y, _richEdit.DpiX)
                            }.Execute();
                        }
                    }
                    finally
                    {
                        _richEdit.Document.EndUpdate();
                        _richEdit.EndUpdate();
                    }
                }
            }

            private void DataProfileEditor_StateChanged(object sender, EventArgs e)
            {
                // State changes only schedule a reformat, so a burst of changes yields one Format
                // call.
                ScheduleReformat();
            }

            /// <summary>
            /// Builds marks from every case-sensitive occurrence of the pre-processing rule text,
            /// as begin marks, and of the post-processing rule text, as end marks, merged and
            /// ordered by start offset. Single() throws unless exactly one mappings table item
            /// exists for each flag.
            /// </summary>
            private void Format()
            {
                _marks.Clear();
                var beginTransactions =
                    (GetRanges(_model.DataProfileEditor.GetMappingsTableItems(PosConfigRuleFlags.PreProcessing).Single().RuleEditor.Text)
                        ?? Enumerable.Empty<DocumentRange>())
                        .Select(x => new Mark(MarkType.BeginTransaction, x));

                var endTransactions =
                    (GetRanges(_model.DataProfileEditor.GetMappingsTableItems(PosConfigRuleFlags.PostProcessing).Single().RuleEditor.Text)
                        ?? Enumerable.Empty<DocumentRange>()).
                        Select(x => new Mark(MarkType.EndTransaction, x));
                var marks = beginTransactions.Concat(endTransactions).OrderBy(x => x.Range.Start.ToInt());
                _marks.AddRange(marks);
            }

            private IList<DocumentRange> GetRanges(string text)
            {
                // A null or empty rule text returns null, which Format treats as no ranges, so no
                // search runs for an empty pattern.
                if (string.IsNullOrEmpty(text))
                    return null;
                if (_richEdit.Document == null)
                    return null;
                var documentRanges = _richEdit.Document.FindAll(text, SearchOptions.MatchCase);
                return documentRanges;
            }

            private void model_DataUpdated(object sender, DataSourceProfileConfigurationViewModel.DataUpdatedArgs e)
            {
            }

            private void ScheduleReformat()
            {
                // Restarting pushes the tick 250 ms past the latest call.
                _timer.Stop();
                _timer.Start();
            }

            private void Subscribe()
            {
                // Each subscription here has a matching removal in Unsubscribe.
                _model.PropertyChanged += _model_PropertyChanged;
                _model.DataProfileEditor.PropertyChanged += DataProfileEditor_PropertyChanged;
                _model.DataProfileEditor.StateChanged += DataProfileEditor_StateChanged;
                _model.DataUpdated += model_DataUpdated;
                _richEdit.Paint += _richEdit_Paint;
                _richEdit.PopupMenuShowing += _richEdit_PopupMenuShowing;
            }

            private void Unsubscribe()
            {
                _timer.Stop();
                _model.DataUpdated -= model_DataUpdated;
                _model.DataProfileEditor.PropertyChanged -= DataProfileEditor_PropertyChanged;
                _model.DataProfileEditor.StateChanged -= DataProfileEditor_StateChanged;
                _model.PropertyChanged -= _model_PropertyChanged;
                _richEdit.PopupMenuShowing -= _richEdit_PopupMenuShowing;
                _richEdit.Paint -= _richEdit_Paint;
            }

            /// <summary>
            /// An immutable pairing of a mark type with the document range it covers.
            /// </summary>
            private class Mark
            {
                private readonly MarkType _markType;
                private readonly DocumentRange _range;

                public Mark(MarkType markType, DocumentRange range)
                {
                    _markType = markType;
                    _range = range;
                }

                public MarkType MarkType
                {
                    get { return _markType; }
                }

                public DocumentRange Range
                {
                    get { return _range; }
                }
            }

            /// <summary>
            /// Alpha 100 out of 255 keeps the text readable under the colored fill.
            /// </summary>
            private static readonly Dictionary<MarkType, MarkFormat> FormatMap =
                new Dictionary<MarkType, MarkFormat>
                {
                    {
                        MarkType.BeginTransaction,
                        new MarkFormat {Color = Color.FromArgb(100, Color.Green)}
                    },
                    {
                        MarkType.EndTransaction,
                        new MarkFormat {Color = Color.FromArgb(100, Color.DarkOrchid)}
                    }
                };

            private class MarkFormat
            {
                public Color Color { get; set; }
            }

            /// <summary>
            /// Format creates only BeginTransaction and EndTransaction marks, the two keys present
            /// in FormatMap.
            /// </summary>
            private enum MarkType
            {
                BeginTransaction = 1,
                EndTransaction = 2,
                Lf = 3,
                Cr = 4,
                CrLf = 5
            }
        }
    }
}
