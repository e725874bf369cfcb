// Stand-in for the DevExpress WinForms suite: DevExpress.XtraEditors.Repository (editor settings shared by standalone and in-place editors).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ListControls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Holds the editor settings objects that standalone and in-place editors share: appearances,
    /// formats, masks, limits and the event handlers that editors raise through them. Property
    /// setters call OnPropertiesChanged, which stays silent while BeginUpdate calls outnumber
    /// EndUpdate calls; otherwise it raises PropertiesChanged and notifies the owning editor. Every
    /// Raise method passes OwnerEdit as the sender when one is set, and the item itself otherwise.
    /// Display text is built by GetDisplayTextCore, which each editor kind overrides, and is then
    /// passed through CustomDisplayText. Lookup items read their rows through ListHelper, which
    /// accepts an IListSource, an IList, any enumerable other than a string, or one single object.
    /// LookUpListDataAdapter narrows those rows with StartsWith and Like filters.
    /// </summary>
    public enum ExportMode { Default, Value, DisplayText }

    public class RepositoryItem : Component, ISupportInitialize
    {
        private int _updateCount;
        private bool _readOnly;
        private bool _enabled = true;
        private bool _autoHeight = true;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            AppearanceDisabled = new AppearanceObject();
            AppearanceFocused = new AppearanceObject();
            AppearanceReadOnly = new AppearanceObject();
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            Appearance.Changed += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Modified;
        public event EventHandler PropertiesChanged;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event CancelEventHandler Validating;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;

        public string Name { get; set; }
        public object Tag { get; set; }
        private BaseEdit _ownerEdit;

        public BaseEdit OwnerEdit
        {
            get { return _ownerEdit; }
            internal set
            {
                if (ReferenceEquals(_ownerEdit, value)) return;
                _ownerEdit = value;
                OnOwnerEditChanged();
            }
        }

        protected virtual void OnOwnerEditChanged()
        {
        }
        public bool IsLoading { get; private set; }
        public bool IsLockUpdate { get { return _updateCount > 0; } }
        public AppearanceObject Appearance { get; }
        public AppearanceObject AppearanceDisabled { get; }
        public AppearanceObject AppearanceFocused { get; }
        public AppearanceObject AppearanceReadOnly { get; }
        public FormatInfo DisplayFormat { get; }
        public FormatInfo EditFormat { get; }
        public BorderStyles BorderStyle { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public bool AllowMouseWheel { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public string NullText { get; set; } = string.Empty;
        public ImageCollection HtmlImages { get; set; }
        public int EditValueChangedDelay { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public DefaultBoolean ShowToolTips { get; set; }
        public ExportMode ExportMode { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get { return OwnerEdit?.LookAndFeel ?? DevExpress.LookAndFeel.UserLookAndFeel.Default; } }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; OnPropertiesChanged(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnPropertiesChanged(); }
        }

        public virtual bool AutoHeight
        {
            get { return _autoHeight; }
            set { _autoHeight = value; OnPropertiesChanged(); }
        }

        public virtual string EditorTypeName
        {
            get { return "BaseEdit"; }
        }

        protected virtual EditorClassInfo EditorClassInfo
        {
            get { return EditorRegistrationInfo.Default.Editors[EditorTypeName]; }
        }

        internal EditorClassInfo ClassInfo { get { return EditorClassInfo; } }

        public virtual BaseEditViewInfo CreateViewInfo()
        {
            var info = EditorClassInfo;
            return info == null ? new BaseEditViewInfo(this) : info.CreateViewInfo(this);
        }

        public virtual BaseEditPainter CreatePainter()
        {
            return EditorClassInfo?.Painter ?? new BaseEditPainter();
        }

        public virtual BaseEdit CreateEditor()
        {
            var editor = EditorClassInfo?.CreateEditor() ?? new TextEdit();
            editor.Properties.Assign(this);
            return editor;
        }

        /// <summary>
        /// Copies only the members listed here, and each subclass override adds its own short list.
        /// Settings such as ShowToolTips, ContextMenuStrip and ExportMode are left unchanged, and
        /// so are the Enter, Leave and mouse events. MemoEdit's LinesCount, the mask's BeepOnError
        /// and Culture, and several popup settings are also skipped. DevExpress's Assign copies all
        /// of the source item's settings and event handlers.
        /// </summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            try
            {
                Name = item.Name;
                Tag = item.Tag;
                _readOnly = item._readOnly;
                _enabled = item._enabled;
                _autoHeight = item._autoHeight;
                Appearance.Assign(item.Appearance);
                AppearanceDisabled.Assign(item.AppearanceDisabled);
                AppearanceFocused.Assign(item.AppearanceFocused);
                AppearanceReadOnly.Assign(item.AppearanceReadOnly);
                DisplayFormat.Assign(item.DisplayFormat);
                EditFormat.Assign(item.EditFormat);
                BorderStyle = item.BorderStyle;
                AllowHtmlDraw = item.AllowHtmlDraw;
                AllowMouseWheel = item.AllowMouseWheel;
                AllowFocused = item.AllowFocused;
                NullText = item.NullText;
                EditValueChanged = item.EditValueChanged;
                EditValueChanging = item.EditValueChanging;
                Modified = item.Modified;
                ParseEditValue = item.ParseEditValue;
                FormatEditValue = item.FormatEditValue;
                CustomDisplayText = item.CustomDisplayText;
                Click = item.Click;
                DoubleClick = item.DoubleClick;
                KeyDown = item.KeyDown;
                KeyPress = item.KeyPress;
                KeyUp = item.KeyUp;
                Validating = item.Validating;
            }
            finally
            {
                EndUpdate();
            }
        }

        protected internal object GetEventSender()
        {
            return (object)OwnerEdit ?? this;
        }

        public RepositoryItem Clone()
        {
            var copy = (RepositoryItem)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }

        public void BeginUpdate() { _updateCount++; }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            if (_updateCount == 0) OnPropertiesChanged();
        }

        public void CancelUpdate() { if (_updateCount > 0) _updateCount--; }

        public virtual void BeginInit() { IsLoading = true; BeginUpdate(); }

        public virtual void EndInit() { IsLoading = false; EndUpdate(); }

        /// <summary>
        /// In this stub, locking only holds back PropertiesChanged until the matching UnLockEvents
        /// call. EditValueChanged, key events, mouse events and the others still fire while the
        /// lock is held. DevExpress suspends the item's events between LockEvents and UnLockEvents.
        /// </summary>
        public void LockEvents() { BeginUpdate(); }
        public void UnLockEvents() { EndUpdate(); }

        protected virtual void OnPropertiesChanged()
        {
            if (_updateCount > 0) return;
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
            OwnerEdit?.OnPropertiesChangedCore();
        }

        public virtual string GetDisplayText(object editValue)
        {
            return GetDisplayText(DisplayFormat, editValue);
        }

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            string text = GetDisplayTextCore(format, editValue);
            return RaiseCustomDisplayText(editValue, text);
        }

        protected virtual string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText ?? string.Empty;
            return (format ?? DisplayFormat).GetDisplayText(editValue);
        }

        protected internal string RaiseCustomDisplayText(object editValue, string text)
        {
            if (CustomDisplayText == null) return text;
            var e = new CustomDisplayTextEventArgs(editValue, text);
            CustomDisplayText((object)OwnerEdit ?? this, e);
            return e.DisplayText;
        }

        protected internal object RaiseParseEditValue(object value, out bool handled)
        {
            handled = false;
            if (ParseEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value);
            ParseEditValue((object)OwnerEdit ?? this, e);
            handled = e.Handled;
            return e.Value;
        }

        protected internal object RaiseFormatEditValue(object value)
        {
            if (FormatEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value);
            FormatEditValue((object)OwnerEdit ?? this, e);
            return e.Handled ? e.Value : value;
        }

        protected internal virtual void RaiseEditValueChanged(EventArgs e)
        {
            EditValueChanged?.Invoke((object)OwnerEdit ?? this, e);
        }

        protected internal virtual void RaiseEditValueChanging(ChangingEventArgs e)
        {
            EditValueChanging?.Invoke((object)OwnerEdit ?? this, e);
        }

        protected internal void RaiseModified(EventArgs e) { Modified?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseClick(EventArgs e) { Click?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseKeyUp(KeyEventArgs e) { KeyUp?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseValidating(CancelEventArgs e) { Validating?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseEnter(EventArgs e) { Enter?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseLeave(EventArgs e) { Leave?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseMouseEnter(EventArgs e) { MouseEnter?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseMouseLeave(EventArgs e) { MouseLeave?.Invoke((object)OwnerEdit ?? this, e); }

        protected internal virtual object ConvertEditValue(object value)
        {
            return value;
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int _maxLength;
        private char _passwordChar;
        private bool _useSystemPasswordChar;
        private CharacterCasing _characterCasing;
        private string _nullValuePrompt;

        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties();
            Mask.Changed += (s, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName { get { return "TextEdit"; } }

        public MaskProperties Mask { get; }
        public int MaxLength { get { return _maxLength; } set { _maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return _passwordChar; } set { _passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get { return _useSystemPasswordChar; } set { _useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get { return _characterCasing; } set { _characterCasing = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get { return _nullValuePrompt; } set { _nullValuePrompt = value; OnPropertiesChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
        public Image ContextImage { get; set; }
        public bool AllowNullInput { get; set; }
        public DefaultBoolean AllowNullInputValue { get; set; }
        public HorzAlignment ContextImageAlignment { get; set; }

        public event BeforeShowMenuEventHandler BeforeShowMenu;

        protected internal void RaiseBeforeShowMenu(BeforeShowMenuEventArgs e)
        {
            BeforeShowMenu?.Invoke(GetEventSender(), e);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemTextEdit;
            if (source == null) return;
            _maxLength = source._maxLength;
            _passwordChar = source._passwordChar;
            _useSystemPasswordChar = source._useSystemPasswordChar;
            _characterCasing = source._characterCasing;
            _nullValuePrompt = source._nullValuePrompt;
            NullValuePromptShowForEmptyValue = source.NullValuePromptShowForEmptyValue;
            HideSelection = source.HideSelection;
            HtmlImages = source.HtmlImages;
            Mask.Assign(source.Mask);
        }

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText ?? string.Empty;
            // This stub ignores Mask.UseMaskAsDisplayFormat. A Numeric or DateTime mask is used to
            // format the display text whenever no display format string is set. In DevExpress, the
            // mask formats the unfocused text only when UseMaskAsDisplayFormat is true; otherwise
            // the display format applies.
            if ((format == null || string.IsNullOrEmpty(format.FormatString)) && !string.IsNullOrEmpty(Mask.EditMask) && editValue is IFormattable f)
            {
                if (Mask.MaskType == MaskType.Numeric || Mask.MaskType == MaskType.DateTime || Mask.MaskType == MaskType.DateTimeAdvancingCaret)
                {
                    try { return f.ToString(Mask.EditMask, CultureInfo.CurrentCulture); }
                    catch (FormatException) { }
                }
            }
            return base.GetDisplayTextCore(format, editValue);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemMemoEdit;
            if (source == null) return;
            ScrollBars = source.ScrollBars;
            WordWrap = source.WordWrap;
            AcceptsReturn = source.AcceptsReturn;
            AcceptsTab = source.AcceptsTab;
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles _textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
            CreateDefaultButton();
        }

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public EditorButtonCollection Buttons { get; }
        public BorderStyles ButtonsStyle { get; set; }
        public TextEditStyles TextEditStyle { get { return _textEditStyle; } set { if (_textEditStyle == value) return; _textEditStyle = value; OnPropertiesChanged(); } }

        protected virtual void CreateDefaultButton()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis) { IsDefaultButton = true });
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemButtonEdit;
            if (source == null) return;
            Buttons.Assign(source.Buttons);
            ButtonsStyle = source.ButtonsStyle;
            _textEditStyle = source._textEditStyle;
            ButtonClick = source.ButtonClick;
            ButtonPressed = source.ButtonPressed;
        }

        protected internal void RaiseButtonClick(ButtonPressedEventArgs e) { ButtonClick?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseButtonPressed(ButtonPressedEventArgs e) { ButtonPressed?.Invoke((object)OwnerEdit ?? this, e); }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event CancelEventHandler QueryCloseUp;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        public event EventHandler BeforePopup;

        public override string EditorTypeName { get { return "PopupBaseEdit"; } }
        public bool PopupSizeable { get; set; } = true;
        public bool ShowPopupShadow { get; set; } = true;
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool CloseOnLostFocus { get; set; } = true;
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool ImmediatePopup { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public ResizeMode PopupResizeMode { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();

        protected override void CreateDefaultButton()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.Combo) { IsDefaultButton = true });
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemPopupBase;
            if (source == null) return;
            PopupSizeable = source.PopupSizeable;
            ShowDropDown = source.ShowDropDown;
            QueryPopUp = source.QueryPopUp;
            Popup = source.Popup;
            QueryCloseUp = source.QueryCloseUp;
            CloseUp = source.CloseUp;
            Closed = source.Closed;
            AppearanceDropDown.Assign(source.AppearanceDropDown);
        }

        protected internal void RaiseQueryPopUp(CancelEventArgs e) { QueryPopUp?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaisePopup(EventArgs e) { BeforePopup?.Invoke((object)OwnerEdit ?? this, e); Popup?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseQueryCloseUp(CancelEventArgs e) { QueryCloseUp?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseCloseUp(CloseUpEventArgs e) { CloseUp?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseClosed(ClosedEventArgs e) { Closed?.Invoke((object)OwnerEdit ?? this, e); }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Items = CreateItemCollection();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public ComboBoxItemCollection Items { get; }
        public bool Sorted { get; set; }
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public bool AutoComplete { get; set; } = true;
        public bool CaseSensitiveSearch { get; set; }
        public bool UseCtrlScroll { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }

        protected virtual ComboBoxItemCollection CreateItemCollection()
        {
            return new ComboBoxItemCollection(this);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemComboBox;
            if (source == null) return;
            Items.Assign(source.Items);
            Sorted = source.Sorted;
            DropDownRows = source.DropDownRows;
            SelectedIndexChanged = source.SelectedIndexChanged;
            SelectedValueChanged = source.SelectedValueChanged;
        }

        protected internal void RaiseSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke((object)OwnerEdit ?? this, e);
            SelectedValueChanged?.Invoke((object)OwnerEdit ?? this, e);
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)base.Items; } }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }

        protected override ComboBoxItemCollection CreateItemCollection()
        {
            return new ImageComboBoxItemCollection(this);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemImageComboBox;
            if (source == null) return;
            SmallImages = source.SmallImages;
            LargeImages = source.LargeImages;
            GlyphAlignment = source.GlyphAlignment;
        }

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            var item = Items.GetItem(editValue);
            if (item != null) return item.Description ?? string.Empty;
            return base.GetDisplayTextCore(format, editValue);
        }
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        public event AddingMRUItemEventHandler AddingMRUItem;
        public event EventHandler RemovingMRUItem;

        public override string EditorTypeName { get { return "MRUEdit"; } }
        public int MaxItemCount { get; set; } = 10;
        public bool AllowRemoveMRUItems { get; set; } = true;

        protected internal bool RaiseAddingMRUItem(object item)
        {
            var e = new AddingMRUItemEventArgs(item);
            AddingMRUItem?.Invoke((object)OwnerEdit ?? this, e);
            return !e.Cancel;
        }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object _dataSource;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;

        public RepositoryItemLookUpEditBase()
        {
            NullText = "[EditValue is null]";
        }

        public event ProcessNewValueEventHandler ProcessNewValue;

        public override string EditorTypeName { get { return "LookUpEditBase"; } }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (ReferenceEquals(_dataSource, value)) return;
                _dataSource = value;
                OnDataSourceChanged();
                OnPropertiesChanged();
            }
        }

        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public int PopupWidth { get; set; }
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public int AutoSearchColumnIndex { get; set; }
        public bool CaseSensitiveSearch { get; set; }
        public PopupFilterMode PopupFilterMode { get; set; }
        public bool ThrowExceptionOnInvalidLookUpEditValueType { get; set; }

        protected virtual void OnDataSourceChanged()
        {
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemLookUpEditBase;
            if (source == null) return;
            _dataSource = source._dataSource;
            _displayMember = source._displayMember;
            _valueMember = source._valueMember;
            PopupWidth = source.PopupWidth;
            DropDownRows = source.DropDownRows;
            SearchMode = source.SearchMode;
            ProcessNewValue = source.ProcessNewValue;
            OnDataSourceChanged();
        }

        public virtual IList GetRows()
        {
            return ListHelper.GetList(_dataSource);
        }

        public object GetRowValue(object row, string member)
        {
            return ListHelper.GetValue(row, member);
        }

        public object GetKeyValue(object row)
        {
            return string.IsNullOrEmpty(ValueMember) ? row : ListHelper.GetValue(row, ValueMember);
        }

        public virtual object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (var row in GetRows())
            {
                if (ListHelper.ValuesEqual(GetKeyValue(row), keyValue)) return row;
            }
            return null;
        }

        public virtual object GetDisplayValueByKeyValue(object keyValue)
        {
            var row = GetDataSourceRowByKeyValue(keyValue);
            if (row == null) return null;
            return string.IsNullOrEmpty(DisplayMember) ? row : ListHelper.GetValue(row, DisplayMember);
        }

        public virtual object GetKeyValueByDisplayValue(object displayValue)
        {
            string text = displayValue?.ToString();
            foreach (var row in GetRows())
            {
                var display = string.IsNullOrEmpty(DisplayMember) ? row : ListHelper.GetValue(row, DisplayMember);
                if (string.Equals(display?.ToString(), text, CaseSensitiveSearch ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase)) return GetKeyValue(row);
            }
            return null;
        }

        public object GetKeyValueByDisplayText(string displayText)
        {
            return GetKeyValueByDisplayValue(displayText);
        }

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText ?? string.Empty;
            var row = GetDataSourceRowByKeyValue(editValue);
            if (row == null) return string.Empty;
            var display = string.IsNullOrEmpty(DisplayMember) ? row : ListHelper.GetValue(row, DisplayMember);
            return (format ?? DisplayFormat).GetDisplayText(display);
        }

        protected internal bool RaiseProcessNewValue(object displayValue, out object value)
        {
            value = null;
            if (ProcessNewValue == null) return false;
            var e = new ProcessNewValueEventArgs(displayValue);
            ProcessNewValue((object)OwnerEdit ?? this, e);
            value = e.DisplayValue;
            return e.Handled;
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        private LookUpListDataAdapter _dataAdapter;

        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
        }

        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public LookUpColumnInfoCollection Columns { get; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public AppearanceObject AppearanceDropDownHeader { get; } = new AppearanceObject();
        public HeaderClickMode HeaderClickMode { get; set; }
        public bool HotTrackItems { get; set; } = true;
        public bool UseDropDownRowsAsMaxCount { get; set; }

        public LookUpListDataAdapter DataAdapter
        {
            get { return _dataAdapter ?? (_dataAdapter = CreateDataAdapter()); }
        }

        protected virtual LookUpListDataAdapter CreateDataAdapter()
        {
            return new LookUpListDataAdapter(this);
        }

        protected override void OnDataSourceChanged()
        {
            base.OnDataSourceChanged();
            if (_dataAdapter != null) _dataAdapter.DataSource = DataSource;
        }

        public override IList GetRows()
        {
            return DataAdapter.GetAllRows();
        }

        public void PopulateColumns()
        {
            Columns.Clear();
            var rows = ListHelper.GetList(DataSource);
            var props = ListHelper.GetProperties(DataSource, rows);
            if (props == null) return;
            foreach (PropertyDescriptor p in props)
            {
                if (p.PropertyType.IsPrimitive || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(decimal) || p.PropertyType.IsEnum)
                    Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
            }
        }

        /// <summary>
        /// Empty in this stub, so nothing is prepared ahead of time, and GetRows reads the data
        /// source again on every call. In DevExpress, this call completes the item's initialization
        /// so that its data is ready to use.
        /// </summary>
        public void ForceInitialize() { }

        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var rows = GetRows();
            if (rowIndex < 0 || rowIndex >= rows.Count) return null;
            return ListHelper.GetValue(rows[rowIndex], fieldName);
        }

        public int GetDataSourceRowIndex(string fieldName, object value)
        {
            var rows = GetRows();
            for (int i = 0; i < rows.Count; i++)
            {
                if (ListHelper.ValuesEqual(ListHelper.GetValue(rows[i], fieldName), value)) return i;
            }
            return -1;
        }

        public object GetKeyValue(int rowIndex)
        {
            var rows = GetRows();
            if (rowIndex < 0 || rowIndex >= rows.Count) return null;
            return GetKeyValue(rows[rowIndex]);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemLookUpEdit;
            if (source == null) return;
            Columns.Clear();
            foreach (LookUpColumnInfo c in source.Columns) Columns.Add(new LookUpColumnInfo(c.FieldName, c.Caption, c.Width) { Visible = c.Visible });
            ShowHeader = source.ShowHeader;
            ShowFooter = source.ShowFooter;
        }
    }

    public enum HeaderClickMode { Sorting, AutoSearch }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "Check";
        private object _valueChecked = true;
        private object _valueUnchecked = false;
        private object _valueGrayed;
        private bool _allowGrayed;
        private CheckStyles _checkStyle;

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
        public event QueryValueByCheckStateEventHandler QueryValueByCheckState;

        public override string EditorTypeName { get { return "CheckEdit"; } }
        public string Caption { get { return _caption; } set { _caption = value; OnPropertiesChanged(); } }
        public object ValueChecked { get { return _valueChecked; } set { _valueChecked = value; OnPropertiesChanged(); } }
        public object ValueUnchecked { get { return _valueUnchecked; } set { _valueUnchecked = value; OnPropertiesChanged(); } }
        public object ValueGrayed { get { return _valueGrayed; } set { _valueGrayed = value; OnPropertiesChanged(); } }
        public bool AllowGrayed { get { return _allowGrayed; } set { _allowGrayed = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get { return _checkStyle; } set { _checkStyle = value; OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
        public HorzAlignment GlyphVAlignment { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public StyleIndeterminate NullStyle { get; set; }
        public bool FullFocusRect { get; set; }
        public bool AutoWidth { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public Image PictureGrayed { get; set; }

        public virtual CheckState GetCheckState(object editValue)
        {
            if (QueryCheckStateByValue != null)
            {
                var e = new QueryCheckStateByValueEventArgs(editValue);
                QueryCheckStateByValue((object)OwnerEdit ?? this, e);
                if (e.Handled) return (CheckState)ConvertCheckState(e.CheckState);
            }
            if (ListHelper.ValuesEqual(editValue, _valueChecked)) return CheckState.Checked;
            if (ListHelper.ValuesEqual(editValue, _valueUnchecked)) return CheckState.Unchecked;
            if (editValue is bool b) return b ? CheckState.Checked : CheckState.Unchecked;
            if (editValue is CheckState cs) return cs;
            return _allowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        public virtual object GetValueByState(CheckState state)
        {
            if (QueryValueByCheckState != null)
            {
                var e = new QueryValueByCheckStateEventArgs(state);
                QueryValueByCheckState((object)OwnerEdit ?? this, e);
                if (e.Handled) return e.Value;
            }
            switch (state)
            {
                case CheckState.Checked: return _valueChecked;
                case CheckState.Unchecked: return _valueUnchecked;
                default: return _valueGrayed;
            }
        }

        private static int ConvertCheckState(object state)
        {
            if (state is CheckState cs) return (int)cs;
            if (state is bool b) return b ? 1 : 0;
            return 2;
        }

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            var state = GetCheckState(editValue);
            return state == CheckState.Checked ? "Checked" : state == CheckState.Unchecked ? "Unchecked" : "Indeterminate";
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemCheckEdit;
            if (source == null) return;
            _caption = source._caption;
            _valueChecked = source._valueChecked;
            _valueUnchecked = source._valueUnchecked;
            _valueGrayed = source._valueGrayed;
            _allowGrayed = source._allowGrayed;
            _checkStyle = source._checkStyle;
            GlyphAlignment = source.GlyphAlignment;
            RadioGroupIndex = source.RadioGroupIndex;
            CheckedChanged = source.CheckedChanged;
            CheckStateChanged = source.CheckStateChanged;
            QueryCheckStateByValue = source.QueryCheckStateByValue;
            QueryValueByCheckState = source.QueryValueByCheckState;
        }

        protected internal void RaiseCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke((object)OwnerEdit ?? this, e);
            CheckStateChanged?.Invoke((object)OwnerEdit ?? this, e);
        }
    }

    public class QueryCheckStateByValueEventArgs : EventArgs
    {
        public QueryCheckStateByValueEventArgs(object value) { Value = value; }
        public object Value { get; }
        public object CheckState { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);

    public class QueryValueByCheckStateEventArgs : EventArgs
    {
        public QueryValueByCheckStateEventArgs(CheckState state) { CheckState = state; }
        public CheckState CheckState { get; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void QueryValueByCheckStateEventHandler(object sender, QueryValueByCheckStateEventArgs e);

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit()
        {
            CalendarTimeProperties = new RepositoryItemTimeEdit();
        }

        public override string EditorTypeName { get { return "DateEdit"; } }
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MinValue;
        public DateTime NullDate { get; set; } = DateTime.MinValue;
        public RepositoryItemTimeEdit CalendarTimeProperties { get; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public bool VistaEditTime { get; set; }
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public bool ShowClear { get; set; } = true;
        public bool ShowToday { get; set; } = true;
        public CalendarView CalendarView { get; set; }

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue is DateTime d)
            {
                if (d == NullDate) return NullText ?? string.Empty;
                var f = format ?? DisplayFormat;
                if (!string.IsNullOrEmpty(f.FormatString)) return f.GetDisplayText(d);
                if (!string.IsNullOrEmpty(Mask.EditMask)) return d.ToString(Mask.EditMask, CultureInfo.CurrentCulture);
                return d.ToString("d", CultureInfo.CurrentCulture);
            }
            return base.GetDisplayTextCore(format, editValue);
        }
    }

    public enum CalendarView { Default, Classic, Vista, TouchUI }

    public class RepositoryItemBaseSpinEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "BaseSpinEdit"; } }
        public SpinStyles SpinStyle { get; set; }

        protected override void CreateDefaultButton()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.SpinUp) { IsDefaultButton = true });
        }
    }

    public enum SpinStyles { Vertical, Horizontal }

    public class RepositoryItemSpinEdit : RepositoryItemBaseSpinEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemSpinEdit;
            if (source == null) return;
            MinValue = source.MinValue;
            MaxValue = source.MaxValue;
            Increment = source.Increment;
            IsFloatValue = source.IsFloatValue;
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }
        public TimeEditStyle TimeEditStyle { get; set; }
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; } }
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MinValue;
        public DateTime NullDate { get; set; } = DateTime.MinValue;
        public TouchUIMode TouchUIMode { get; set; }

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue is DateTime d)
            {
                var f = format ?? DisplayFormat;
                if (!string.IsNullOrEmpty(f.FormatString)) return f.GetDisplayText(d);
                if (!string.IsNullOrEmpty(Mask.EditMask)) return d.ToString(Mask.EditMask, CultureInfo.CurrentCulture);
                return d.ToString("T", CultureInfo.CurrentCulture);
            }
            if (editValue is TimeSpan t) return t.ToString();
            return base.GetDisplayTextCore(format, editValue);
        }
    }

    public enum TimeEditStyle { SpinButtons, TouchUI }
    public enum TouchUIMode { Default, True, False }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "PictureEdit"; } }
        public PictureSizeMode SizeMode { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool ShowMenu { get; set; } = true;
        public bool ShowZoomSubMenu { get; set; }
        public PictureStoreMode PictureStoreMode { get; set; }
        public Image ErrorImage { get; set; }
        public Image InitialImage { get; set; }
        public int ZoomPercent { get; set; } = 100;

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemPictureEdit;
            if (source == null) return;
            SizeMode = source.SizeMode;
            PictureAlignment = source.PictureAlignment;
            ShowMenu = source.ShowMenu;
        }
    }

    public enum PictureStoreMode { Default, Image, ByteArray }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int _minimum;
        private int _maximum = 10;

        public event EventHandler ValueChanged;
        public event EventHandler Scroll;

        public override string EditorTypeName { get { return "TrackBarControl"; } }
        public int Minimum { get { return _minimum; } set { _minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return _maximum; } set { _maximum = value; OnPropertiesChanged(); } }
        public int TickFrequency { get; set; } = 1;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public Orientation Orientation { get; set; }
        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;
        public bool ShowValueToolTip { get; set; }
        public bool ShowLabels { get; set; }
        public bool HighlightSelectedRange { get; set; }
        public int DistanceFromTickToLabel { get; set; }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemTrackBar;
            if (source == null) return;
            _minimum = source._minimum;
            _maximum = source._maximum;
            TickFrequency = source.TickFrequency;
            SmallChange = source.SmallChange;
            LargeChange = source.LargeChange;
            Orientation = source.Orientation;
            TickStyle = source.TickStyle;
            ValueChanged = source.ValueChanged;
            Scroll = source.Scroll;
        }

        protected internal void RaiseValueChanged(EventArgs e) { ValueChanged?.Invoke((object)OwnerEdit ?? this, e); }
        protected internal void RaiseScroll(EventArgs e) { Scroll?.Invoke((object)OwnerEdit ?? this, e); }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public Padding ProgressPadding { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressKind ProgressKind { get; set; }
        public bool FlowAnimationEnabled { get; set; }
    }

    public enum ProgressKind { Horizontal, Vertical }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool PercentView { get; set; } = true;

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            int pos = editValue == null ? Minimum : Convert.ToInt32(editValue, CultureInfo.InvariantCulture);
            if (!PercentView) return pos.ToString(CultureInfo.CurrentCulture);
            int range = Math.Max(1, Maximum - Minimum);
            return ((pos - Minimum) * 100 / range).ToString(CultureInfo.CurrentCulture) + "%";
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        private bool _stopped;

        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public bool Stopped { get { return _stopped; } set { _stopped = value; OnPropertiesChanged(); } }
        public int MarqueeWidth { get; set; }
        /// <summary>
        /// Reads and writes the same field as Stopped, so setting Paused also stops the bar and
        /// raises PropertiesChanged. In DevExpress, Paused and Stopped are separate properties.
        /// </summary>
        public bool Paused { get { return _stopped; } set { Stopped = value; } }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public bool StoreColorAsInteger { get; set; }
        public bool ShowWebColors { get; set; } = true;
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
        public HorzAlignment ColorAlignment { get; set; }
        public ColorText ColorText { get; set; }

        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue is Color c) return c.IsNamedColor ? c.Name : string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", c.R, c.G, c.B);
            if (editValue is int i) return GetDisplayTextCore(format, Color.FromArgb(i));
            return base.GetDisplayTextCore(format, editValue);
        }
    }

    public enum ColorText { Native, Integer }


    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public int Add(RepositoryItem item) { return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }

        public RepositoryItem Add(string editorName)
        {
            var item = EditorRegistrationInfo.Default.CreateRepositoryItem(editorName);
            if (item == null) throw new ArgumentException("Unknown editor: " + editorName, nameof(editorName));
            List.Add(item);
            return item;
        }

        public RepositoryItem this[string name]
        {
            get
            {
                foreach (RepositoryItem i in List) if (i.Name == name) return i;
                return null;
            }
        }
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(RepositoryItem item) { List.Remove(item); }
        public bool Contains(RepositoryItem item) { return List.Contains(item); }
    }

    internal static class ListHelper
    {
        public static IList GetList(object dataSource)
        {
            if (dataSource == null) return new object[0];
            var source = dataSource as IListSource;
            if (source != null) return source.GetList();
            var list = dataSource as IList;
            if (list != null) return list;
            var enumerable = dataSource as IEnumerable;
            if (enumerable != null && !(dataSource is string))
            {
                var result = new ArrayList();
                foreach (var o in enumerable) result.Add(o);
                return result;
            }
            return new[] { dataSource };
        }

        public static PropertyDescriptorCollection GetProperties(object dataSource, IList rows)
        {
            var typed = rows as ITypedList;
            if (typed != null) return typed.GetItemProperties(null);
            if (rows != null && rows.Count > 0 && rows[0] != null) return TypeDescriptor.GetProperties(rows[0]);
            if (rows != null)
            {
                var t = rows.GetType();
                if (t.IsGenericType && t.GetGenericArguments().Length == 1) return TypeDescriptor.GetProperties(t.GetGenericArguments()[0]);
                if (t.IsArray) return TypeDescriptor.GetProperties(t.GetElementType());
            }
            return null;
        }

        public static object GetValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            var drv = row as System.Data.DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(member) ? drv[member] : null;
            var dr = row as System.Data.DataRow;
            if (dr != null) return dr.Table.Columns.Contains(member) ? dr[member] : null;
            var dict = row as IDictionary;
            if (dict != null) return dict.Contains(member) ? dict[member] : null;
            object current = row;
            foreach (var part in member.Split('.'))
            {
                if (current == null) return null;
                var prop = TypeDescriptor.GetProperties(current).Find(part, false);
                if (prop == null) return null;
                current = prop.GetValue(current);
            }
            return current;
        }

        public static bool ValuesEqual(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
            {
                try
                {
                    if (a.GetType().IsEnum || b.GetType().IsEnum)
                        return Convert.ToInt64(a, CultureInfo.InvariantCulture) == Convert.ToInt64(b, CultureInfo.InvariantCulture);
                    return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }
    }
}

namespace DevExpress.XtraEditors.ListControls
{
    using DevExpress.XtraEditors.Repository;

    public class LookUpListDataAdapter
    {
        private readonly RepositoryItemLookUpEdit _item;
        private object _dataSource;

        public LookUpListDataAdapter(RepositoryItemLookUpEdit item)
        {
            _item = item;
            _dataSource = item?.DataSource;
        }

        public RepositoryItemLookUpEdit Item { get { return _item; } }
        public string FilterPrefix { get; set; }
        public string FilterField
        {
            get { return _filterField ?? _item?.DisplayMember; }
            set { _filterField = value; }
        }

        private string _filterField;

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; OnDataSourceChanged(); }
        }

        public string FilterExpression { get { return CreateFilterExpression(); } }

        protected virtual void OnDataSourceChanged()
        {
        }

        protected virtual string CreateFilterExpression()
        {
            if (string.IsNullOrEmpty(FilterPrefix)) return string.Empty;
            return string.Format(CultureInfo.InvariantCulture, "StartsWith([{0}], '{1}')", FilterField, FilterPrefix.Replace("'", "''"));
        }

        public virtual IList GetAllRows()
        {
            return ListHelper.GetList(_dataSource ?? _item?.DataSource);
        }

        public virtual IList GetFilteredRows()
        {
            var rows = GetAllRows();
            var expression = FilterExpression;
            if (string.IsNullOrEmpty(expression)) return rows;
            var conditions = ParseFilter(expression);
            var result = new ArrayList();
            foreach (var row in rows)
            {
                bool match = true;
                foreach (var c in conditions)
                {
                    var text = ListHelper.GetValue(row, c.Field)?.ToString() ?? string.Empty;
                    bool ok = c.StartsWith
                        ? text.StartsWith(c.Value, StringComparison.CurrentCultureIgnoreCase)
                        : text.IndexOf(c.Value, StringComparison.CurrentCultureIgnoreCase) >= 0;
                    if (!ok) { match = false; break; }
                }
                if (match) result.Add(row);
            }
            return result;
        }

        private struct FilterCondition
        {
            public string Field;
            public string Value;
            public bool StartsWith;
        }

        private static List<FilterCondition> ParseFilter(string expression)
        {
            var result = new List<FilterCondition>();
            var like = new System.Text.RegularExpressions.Regex(@"^\[(?<f>[^\]]+)\]\s+Like\s+'(?<v>(?:[^']|'')*)'$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var starts = new System.Text.RegularExpressions.Regex(@"^StartsWith\(\[(?<f>[^\]]+)\],\s*'(?<v>(?:[^']|'')*)'\)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            foreach (var part in System.Text.RegularExpressions.Regex.Split(expression, @"\s+AND\s+", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                var p = part.Trim();
                var m = like.Match(p);
                if (m.Success)
                {
                    var v = m.Groups["v"].Value.Replace("''", "'");
                    bool leading = v.StartsWith("%"), trailing = v.EndsWith("%");
                    result.Add(new FilterCondition { Field = m.Groups["f"].Value, Value = v.Trim('%'), StartsWith = !leading && trailing });
                    continue;
                }
                m = starts.Match(p);
                if (m.Success) result.Add(new FilterCondition { Field = m.Groups["f"].Value, Value = m.Groups["v"].Value.Replace("''", "'"), StartsWith = true });
            }
            return result;
        }

        public int ItemCount { get { return GetFilteredRows().Count; } }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    public class MaskProperties
    {
        private string _editMask = string.Empty;
        private MaskType _maskType;

        public event EventHandler Changed;

        public string EditMask { get { return _editMask; } set { _editMask = value ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); } }
        public MaskType MaskType { get { return _maskType; } set { _maskType = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public bool SaveLiteral { get; set; } = true;
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool BeepOnError { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public System.Globalization.CultureInfo Culture { get; set; }

        public void Assign(MaskProperties source)
        {
            if (source == null) return;
            _editMask = source._editMask;
            _maskType = source._maskType;
            UseMaskAsDisplayFormat = source.UseMaskAsDisplayFormat;
            ShowPlaceHolders = source.ShowPlaceHolders;
            PlaceHolder = source.PlaceHolder;
            SaveLiteral = source.SaveLiteral;
            IgnoreMaskBlank = source.IgnoreMaskBlank;
            AutoComplete = source.AutoComplete;
        }

        public bool IsMatch(string text)
        {
            if (string.IsNullOrEmpty(_editMask)) return true;
            switch (_maskType)
            {
                case MaskType.RegEx:
                    return System.Text.RegularExpressions.Regex.IsMatch(text ?? string.Empty, "^(" + _editMask + ")$");
                case MaskType.Numeric:
                    decimal d;
                    return string.IsNullOrEmpty(text) || decimal.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out d);
                case MaskType.DateTime:
                case MaskType.DateTimeAdvancingCaret:
                    DateTime dt;
                    return string.IsNullOrEmpty(text) || DateTime.TryParse(text, out dt);
                default:
                    return true;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        private DevExpress.XtraGrid.Views.Grid.GridView _view;

        public override string EditorTypeName { get { return "GridLookUpEdit"; } }

        public DevExpress.XtraGrid.Views.Grid.GridView View
        {
            get { return _view ?? (_view = new DevExpress.XtraGrid.Views.Grid.GridView()); }
            set { _view = value; OnPropertiesChanged(); }
        }

        public bool ShowFooter { get; set; } = true;

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemGridLookUpEdit;
            if (source == null) return;
            _view = source._view;
            ShowFooter = source.ShowFooter;
        }
    }
}
