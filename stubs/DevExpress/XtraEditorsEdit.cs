// Stand-in for the DevExpress WinForms suite: DevExpress.XtraEditors value editors (text, memo, button, popup, combo, look-up, date, time, spin, check, picture, track bar, progress bars).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Value editors built by hosting stock WinForms controls (a TextBox, DateTimePicker,
    /// NumericUpDown, CheckBox, PictureBox, TrackBar, ProgressBar or ListBox) inside a BaseEdit,
    /// unlike DevExpress, whose editors paint themselves through skins. The BaseEdit editors keep
    /// their value in BaseEdit and route each change through SetEditValue. SetEditValue converts
    /// the value, raises the Properties' changing and changed events, and then refreshes the hosted
    /// control through UpdateDisplay. Where a hosted control reports a change, it comes back in as
    /// a user edit. Settings live on a lazily created repository item; OnPropertiesChangedCore
    /// drops the cached view info and reapplies those settings through OnPropertiesChanged.
    /// Drop-down editors open a ToolStripDropDown holding a list box, or, for ColorEdit, a modal
    /// ColorDialog.
    /// </summary>
    public class BaseEdit : BaseControl
    {
        private RepositoryItem _properties;
        private object _editValue;
        private BaseEditViewInfo _viewInfo;
        private ErrorProvider _errorProvider;
        private string _errorText;
        private bool _isModified;
        private int _lockEditValue;

        public BaseEdit()
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
            BackColor = SystemColors.Window;
            Size = new Size(100, 20);
        }

        public event EventHandler EditValueChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { Properties.EditValueChanging += value; } remove { Properties.EditValueChanging -= value; } }
        public event EventHandler Modified { add { Properties.Modified += value; } remove { Properties.Modified -= value; } }
        public event ConvertEditValueEventHandler ParseEditValue { add { Properties.ParseEditValue += value; } remove { Properties.ParseEditValue -= value; } }
        public event ConvertEditValueEventHandler FormatEditValue { add { Properties.FormatEditValue += value; } remove { Properties.FormatEditValue -= value; } }
        public event CustomDisplayTextEventHandler CustomDisplayText { add { Properties.CustomDisplayText += value; } remove { Properties.CustomDisplayText -= value; } }
        public event InvalidValueExceptionEventHandler InvalidValue;

        public virtual string EditorTypeName
        {
            get { return "BaseEdit"; }
        }

        protected virtual EditorClassInfo EditorClassInfo
        {
            get { return EditorRegistrationInfo.Default.Editors[EditorTypeName]; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = CreateRepositoryItem();
                    _properties.OwnerEdit = this;
                }
                return _properties;
            }
        }

        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return EditorClassInfo?.CreateRepositoryItem() ?? new RepositoryItem();
        }

        public BaseEditViewInfo ViewInfo
        {
            get
            {
                if (_viewInfo == null)
                {
                    _viewInfo = Properties.CreateViewInfo();
                    _viewInfo.EditValue = _editValue;
                }
                return _viewInfo;
            }
        }

        [Bindable(true), DefaultValue(null)]
        public virtual object EditValue
        {
            get { return _editValue; }
            set { SetEditValue(value, false); }
        }

        public override string Text
        {
            get { return GetText(); }
            set { SetText(value); }
        }

        public virtual bool IsModified
        {
            get { return _isModified; }
            set { _isModified = value; }
        }

        public bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; }
        }

        public static ErrorIconAlignment DefaultErrorIconAlignment { get; set; } = ErrorIconAlignment.MiddleRight;
        public bool EnterMoveNextControl { get; set; }
        /// <summary>
        /// Only stored in this stub, unlike DevExpress, where turning it off stops the editor from
        /// showing its tooltips.
        /// </summary>
        public bool ShowToolTips { get; set; } = true;
        public bool InplaceType { get; set; }
        public object OldEditValue { get; private set; }
        public bool IsEditorActive { get { return ContainsFocus; } }
        public virtual bool EditorContainsFocus { get { return ContainsFocus; } }
        /// <summary>
        /// Only stored in this stub; DevExpress uses it to show the editor's menus through a bar
        /// manager, while the TextEdit menu here ignores it.
        /// </summary>
        public object MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public virtual string DisplayText { get { return Properties.GetDisplayText(EditValue); } }
        public ErrorIconAlignment ErrorIconAlignment { get; set; } = DefaultErrorIconAlignment;
        public Image ErrorIcon { get; set; }

        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                _errorText = value;
                if (string.IsNullOrEmpty(value) && _errorProvider == null) return;
                // The error is shown by a WinForms ErrorProvider icon placed beside the control,
                // unlike DevExpress, which draws the error icon inside the editor's own bounds.
                if (_errorProvider == null) _errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                _errorProvider.SetIconAlignment(this, ErrorIconAlignment);
                _errorProvider.SetError(this, value ?? string.Empty);
            }
        }

        public virtual bool DoValidate()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        public virtual void Reset()
        {
            EditValue = null;
        }

        public virtual void SelectAll()
        {
        }

        public void CancelLookUp()
        {
        }

        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, which passes the given key on to the
        /// editor, as when a grid opens an in-place editor with a keystroke.
        /// </summary>
        public virtual void SendKey(object message, KeyPressEventArgs e)
        {
        }

        public virtual void Refresh(bool full)
        {
            Refresh();
        }

        public virtual void RefreshEditValue()
        {
            UpdateDisplay();
        }

        protected virtual void SetEditValue(object value, bool fromUser)
        {
            // An empty value arrives as DBNull from Mono's data binding; it is kept as null, so an
            // empty editor neither counts as changed nor hands DBNull back to the bound property.
            if (value is DBNull) value = null;
            value = Properties.ConvertEditValue(value);
            if (Equals(_editValue, value)) return;
            if (_lockEditValue > 0)
            {
                _editValue = value;
                return;
            }
            var changing = new ChangingEventArgs(_editValue, value);
            Properties.RaiseEditValueChanging(changing);
            if (changing.Cancel)
            {
                UpdateDisplay();
                return;
            }
            OldEditValue = _editValue;
            _editValue = changing.NewValue;
            if (_viewInfo != null) _viewInfo.EditValue = _editValue;
            if (fromUser)
            {
                _isModified = true;
                Properties.RaiseModified(EventArgs.Empty);
            }
            else
            {
                UpdateDisplay();
            }
            OnEditValueChanged();
        }

        protected void LockEditValue() { _lockEditValue++; }
        protected void UnlockEditValue() { if (_lockEditValue > 0) _lockEditValue--; }

        protected virtual void OnEditValueChanged()
        {
            Properties.RaiseEditValueChanged(EventArgs.Empty);
            base.OnTextChanged(EventArgs.Empty);
        }

        protected virtual string GetText()
        {
            return DisplayText ?? string.Empty;
        }

        protected virtual void SetText(string value)
        {
            EditValue = value;
        }

        protected virtual void UpdateDisplay()
        {
            Invalidate();
        }

        internal void OnPropertiesChangedCore()
        {
            _viewInfo = null;
            OnPropertiesChanged();
        }

        protected override void OnPropertiesChanged()
        {
            UpdateDisplay();
        }

        public BaseEditViewInfo GetViewInfo()
        {
            return ViewInfo;
        }

        protected void RaiseInvalidValue(InvalidValueExceptionEventArgs e)
        {
            InvalidValue?.Invoke(this, e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Properties.RaiseEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Properties.RaiseLeave(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            Properties.RaiseValidating(e);
            base.OnValidating(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Properties.RaiseClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Properties.RaiseDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Properties.RaiseKeyDown(e);
            if (!e.Handled && EnterMoveNextControl && e.KeyCode == Keys.Enter)
            {
                var form = FindForm();
                form?.SelectNextControl(this, !e.Shift, true, true, true);
                e.Handled = true;
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            Properties.RaiseKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            Properties.RaiseKeyPress(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Properties.RaiseMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Properties.RaiseMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Properties.RaiseMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Properties.RaiseMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateDisplay();
        }

        protected void ForwardEvents(Control inner)
        {
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.MouseDown += (s, e) => OnMouseDown(TranslateMouse(inner, e));
            inner.MouseUp += (s, e) => OnMouseUp(TranslateMouse(inner, e));
            inner.MouseMove += (s, e) => OnMouseMove(TranslateMouse(inner, e));
            inner.MouseClick += (s, e) => OnMouseClick(TranslateMouse(inner, e));
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
        }

        private MouseEventArgs TranslateMouse(Control inner, MouseEventArgs e)
        {
            var p = PointToClient(inner.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Draws a plain one-pixel border in system colors, highlighted while focused, unlike
            // DevExpress, which paints skinned borders.
            if (Properties.BorderStyle != BorderStyles.NoBorder && ClientSize.Width > 1 && ClientSize.Height > 1)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Focused || ContainsFocus ? SystemColors.Highlight : SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _errorProvider?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class TextBoxMaskBox : TextBox
    {
        internal TextBoxMaskBox() { }
        public BaseEdit OwnerEdit { get; internal set; }
        public string MaskBoxText { get { return Text; } set { Text = value; } }
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBoxMaskBox _maskBox;
        private bool _updatingText;

        public TextEdit()
        {
            _maskBox = new TextBoxMaskBox { OwnerEdit = this, BorderStyle = System.Windows.Forms.BorderStyle.None };
            _maskBox.TextChanged += MaskBoxTextChanged;
            _maskBox.ContextMenuStrip = new ContextMenuStrip();
            _maskBox.ContextMenuStrip.Opening += MaskBoxMenuOpening;
            ForwardEvents(_maskBox);
            Controls.Add(_maskBox);
            Padding = new Padding(3, 3, 3, 2);
            LayoutInner();
        }

        public override string EditorTypeName { get { return "TextEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties { get { return base.Properties as RepositoryItemTextEdit; } }

        public TextBoxMaskBox MaskBox { get { return _maskBox; } }

        public int SelectionStart { get { return _maskBox.SelectionStart; } set { _maskBox.SelectionStart = value; } }
        public int SelectionLength { get { return _maskBox.SelectionLength; } set { _maskBox.SelectionLength = value; } }
        public string SelectedText { get { return _maskBox.SelectedText; } set { _maskBox.SelectedText = value; } }
        public bool CanUndo { get { return _maskBox.CanUndo; } }

        public override void SelectAll() { _maskBox.SelectAll(); }

        private DevExpress.Utils.Menu.DXPopupMenu _menu;

        private void MaskBoxMenuOpening(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            if (Properties.ContextMenuStrip != null)
            {
                Properties.ContextMenuStrip.Show(_maskBox, _maskBox.PointToClient(Cursor.Position));
                return;
            }
            if (_menu == null) _menu = new DevExpress.Utils.Menu.DXPopupMenu();
            _menu.Items.Clear();
            bool editable = !Properties.ReadOnly && _maskBox.Enabled;
            _menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Undo", (s, a) => Undo()) { Enabled = editable && _maskBox.CanUndo });
            _menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Cut", (s, a) => Cut()) { Enabled = editable && _maskBox.SelectionLength > 0, BeginGroup = true });
            _menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Copy", (s, a) => Copy()) { Enabled = _maskBox.SelectionLength > 0 });
            _menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Paste", (s, a) => Paste()) { Enabled = editable && Clipboard.ContainsText() });
            _menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Delete", (s, a) => SelectedText = string.Empty) { Enabled = editable && _maskBox.SelectionLength > 0 });
            _menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Select All", (s, a) => SelectAll()) { Enabled = _maskBox.TextLength > 0, BeginGroup = true });
            var location = _maskBox.PointToClient(Cursor.Position);
            Properties.RaiseBeforeShowMenu(new BeforeShowMenuEventArgs(_menu, location));
            _menu.Show(null, _maskBox, location);
        }
        public void DeselectAll() { _maskBox.DeselectAll(); }
        public void Select(int start, int length) { _maskBox.Select(start, length); }
        public void Copy() { _maskBox.Copy(); }
        public void Cut() { _maskBox.Cut(); }
        public void Paste() { _maskBox.Paste(); }
        public void Undo() { _maskBox.Undo(); }
        public void ScrollToCaret() { _maskBox.ScrollToCaret(); }

        protected virtual Control TextArea { get { return _maskBox; } }

        protected override string GetText()
        {
            return _maskBox.Text;
        }

        protected override void SetText(string value)
        {
            _maskBox.Text = value ?? string.Empty;
            if (!Focused && !ContainsFocus) EditValue = ParseText(_maskBox.Text);
        }

        protected virtual object ParseText(string text)
        {
            bool handled;
            var parsed = Properties.RaiseParseEditValue(text, out handled);
            if (handled) return parsed;
            var mask = Properties.Mask;
            // Only a numeric mask is used, and only to parse the text once typed; typing itself is
            // not restricted by any mask, unlike DevExpress, which enforces the edit mask as the
            // user types.
            if (!string.IsNullOrEmpty(mask.EditMask) && mask.MaskType == Mask.MaskType.Numeric)
            {
                decimal d;
                // An emptied numeric box gives null only where null input is allowed; otherwise it keeps its value.
                if (string.IsNullOrEmpty(text)) return Properties.AllowNullInput ? null : EditValue;
                if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d))
                {
                    if (EditValue is int) return (int)d;
                    if (EditValue is long) return (long)d;
                    if (EditValue is double) return (double)d;
                    return d;
                }
                return EditValue;
            }
            if (EditValue != null && !(EditValue is string))
            {
                try
                {
                    var type = EditValue.GetType();
                    if (string.IsNullOrEmpty(text)) return null;
                    if (type.IsEnum) return Enum.Parse(type, text, true);
                    return Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    return text;
                }
            }
            return text;
        }

        protected virtual string FormatForEdit(object value)
        {
            var formatted = Properties.RaiseFormatEditValue(value);
            if (!ReferenceEquals(formatted, value)) return formatted?.ToString() ?? string.Empty;
            if (value == null || value is DBNull) return string.Empty;
            if (!string.IsNullOrEmpty(Properties.EditFormat.FormatString)) return Properties.EditFormat.GetDisplayText(value);
            return Properties.GetDisplayText(value);
        }

        private void MaskBoxTextChanged(object sender, EventArgs e)
        {
            if (_updatingText) return;
            if (Properties.ReadOnly) return;
            SetEditValue(ParseText(_maskBox.Text), true);
            base.OnTextChanged(EventArgs.Empty);
        }

        protected override void OnEditValueChanged()
        {
            Properties.RaiseEditValueChanged(EventArgs.Empty);
        }

        protected void SyncMaskText()
        {
            var text = FormatForEdit(EditValue);
            if (_maskBox.Text == text) return;
            _updatingText = true;
            try { _maskBox.Text = text; }
            finally { _updatingText = false; }
        }

        protected override void UpdateDisplay()
        {
            var text = FormatForEdit(EditValue);
            if (_maskBox.Text != text)
            {
                _updatingText = true;
                try { _maskBox.Text = text; }
                finally { _updatingText = false; }
                base.OnTextChanged(EventArgs.Empty);
            }
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            _maskBox.ReadOnly = p.ReadOnly;
            _maskBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            _maskBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            _maskBox.PasswordChar = p.UseSystemPasswordChar ? '\0' : p.PasswordChar;
            _maskBox.CharacterCasing = p.CharacterCasing;
            _maskBox.HideSelection = p.HideSelection;
            if (p.Appearance.Options.UseFont) { _maskBox.Font = p.Appearance.Font; Font = p.Appearance.Font; }
            if (p.Appearance.Options.UseForeColor) _maskBox.ForeColor = p.Appearance.ForeColor;
            if (p.Appearance.Options.UseBackColor) { BackColor = p.Appearance.BackColor; }
            var h = p.Appearance.TextOptions.HAlignment;
            _maskBox.TextAlign = h == HorzAlignment.Center ? HorizontalAlignment.Center : h == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            ApplyAutoHeight();
            LayoutInner();
            base.OnPropertiesChanged();
        }

        protected virtual void ApplyAutoHeight()
        {
            if (Properties.AutoHeight && Dock != DockStyle.Fill && Dock != DockStyle.Left && Dock != DockStyle.Right)
            {
                int h = _maskBox.PreferredHeight + Padding.Vertical + 2;
                if (Height != h) Height = h;
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_maskBox == null) return;
            _maskBox.BackColor = BackColor == Color.Transparent ? SystemColors.Window : BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            if (_maskBox != null) _maskBox.ForeColor = ForeColor;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (_maskBox == null) return;
            _maskBox.Font = Font;
            ApplyAutoHeight();
            LayoutInner();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (TextArea.Visible && TextArea.CanFocus) TextArea.Focus();
        }

        protected override void OnLeave(EventArgs e)
        {
            UpdateDisplay();
            base.OnLeave(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutInner();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutInner();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OnPropertiesChanged();
        }

        protected virtual Rectangle GetTextAreaBounds()
        {
            return new Rectangle(Padding.Left, Padding.Top, Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
        }

        protected virtual void LayoutInner()
        {
            if (_maskBox == null) return;
            var r = GetTextAreaBounds();
            if (!_maskBox.Multiline)
            {
                int h = _maskBox.PreferredHeight;
                r = new Rectangle(r.X, r.Y + Math.Max(0, (r.Height - h) / 2), r.Width, Math.Min(h, Math.Max(r.Height, h)));
            }
            TextArea.Bounds = r;
            if (!ReferenceEquals(TextArea, _maskBox)) _maskBox.Bounds = r;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(Math.Max(Width, 100), _maskBox.PreferredHeight + Padding.Vertical + 2);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            MaskBox.Multiline = true;
            MaskBox.AcceptsReturn = true;
            MaskBox.ScrollBars = ScrollBars.Vertical;
            Size = new Size(100, 96);
        }

        public override string EditorTypeName { get { return "MemoEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties { get { return base.Properties as RepositoryItemMemoEdit; } }

        public string[] Lines { get { return MaskBox.Lines; } set { MaskBox.Lines = value; } }

        protected override void ApplyAutoHeight()
        {
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            if (p != null)
            {
                MaskBox.ScrollBars = p.ScrollBars;
                MaskBox.WordWrap = p.WordWrap;
                MaskBox.AcceptsReturn = p.AcceptsReturn;
                MaskBox.AcceptsTab = p.AcceptsTab;
            }
            base.OnPropertiesChanged();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return Size;
        }
    }

    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel _buttonPanel;

        public ButtonEdit()
        {
            _buttonPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, WrapContents = false, AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, BackColor = Color.Transparent };
            Controls.Add(_buttonPanel);
        }

        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties { get { return base.Properties as RepositoryItemButtonEdit; } }

        public void PerformClick(EditorButton button)
        {
            if (button == null || !button.Enabled) return;
            OnPressButton(button);
        }

        protected virtual void OnPressButton(EditorButton button)
        {
            Properties.RaiseButtonPressed(new ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(new ButtonPressedEventArgs(button));
        }

        protected override void OnPropertiesChanged()
        {
            RebuildButtons();
            var style = Properties.TextEditStyle;
            MaskBox.Visible = style != TextEditStyles.HideTextEditor;
            if (style == TextEditStyles.DisableTextEditor) MaskBox.ReadOnly = true;
            base.OnPropertiesChanged();
            if (style == TextEditStyles.DisableTextEditor) MaskBox.ReadOnly = true;
        }

        private void RebuildButtons()
        {
            if (_buttonPanel == null) return;
            foreach (Control c in _buttonPanel.Controls) c.Dispose();
            _buttonPanel.Controls.Clear();
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                var button = b;
                var ctl = new EditorButtonControl(button) { Enabled = button.Enabled && Enabled, Margin = Padding.Empty };
                ctl.Click += (s, e) => { if (!Properties.ReadOnly || button.Kind != ButtonPredefines.Combo) PerformClick(button); };
                if (!string.IsNullOrEmpty(button.ToolTip)) SharedToolTip.SetToolTip(ctl, button.ToolTip);
                _buttonPanel.Controls.Add(ctl);
            }
            LayoutInner();
        }

        protected override Rectangle GetTextAreaBounds()
        {
            var r = base.GetTextAreaBounds();
            if (_buttonPanel == null) return r;
            int w = 0;
            foreach (Control c in _buttonPanel.Controls) w += c.Width;
            _buttonPanel.Bounds = new Rectangle(ClientSize.Width - w - 1, 1, w, Math.Max(0, ClientSize.Height - 2));
            foreach (Control c in _buttonPanel.Controls) c.Height = _buttonPanel.Height;
            return new Rectangle(r.X, r.Y, Math.Max(0, r.Width - w), r.Height);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            RebuildButtons();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (Properties.TextEditStyle != TextEditStyles.Standard && !Properties.ReadOnly)
            {
                foreach (EditorButton b in Properties.Buttons)
                {
                    if (b.IsDefaultButton && b.Visible) { PerformClick(b); break; }
                }
            }
        }
    }

    internal class EditorButtonControl : Control
    {
        private readonly EditorButton _button;
        private bool _pressed;

        public EditorButtonControl(EditorButton button)
        {
            _button = button;
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            var textWidth = string.IsNullOrEmpty(button.Caption) ? 0 : TextRenderer.MeasureText(button.Caption, Font).Width + 6;
            int w = button.Width > 0 ? button.Width : Math.Max(17, Math.Max(textWidth, (button.Image?.Width ?? 0) + 6));
            Size = new Size(w, 18);
            Cursor = Cursors.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e) { _pressed = true; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { _pressed = false; Invalidate(); base.OnMouseUp(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            var r = ClientRectangle;
            ControlPaint.DrawButton(e.Graphics, r, !Enabled ? ButtonState.Inactive : _pressed ? ButtonState.Pushed : ButtonState.Normal);
            var color = Enabled ? SystemColors.ControlText : SystemColors.GrayText;
            if (_button.Image != null)
            {
                e.Graphics.DrawImage(_button.Image, r.X + (r.Width - _button.Image.Width) / 2, r.Y + (r.Height - _button.Image.Height) / 2);
                return;
            }
            if (!string.IsNullOrEmpty(_button.Caption) || _button.Kind == ButtonPredefines.Glyph)
            {
                TextRenderer.DrawText(e.Graphics, _button.Caption, Font, r, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }
            // Predefined button kinds are drawn as text characters on a standard button frame,
            // unlike DevExpress, which draws skinned glyph images.
            string glyph;
            switch (_button.Kind)
            {
                case ButtonPredefines.Ellipsis: glyph = "..."; break;
                case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: glyph = "x"; break;
                case ButtonPredefines.Plus: glyph = "+"; break;
                case ButtonPredefines.Minus: glyph = "-"; break;
                case ButtonPredefines.OK: glyph = "OK"; break;
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp: glyph = "\u25B2"; break;
                case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: glyph = "\u25C4"; break;
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight: glyph = "\u25BA"; break;
                case ButtonPredefines.Search: glyph = "?"; break;
                case ButtonPredefines.Undo: glyph = "\u21B6"; break;
                case ButtonPredefines.Redo: glyph = "\u21B7"; break;
                default: glyph = "\u25BC"; break;
            }
            TextRenderer.DrawText(e.Graphics, glyph, Font, r, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown _dropDown;
        private Control _popupControl;
        private bool _closing;

        public event CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }
        public event EventHandler Popup { add { Properties.Popup += value; } remove { Properties.Popup -= value; } }
        public event CancelEventHandler QueryCloseUp { add { Properties.QueryCloseUp += value; } remove { Properties.QueryCloseUp -= value; } }
        public event CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }
        public event ClosedEventHandler Closed { add { Properties.Closed += value; } remove { Properties.Closed -= value; } }

        public override string EditorTypeName { get { return "PopupBaseEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBase Properties { get { return base.Properties as RepositoryItemPopupBase; } }

        public bool IsPopupOpen { get { return _dropDown != null && _dropDown.Visible; } }

        public virtual void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly || !Enabled) return;
            var query = new CancelEventArgs();
            Properties.RaiseQueryPopUp(query);
            if (query.Cancel) return;
            _popupControl = CreatePopupControl();
            if (_popupControl == null) return;
            // The popup is a ToolStripDropDown shown below the editor, unlike DevExpress, which
            // opens its own popup form.
            var host = new ToolStripControlHost(_popupControl) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = _popupControl.Size };
            _dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            _dropDown.Items.Add(host);
            _dropDown.Closed += DropDownClosed;
            Properties.RaisePopup(EventArgs.Empty);
            _dropDown.Show(this, new Point(0, Height));
            _popupControl.Focus();
        }

        public virtual void ClosePopup()
        {
            ClosePopupCore(true);
        }

        public virtual void CancelPopup()
        {
            ClosePopupCore(false);
        }

        protected void ClosePopupCore(bool accept)
        {
            if (!IsPopupOpen || _closing) return;
            var query = new CancelEventArgs();
            Properties.RaiseQueryCloseUp(query);
            if (query.Cancel) return;
            _closing = true;
            try
            {
                object value = accept ? GetPopupValue(_popupControl) : EditValue;
                var closeUp = new CloseUpEventArgs(value, accept, accept ? PopupCloseMode.Normal : PopupCloseMode.Cancel);
                _dropDown.Close();
                Properties.RaiseCloseUp(closeUp);
                if (closeUp.AcceptValue && accept) AcceptPopupValue(closeUp.Value);
                Properties.RaiseClosed(new ClosedEventArgs(closeUp.CloseMode));
            }
            finally
            {
                _closing = false;
                DisposePopup();
            }
        }

        private void DropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Mono keeps a shown drop-down as the keyboard capture after it closes, until a click
            // outside its former bounds, and drops the keys typed meanwhile; the closed popup gives
            // it up (ToolStrip.KeyboardActive, internal to Mono's WinForms).
            typeof(ToolStrip).GetProperty("KeyboardActive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(sender, false);
            if (_closing) return;
            Properties.RaiseClosed(new ClosedEventArgs(PopupCloseMode.Cancel));
            BeginInvokeIfCreated(DisposePopup);
        }

        private void BeginInvokeIfCreated(Action action)
        {
            if (IsHandleCreated) BeginInvoke(action);
            else action();
        }

        /// <summary>
        /// The closed drop-down is left to the collector: Mono's message loop keeps the last shown
        /// drop-down as its keyboard capture and fails on the next click if it was disposed.
        /// </summary>
        private void DisposePopup()
        {
            _dropDown = null;
            _popupControl = null;
        }

        protected virtual Control CreatePopupControl()
        {
            return null;
        }

        protected virtual object GetPopupValue(Control popupControl)
        {
            return EditValue;
        }

        protected virtual void AcceptPopupValue(object value)
        {
            SetEditValue(value, false);
            IsModified = true;
        }

        protected int PopupWidth(int preferred)
        {
            return Math.Max(Width, preferred);
        }

        protected override void OnPressButton(EditorButton button)
        {
            base.OnPressButton(button);
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown || button.IsDefaultButton && button.Kind != ButtonPredefines.Ellipsis && button.Kind != ButtonPredefines.Glyph)
            {
                if (IsPopupOpen) CancelPopup();
                else ShowPopup();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if ((e.Alt && e.KeyCode == Keys.Down) || e.KeyCode == Keys.F4)
            {
                ShowPopup();
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) DisposePopup();
            base.Dispose(disposing);
        }

        internal ListBox CreateListPopup(IList items, Func<object, string> text, int selectedIndex, int rows, int itemHeight)
        {
            var list = new ListBox { IntegralHeight = false, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, Font = Font };
            list.FormattingEnabled = true;
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.ItemHeight = itemHeight > 0 ? itemHeight : Font.Height + 3;
            list.DrawItem += (s, e) =>
            {
                if (e.Index < 0) return;
                e.DrawBackground();
                TextRenderer.DrawText(e.Graphics, text(list.Items[e.Index]), e.Font, e.Bounds, (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            };
            list.Format += (s, e) => e.Value = text(e.ListItem);
            foreach (var item in items) list.Items.Add(item);
            if (selectedIndex >= 0 && selectedIndex < list.Items.Count) list.SelectedIndex = selectedIndex;
            int visibleRows = Math.Max(1, Math.Min(rows > 0 ? rows : 7, Math.Max(1, list.Items.Count)));
            list.Size = new Size(Width, visibleRows * list.ItemHeight + 4);
            list.MouseClick += (s, e) => { if (list.IndexFromPoint(e.Location) >= 0) ClosePopup(); };
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { ClosePopup(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { CancelPopup(); e.Handled = true; }
            };
            return list;
        }
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }
        public event EventHandler SelectedValueChanged { add { Properties.SelectedValueChanged += value; } remove { Properties.SelectedValueChanged -= value; } }

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties { get { return base.Properties as RepositoryItemComboBox; } }

        public virtual int SelectedIndex
        {
            get { return IndexOfValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? ItemValue(Properties.Items[value]) : null; }
        }

        public virtual object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : EditValue; }
            set { int i = Properties.Items.IndexOf(value); if (i >= 0) SelectedIndex = i; else EditValue = value; }
        }

        protected virtual object ItemValue(object item)
        {
            return item;
        }

        protected virtual string ItemText(object item)
        {
            return item?.ToString() ?? string.Empty;
        }

        protected virtual int IndexOfValue(object value)
        {
            for (int i = 0; i < Properties.Items.Count; i++)
                if (Repository.ListHelper.ValuesEqual(ItemValue(Properties.Items[i]), value)) return i;
            return -1;
        }

        protected override Control CreatePopupControl()
        {
            var items = new ArrayList(Properties.Items);
            if (Properties.Sorted) items.Sort(Comparer.Default);
            return CreateListPopup(items, ItemText, items.IndexOf(SelectedItem), Properties.DropDownRows, Properties.DropDownItemHeight);
        }

        protected override object GetPopupValue(Control popupControl)
        {
            var list = popupControl as ListBox;
            return list == null || list.SelectedItem == null ? EditValue : ItemValue(list.SelectedItem);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!Properties.AllowMouseWheel || Properties.ReadOnly || Properties.Items.Count == 0) return;
            int i = SelectedIndex + (e.Delta > 0 ? -1 : 1);
            if (i >= 0 && i < Properties.Items.Count) SelectedIndex = i;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly || IsPopupOpen || e.Alt) return;
            if (e.KeyCode == Keys.Down && SelectedIndex < Properties.Items.Count - 1) { SelectedIndex++; e.Handled = true; }
            else if (e.KeyCode == Keys.Up && SelectedIndex > 0) { SelectedIndex--; e.Handled = true; }
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageComboBox Properties { get { return base.Properties as RepositoryItemImageComboBox; } }

        public ImageComboBoxItem SelectedItemImage { get { return SelectedItem as ImageComboBoxItem; } }

        protected override object ItemValue(object item)
        {
            var i = item as ImageComboBoxItem;
            return i != null ? i.Value : item;
        }

        /// <summary>
        /// The drop-down lists items by their description alone, unlike DevExpress, which also
        /// shows each item's image.
        /// </summary>
        protected override string ItemText(object item)
        {
            var i = item as ImageComboBoxItem;
            return i != null ? i.Description ?? string.Empty : base.ItemText(item);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            MaskBox.ReadOnly = true;
        }

        /// <summary>
        /// The edit box shows only the item's text, without the image DevExpress draws beside it.
        /// </summary>
        protected override string FormatForEdit(object value)
        {
            return Properties.GetDisplayText(value);
        }

        protected override object ParseText(string text)
        {
            return EditValue;
        }
    }

    public class MRUEdit : ComboBoxEdit
    {
        public event AddingMRUItemEventHandler AddingMRUItem { add { Properties.AddingMRUItem += value; } remove { Properties.AddingMRUItem -= value; } }

        public override string EditorTypeName { get { return "MRUEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMRUEdit Properties { get { return base.Properties as RepositoryItemMRUEdit; } }

        protected virtual void OnActionItemClick(ListItemActionInfo action)
        {
            if (action == null || action.Index < 0 || action.Index >= Properties.Items.Count) return;
            Properties.Items.RemoveAt(action.Index);
        }

        protected override void OnValidated(EventArgs e)
        {
            AddItemToTop(EditValue);
            base.OnValidated(e);
        }

        private void AddItemToTop(object value)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text)) return;
            if (!Properties.RaiseAddingMRUItem(text)) return;
            int i = Properties.Items.IndexOf(text);
            if (i == 0) return;
            if (i > 0) Properties.Items.RemoveAt(i);
            Properties.Items.Insert(0, text);
            while (Properties.MaxItemCount > 0 && Properties.Items.Count > Properties.MaxItemCount) Properties.Items.RemoveAt(Properties.Items.Count - 1);
        }

        protected override Control CreatePopupControl()
        {
            var list = (ListBox)base.CreatePopupControl();
            if (Properties.AllowRemoveMRUItems)
            {
                list.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Delete && list.SelectedIndex >= 0)
                    {
                        int index = Properties.Items.IndexOf(list.SelectedItem);
                        OnActionItemClick(new ListItemActionInfo(list.SelectedItem, index));
                        list.Items.RemoveAt(list.SelectedIndex);
                        e.Handled = true;
                    }
                };
            }
            return list;
        }
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        public event ProcessNewValueEventHandler ProcessNewValue { add { Properties.ProcessNewValue += value; } remove { Properties.ProcessNewValue -= value; } }

        public override string EditorTypeName { get { return "LookUpEditBase"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEditBase Properties { get { return base.Properties as RepositoryItemLookUpEditBase; } }

        public object GetSelectedDataRow()
        {
            return Properties.GetDataSourceRowByKeyValue(EditValue);
        }

        protected override string FormatForEdit(object value)
        {
            return Properties.GetDisplayText(value);
        }

        protected override object ParseText(string text)
        {
            if (Properties.TextEditStyle != TextEditStyles.Standard) return EditValue;
            if (string.IsNullOrEmpty(text)) return null;
            var key = Properties.GetKeyValueByDisplayValue(text);
            if (key != null) return key;
            object newValue;
            if (Properties.RaiseProcessNewValue(text, out newValue)) return Properties.GetKeyValueByDisplayValue(newValue) ?? newValue;
            return EditValue;
        }

        protected virtual IList GetPopupRows()
        {
            return Properties.GetRows();
        }

        protected override Control CreatePopupControl()
        {
            var rows = GetPopupRows();
            int selected = -1;
            for (int i = 0; i < rows.Count; i++)
                if (Repository.ListHelper.ValuesEqual(Properties.GetKeyValue(rows[i]), EditValue)) { selected = i; break; }
            var list = CreateListPopup(rows, RowText, selected, Properties.DropDownRows, Properties.DropDownItemHeight);
            if (Properties.PopupWidth > list.Width) list.Width = Properties.PopupWidth;
            return list;
        }

        protected virtual string RowText(object row)
        {
            var display = string.IsNullOrEmpty(Properties.DisplayMember) ? row : Repository.ListHelper.GetValue(row, Properties.DisplayMember);
            return Properties.DisplayFormat.GetDisplayText(display);
        }

        protected override object GetPopupValue(Control popupControl)
        {
            var list = popupControl as ListBox;
            return list == null || list.SelectedItem == null ? EditValue : Properties.GetKeyValue(list.SelectedItem);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            UpdateDisplay();
        }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName { get { return "LookUpEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties { get { return base.Properties as RepositoryItemLookUpEdit; } }

        public int ItemIndex
        {
            get
            {
                var rows = Properties.GetRows();
                for (int i = 0; i < rows.Count; i++)
                    if (Repository.ListHelper.ValuesEqual(Properties.GetKeyValue(rows[i]), EditValue)) return i;
                return -1;
            }
            set { EditValue = Properties.GetKeyValue(value); }
        }

        public object GetColumnValue(string fieldName)
        {
            var row = GetSelectedDataRow();
            return row == null ? null : Repository.ListHelper.GetValue(row, fieldName);
        }

        protected override IList GetPopupRows()
        {
            return Properties.DataAdapter.GetFilteredRows();
        }

        protected override string RowText(object row)
        {
            var columns = Properties.Columns;
            // Several visible columns are joined into one line of text separated by two spaces,
            // unlike DevExpress, which shows them as a grid with column headers.
            if (columns.VisibleCount <= 1 || !string.IsNullOrEmpty(Properties.DisplayMember) && columns.VisibleCount == 1) return base.RowText(row);
            var parts = new System.Collections.Generic.List<string>();
            foreach (LookUpColumnInfo c in columns)
                if (c.Visible) parts.Add(Repository.ListHelper.GetValue(row, c.FieldName)?.ToString() ?? string.Empty);
            return string.Join("  ", parts);
        }
    }

    public class GridLookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName { get { return "GridLookUpEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEdit Properties { get { return base.Properties as RepositoryItemGridLookUpEdit; } }

        /// <summary>
        /// The popup is the same plain list, each row joining its visible view columns as text,
        /// unlike DevExpress, which hosts a full grid view in the popup.
        /// </summary>
        protected override string RowText(object row)
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (DevExpress.XtraGrid.Columns.GridColumn c in Properties.View.Columns)
            {
                if (c.Visible && !string.IsNullOrEmpty(c.FieldName)) parts.Add(Repository.ListHelper.GetValue(row, c.FieldName)?.ToString() ?? string.Empty);
            }
            return parts.Count == 0 ? base.RowText(row) : string.Join("  ", parts);
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        private readonly DateTimePicker _picker;
        private bool _updating;

        public DateEdit()
        {
            // The value is shown in a WinForms DateTimePicker with its own drop-down calendar,
            // unlike DevExpress, which shows a text box with a calendar popup.
            _picker = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = false };
            _picker.ValueChanged += PickerValueChanged;
            ForwardEvents(_picker);
            Controls.Add(_picker);
            MaskBox.Visible = false;
        }

        public event EventHandler DateTimeChanged;

        public override string EditorTypeName { get { return "DateEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties { get { return base.Properties as RepositoryItemDateEdit; } }

        public DateTime DateTime
        {
            get { return EditValue is DateTime d ? d : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override Control TextArea { get { return _picker; } }

        public override void ShowPopup()
        {
            // Opens the picker's calendar by sending Alt+Down to it. Unlike
            // PopupBaseEdit.ShowPopup and DevExpress, it raises no QueryPopUp or Popup event and
            // does not check ReadOnly.
            _picker.Focus();
            SendKeys.Send("%{DOWN}");
        }

        private void PickerValueChanged(object sender, EventArgs e)
        {
            if (_updating || Properties.ReadOnly) return;
            object value = _picker.ShowCheckBox && !_picker.Checked ? null : (object)_picker.Value;
            SetEditValue(value, true);
            SyncMaskText();
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            DateTimeChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateDisplay()
        {
            if (_picker == null) { base.UpdateDisplay(); return; }
            _updating = true;
            try
            {
                var value = EditValue;
                // A DateTimePicker cannot be blank, so an empty value shows as an unchecked check
                // box next to the last shown date, unlike DevExpress, which shows the editor
                // empty.
                _picker.ShowCheckBox = Properties.AllowNullInput || value == null;
                if (value is DateTime d && d != Properties.NullDate)
                {
                    if (d < _picker.MinDate) d = _picker.MinDate;
                    if (d > _picker.MaxDate) d = _picker.MaxDate;
                    _picker.Value = d;
                    _picker.Checked = true;
                }
                else if (_picker.ShowCheckBox)
                {
                    _picker.Checked = false;
                }
            }
            finally
            {
                _updating = false;
            }
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            var mask = !string.IsNullOrEmpty(p.Mask.EditMask) ? p.Mask.EditMask : p.DisplayFormat.FormatString;
            // A one-character standard format such as "D" is skipped and the picker stays on its
            // short date format, unlike DevExpress, where standard format strings apply.
            if (!string.IsNullOrEmpty(mask) && mask.Length > 1)
            {
                _picker.Format = DateTimePickerFormat.Custom;
                _picker.CustomFormat = mask;
            }
            if (p.MinValue != DateTime.MinValue) _picker.MinDate = p.MinValue;
            if (p.MaxValue != DateTime.MinValue && p.MaxValue > _picker.MinDate) _picker.MaxDate = p.MaxValue;
            _picker.Enabled = !p.ReadOnly;
            base.OnPropertiesChanged();
            MaskBox.Visible = false;
        }

        protected override Rectangle GetTextAreaBounds()
        {
            return new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
        }

        protected override void ApplyAutoHeight()
        {
            if (Properties.AutoHeight && _picker != null && Dock != DockStyle.Fill && Height != _picker.PreferredSize.Height)
                Height = _picker.PreferredSize.Height;
        }

        protected override void LayoutInner()
        {
            if (_picker == null) return;
            _picker.Bounds = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
            foreach (Control c in Controls)
                if (c != _picker && c != MaskBox) c.Visible = false;
        }
    }

    public class BaseSpinEdit : ButtonEdit
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemBaseSpinEdit Properties { get { return base.Properties as RepositoryItemBaseSpinEdit; } }
    }

    public class SpinEdit : BaseSpinEdit
    {
        private readonly NumericUpDown _spin;
        private bool _updating;

        public SpinEdit()
        {
            // The value sits in a WinForms NumericUpDown with its own arrows, unlike DevExpress,
            // which draws spin buttons on the ButtonEdit. The ButtonEdit buttons inherited here
            // are hidden by LayoutInner.
            _spin = new NumericUpDown { BorderStyle = System.Windows.Forms.BorderStyle.None, Maximum = decimal.MaxValue, Minimum = decimal.MinValue };
            _spin.ValueChanged += SpinValueChanged;
            _spin.TextChanged += SpinValueChanged;
            ForwardEvents(_spin);
            Controls.Add(_spin);
            MaskBox.Visible = false;
        }

        public event EventHandler ValueChanged;

        public override string EditorTypeName { get { return "SpinEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties { get { return base.Properties as RepositoryItemSpinEdit; } }

        public decimal Value
        {
            get { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.InvariantCulture); }
            set { EditValue = value; }
        }

        protected override Control TextArea { get { return _spin; } }

        private void SpinValueChanged(object sender, EventArgs e)
        {
            if (_updating || Properties.ReadOnly) return;
            decimal v;
            if (!decimal.TryParse(_spin.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out v)) v = _spin.Value;
            v = Clamp(v);
            SetEditValue(v, true);
            SyncMaskText();
        }

        private decimal Clamp(decimal v)
        {
            var p = Properties;
            if (p.MinValue != 0m || p.MaxValue != 0m)
            {
                if (v < p.MinValue) v = p.MinValue;
                if (v > p.MaxValue) v = p.MaxValue;
            }
            if (!p.IsFloatValue) v = Math.Round(v);
            return v;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateDisplay()
        {
            if (_spin == null) { base.UpdateDisplay(); return; }
            _updating = true;
            try
            {
                var v = Value;
                if (v < _spin.Minimum) v = _spin.Minimum;
                if (v > _spin.Maximum) v = _spin.Maximum;
                _spin.Value = v;
            }
            finally
            {
                _updating = false;
            }
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            _updating = true;
            try
            {
                if (p.MinValue != 0m || p.MaxValue != 0m)
                {
                    _spin.Minimum = p.MinValue;
                    _spin.Maximum = Math.Max(p.MinValue, p.MaxValue);
                }
                else
                {
                    _spin.Minimum = decimal.MinValue;
                    _spin.Maximum = decimal.MaxValue;
                }
                _spin.Increment = p.Increment;
                _spin.DecimalPlaces = p.IsFloatValue ? DecimalPlacesOf(p.Mask.EditMask) : 0;
                _spin.ReadOnly = p.ReadOnly;
                _spin.InterceptArrowKeys = !p.ReadOnly;
            }
            finally
            {
                _updating = false;
            }
            base.OnPropertiesChanged();
            MaskBox.Visible = false;
        }

        private static int DecimalPlacesOf(string mask)
        {
            if (string.IsNullOrEmpty(mask)) return 0;
            int dot = mask.IndexOf('.');
            if (dot >= 0) return Math.Min(10, mask.Length - dot - 1);
            if (mask.Length > 1 && (mask[0] == 'n' || mask[0] == 'N' || mask[0] == 'f' || mask[0] == 'F'))
            {
                int n;
                if (int.TryParse(mask.Substring(1), out n)) return Math.Min(10, n);
            }
            return 0;
        }

        protected override Rectangle GetTextAreaBounds()
        {
            return new Rectangle(1, 1, Math.Max(0, ClientSize.Width - 2), Math.Max(0, ClientSize.Height - 2));
        }

        protected override void LayoutInner()
        {
            if (_spin == null) return;
            _spin.Bounds = GetTextAreaBounds();
            foreach (Control c in Controls)
                if (c != _spin && c != MaskBox) c.Visible = false;
        }

        protected override void ApplyAutoHeight()
        {
            if (Properties.AutoHeight && _spin != null && Dock != DockStyle.Fill)
            {
                int h = _spin.PreferredHeight + 2;
                if (Height != h) Height = h;
            }
        }
    }

    public class TimeEdit : BaseSpinEdit
    {
        private readonly DateTimePicker _picker;
        private bool _updating;

        public TimeEdit()
        {
            // A DateTimePicker in up-down time mode holds the value, unlike DevExpress, which
            // edits the time as masked text with spin buttons.
            _picker = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };
            _picker.ValueChanged += PickerValueChanged;
            ForwardEvents(_picker);
            Controls.Add(_picker);
            MaskBox.Visible = false;
        }

        public override string EditorTypeName { get { return "TimeEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties { get { return base.Properties as RepositoryItemTimeEdit; } }

        public DateTime Time
        {
            get { return EditValue is DateTime d ? d : EditValue is TimeSpan t ? DateTime.Today + t : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override Control TextArea { get { return _picker; } }

        private void PickerValueChanged(object sender, EventArgs e)
        {
            if (_updating || Properties.ReadOnly) return;
            object value = _picker.Value;
            if (EditValue is TimeSpan) value = _picker.Value.TimeOfDay;
            SetEditValue(value, true);
            SyncMaskText();
        }

        protected override void UpdateDisplay()
        {
            if (_picker == null) { base.UpdateDisplay(); return; }
            _updating = true;
            try
            {
                var t = Time;
                if (t < _picker.MinDate) t = DateTime.Today + t.TimeOfDay;
                if (t >= _picker.MinDate && t <= _picker.MaxDate) _picker.Value = t;
            }
            finally
            {
                _updating = false;
            }
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            var mask = !string.IsNullOrEmpty(p.Mask.EditMask) ? p.Mask.EditMask : p.DisplayFormat.FormatString;
            if (!string.IsNullOrEmpty(mask) && mask.Length > 1)
            {
                _picker.Format = DateTimePickerFormat.Custom;
                _picker.CustomFormat = mask;
            }
            _picker.Enabled = !p.ReadOnly;
            base.OnPropertiesChanged();
            MaskBox.Visible = false;
        }

        protected override void LayoutInner()
        {
            if (_picker == null) return;
            _picker.Bounds = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
            foreach (Control c in Controls)
                if (c != _picker && c != MaskBox) c.Visible = false;
        }

        protected override void ApplyAutoHeight()
        {
            if (Properties.AutoHeight && _picker != null && Dock != DockStyle.Fill && Height != _picker.PreferredSize.Height)
                Height = _picker.PreferredSize.Height;
        }
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox _check;
        private bool _updating;

        public CheckEdit()
        {
            // A WinForms CheckBox draws the check and caption, unlike DevExpress, which paints
            // skinned check glyphs.
            _check = new CheckBox { Dock = DockStyle.Fill, AutoSize = false, BackColor = Color.Transparent, UseMnemonic = true };
            _check.CheckStateChanged += CheckStateChangedInner;
            ForwardEvents(_check);
            Controls.Add(_check);
            BackColor = Color.Transparent;
            Size = new Size(75, 19);
            base.EditValue = false;
        }

        public event EventHandler CheckedChanged { add { Properties.CheckedChanged += value; } remove { Properties.CheckedChanged -= value; } }
        public event EventHandler CheckStateChanged { add { Properties.CheckStateChanged += value; } remove { Properties.CheckStateChanged -= value; } }

        public override string EditorTypeName { get { return "CheckEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties { get { return base.Properties as RepositoryItemCheckEdit; } }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public CheckState CheckState
        {
            get { return Properties.GetCheckState(EditValue); }
            set { EditValue = Properties.GetValueByState(value); }
        }

        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value; }
        }

        public void Toggle()
        {
            if (Properties.ReadOnly) return;
            var state = CheckState;
            if (state == CheckState.Unchecked) CheckState = CheckState.Checked;
            else if (state == CheckState.Checked && Properties.AllowGrayed) CheckState = CheckState.Indeterminate;
            else CheckState = CheckState.Unchecked;
        }

        private void CheckStateChangedInner(object sender, EventArgs e)
        {
            if (_updating) return;
            if (Properties.ReadOnly)
            {
                UpdateDisplay();
                return;
            }
            SetEditValue(Properties.GetValueByState(_check.CheckState), true);
            UpdateDisplay();
        }

        protected override void OnEditValueChanged()
        {
            UpdateDisplay();
            base.OnEditValueChanged();
            Properties.RaiseCheckedChanged(EventArgs.Empty);
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    var other = c as CheckEdit;
                    if (other != null && other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex) other.Checked = false;
                }
            }
        }

        protected override void UpdateDisplay()
        {
            if (_check == null) return;
            _updating = true;
            try
            {
                _check.ThreeState = Properties.AllowGrayed;
                _check.CheckState = CheckState;
            }
            finally
            {
                _updating = false;
            }
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            _check.Text = p.Caption;
            _check.AutoCheck = !p.ReadOnly;
            _check.CheckAlign = p.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : p.GlyphAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            _check.Appearance = Appearance.Normal;
            if (p.Appearance.Options.UseFont) _check.Font = p.Appearance.Font;
            if (p.Appearance.Options.UseForeColor) _check.ForeColor = p.Appearance.ForeColor;
            var h = p.Appearance.TextOptions.HAlignment;
            _check.TextAlign = h == HorzAlignment.Far ? ContentAlignment.MiddleRight : h == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            base.OnPropertiesChanged();
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); if (_check != null) _check.Font = Font; }
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); if (_check != null) _check.ForeColor = ForeColor; }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); OnPropertiesChanged(); UpdateDisplay(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); _check?.Focus(); }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var s = _check.GetPreferredSize(proposedSize);
            return new Size(s.Width + 4, Math.Max(s.Height, 19));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }

    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox _picture;

        public PictureEdit()
        {
            // Shows the image in a plain WinForms PictureBox with no menu of its own, unlike
            // DevExpress, whose picture editor offers cut, copy, paste, load and save from a
            // context menu.
            _picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Normal, BackColor = Color.Transparent };
            ForwardEvents(_picture);
            Controls.Add(_picture);
            Size = new Size(100, 96);
        }

        public override string EditorTypeName { get { return "PictureEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties { get { return base.Properties as RepositoryItemPictureEdit; } }

        public Image Image
        {
            get { return _picture.Image; }
            set { EditValue = value; }
        }

        protected override void UpdateDisplay()
        {
            if (_picture == null) return;
            var value = EditValue;
            Image image = value as Image;
            var bytes = value as byte[];
            if (image == null && bytes != null && bytes.Length > 0)
            {
                try { image = Image.FromStream(new System.IO.MemoryStream(bytes)); }
                catch (ArgumentException) { image = null; }
            }
            _picture.Image = image;
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch: _picture.SizeMode = PictureBoxSizeMode.StretchImage; break;
                // Squeeze maps to Zoom, so a small image is enlarged to fill the box, unlike
                // DevExpress, where Squeeze shrinks only images larger than the editor.
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: _picture.SizeMode = PictureBoxSizeMode.Zoom; break;
                default: _picture.SizeMode = Properties.PictureAlignment == ContentAlignment.MiddleCenter ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal; break;
            }
            if (Properties.Appearance.Options.UseBackColor) BackColor = Properties.Appearance.BackColor;
            base.OnPropertiesChanged();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); OnPropertiesChanged(); }

        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }

    public class TrackBarControl : BaseEdit
    {
        private readonly TrackBar _track;
        private bool _updating;

        public TrackBarControl()
        {
            _track = new TrackBar { Dock = DockStyle.Fill, AutoSize = false };
            _track.ValueChanged += TrackValueChanged;
            _track.Scroll += (s, e) => Properties.RaiseScroll(e);
            ForwardEvents(_track);
            Controls.Add(_track);
            Size = new Size(104, 45);
            base.EditValue = 0;
        }

        public event EventHandler ValueChanged { add { Properties.ValueChanged += value; } remove { Properties.ValueChanged -= value; } }
        public event EventHandler Scroll { add { Properties.Scroll += value; } remove { Properties.Scroll -= value; } }

        public override string EditorTypeName { get { return "TrackBarControl"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTrackBar Properties { get { return base.Properties as RepositoryItemTrackBar; } }

        public int Value
        {
            get { return EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue, CultureInfo.InvariantCulture); }
            set { EditValue = value; }
        }

        private void TrackValueChanged(object sender, EventArgs e)
        {
            if (_updating) return;
            if (Properties.ReadOnly) { UpdateDisplay(); return; }
            SetEditValue(_track.Value, true);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseValueChanged(EventArgs.Empty);
        }

        protected override void UpdateDisplay()
        {
            if (_track == null) return;
            _updating = true;
            try
            {
                int v = Value;
                _track.Value = Math.Max(_track.Minimum, Math.Min(_track.Maximum, v));
            }
            finally
            {
                _updating = false;
            }
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            _updating = true;
            try
            {
                _track.Minimum = Math.Min(p.Minimum, p.Maximum);
                _track.Maximum = Math.Max(p.Minimum, p.Maximum);
                _track.TickFrequency = Math.Max(1, p.TickFrequency);
                _track.SmallChange = p.SmallChange;
                _track.LargeChange = p.LargeChange;
                _track.Orientation = p.Orientation;
                _track.TickStyle = p.TickStyle;
                _track.Enabled = !p.ReadOnly;
            }
            finally
            {
                _updating = false;
            }
            base.OnPropertiesChanged();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); OnPropertiesChanged(); }
        protected override void OnPaint(PaintEventArgs e) { }
    }

    public class BaseProgressBarControl : BaseEdit
    {
        protected readonly ProgressBar Bar;

        public BaseProgressBarControl()
        {
            // A WinForms ProgressBar shows the progress, unlike DevExpress, which paints the bar
            // itself through skins.
            Bar = new ProgressBar { Dock = DockStyle.Fill };
            Controls.Add(Bar);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            Size = new Size(100, 18);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemBaseProgressBar Properties { get { return base.Properties as RepositoryItemBaseProgressBar; } }

        protected override void OnPaint(PaintEventArgs e) { }
    }

    public class ProgressBarControl : BaseProgressBarControl
    {
        public ProgressBarControl()
        {
            base.EditValue = 0;
        }

        public event EventHandler PositionChanged;

        /// <summary>
        /// Only stored in this stub, unlike DevExpress, which mirrors the position on the
        /// application's taskbar button when it is set.
        /// </summary>
        public bool ShowProgressInTaskBar { get; set; }

        public override string EditorTypeName { get { return "ProgressBarControl"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties { get { return base.Properties as RepositoryItemProgressBar; } }

        public int Position
        {
            get { return EditValue == null || EditValue is DBNull ? Properties.Minimum : Convert.ToInt32(EditValue, CultureInfo.InvariantCulture); }
            set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        }

        public void Increment(int value) { Position += value; }
        public void PerformStep() { Position += Properties.Step; }
        public void Decrement(int value) { Position -= value; }
        public void ResetProgress() { Position = Properties.Minimum; }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            PositionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateDisplay()
        {
            if (Bar == null) return;
            Bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            Bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, Position));
            base.UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            Bar.Style = ProgressBarStyle.Continuous;
            base.OnPropertiesChanged();
        }
    }

    public class MarqueeProgressBarControl : BaseProgressBarControl
    {
        public MarqueeProgressBarControl()
        {
            Bar.Style = ProgressBarStyle.Marquee;
            Bar.MarqueeAnimationSpeed = 100;
        }

        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMarqueeProgressBar Properties { get { return base.Properties as RepositoryItemMarqueeProgressBar; } }

        protected override void OnPropertiesChanged()
        {
            Bar.Style = Properties.Stopped ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
            Bar.MarqueeAnimationSpeed = Properties.Stopped ? 0 : Math.Max(1, Properties.MarqueeAnimationSpeed);
            base.OnPropertiesChanged();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); OnPropertiesChanged(); }
    }

    public class ColorEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemColorEdit Properties { get { return base.Properties as RepositoryItemColorEdit; } }

        public Color Color
        {
            get { return EditValue is Color c ? c : EditValue is int i ? Color.FromArgb(i) : Color.Empty; }
            set { EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value; }
        }

        public override void ShowPopup()
        {
            if (Properties.ReadOnly) return;
            var query = new CancelEventArgs();
            Properties.RaiseQueryPopUp(query);
            if (query.Cancel) return;
            // A modal ColorDialog takes the place of the drop-down, unlike DevExpress, whose
            // ColorEdit opens a popup of color palettes; because no drop-down is created,
            // IsPopupOpen stays false while the dialog is up.
            using (var dialog = new ColorDialog { Color = Color, FullOpen = true })
            {
                Properties.RaisePopup(EventArgs.Empty);
                var accept = dialog.ShowDialog(FindForm()) == DialogResult.OK;
                var closeUp = new CloseUpEventArgs(Properties.StoreColorAsInteger ? (object)dialog.Color.ToArgb() : dialog.Color, accept);
                Properties.RaiseCloseUp(closeUp);
                if (accept && closeUp.AcceptValue) SetEditValue(closeUp.Value, true);
                Properties.RaiseClosed(new ClosedEventArgs(accept ? PopupCloseMode.Normal : PopupCloseMode.Cancel));
            }
        }

        protected override object ParseText(string text)
        {
            return EditValue;
        }

        protected override string FormatForEdit(object value)
        {
            return Properties.GetDisplayText(value);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            MaskBox.ReadOnly = true;
        }
    }

    public class ListBoxControl : BaseStyleControl
    {
        private readonly ListBox _list;

        public ListBoxControl()
        {
            SetStyle(ControlStyles.UserPaint, false);
            _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            _list.SelectedIndexChanged += (s, e) => OnSelectedIndexChanged(e);
            _list.SelectedValueChanged += (s, e) => SelectedValueChanged?.Invoke(this, e);
            _list.DrawItem += ListDrawItem;
            _list.Format += (s, e) => { if (CustomItemDisplayText != null) { var a = new CustomItemDisplayTextEventArgs(e.ListItem, e.Value?.ToString()); CustomItemDisplayText(this, a); e.Value = a.DisplayText; } };
            _list.MouseDoubleClick += (s, e) => OnDoubleClick(e);
            _list.MouseClick += (s, e) => OnClick(e);
            _list.MouseDown += (s, e) => OnMouseDown(e);
            _list.MouseUp += (s, e) => OnMouseUp(e);
            _list.MouseMove += (s, e) => OnMouseMove(e);
            _list.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(_list);
            Size = new Size(120, 95);
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;
        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;

        public ListBox.ObjectCollection Items { get { return _list.Items; } }
        public ListBox.SelectedObjectCollection SelectedItems { get { return _list.SelectedItems; } }
        public ListBox.SelectedIndexCollection SelectedIndices { get { return _list.SelectedIndices; } }
        public int ItemCount { get { return _list.Items.Count; } }
        /// <summary>
        /// These three are only stored in this stub, and no hot tracking or highlight style is
        /// drawn, unlike DevExpress, where HotTrackItems highlights the item under the mouse.
        /// </summary>
        public bool HotTrackItems { get; set; }
        public bool HighlightedItemStyleSkinned { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool MultiColumn { get { return _list.MultiColumn; } set { _list.MultiColumn = value; } }
        public bool HorizontalScrollbar { get { return _list.HorizontalScrollbar; } set { _list.HorizontalScrollbar = value; } }
        public SortOrder SortOrder { get { return _list.Sorted ? SortOrder.Ascending : SortOrder.None; } set { _list.Sorted = value != SortOrder.None; } }
        public int TopIndex { get { return _list.TopIndex; } set { _list.TopIndex = value; } }

        public object DataSource { get { return _list.DataSource; } set { _list.DataSource = value; } }
        public string DisplayMember { get { return _list.DisplayMember; } set { _list.DisplayMember = value; } }
        public string ValueMember { get { return _list.ValueMember; } set { _list.ValueMember = value; } }
        public System.Windows.Forms.SelectionMode SelectionMode { get { return _list.SelectionMode; } set { _list.SelectionMode = value; } }
        public int SelectedIndex { get { return _list.SelectedIndex; } set { _list.SelectedIndex = value; } }
        public object SelectedItem { get { return _list.SelectedItem; } set { _list.SelectedItem = value; } }
        public object SelectedValue { get { return _list.SelectedValue; } set { _list.SelectedValue = value; } }

        public int ItemHeight
        {
            get { return _list.ItemHeight; }
            set
            {
                if (value <= 0) return;
                if (_list.DrawMode == DrawMode.Normal) _list.DrawMode = DrawMode.OwnerDrawFixed;
                _list.ItemHeight = value;
            }
        }

        public ListBox InnerListBox { get { return _list; } }

        public object GetItem(int index) { return index >= 0 && index < _list.Items.Count ? _list.Items[index] : null; }
        public string GetItemText(int index) { return index >= 0 && index < _list.Items.Count ? _list.GetItemText(_list.Items[index]) : string.Empty; }
        public object GetItemValue(int index)
        {
            var item = GetItem(index);
            return string.IsNullOrEmpty(ValueMember) ? item : Repository.ListHelper.GetValue(item, ValueMember);
        }
        public int IndexFromPoint(Point p) { return _list.IndexFromPoint(p); }
        public Rectangle GetItemRectangle(int index) { return _list.GetItemRectangle(index); }
        public void SetSelected(int index, bool value) { _list.SetSelected(index, value); }
        public void ClearSelected() { _list.ClearSelected(); }
        public void UnSelectAll() { _list.ClearSelected(); }
        public void SelectAll() { for (int i = 0; i < _list.Items.Count; i++) _list.SetSelected(i, true); }
        public int FindString(string s) { return _list.FindString(s); }
        public int FindStringExact(string s) { return _list.FindStringExact(s); }
        public void BeginUpdate() { _list.BeginUpdate(); }
        public void EndUpdate() { _list.EndUpdate(); }
        public void MakeItemVisible(int index) { if (index >= 0 && index < _list.Items.Count) _list.TopIndex = index; }
        public new void Refresh() { _list.Refresh(); base.Refresh(); }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        private void ListDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            e.DrawBackground();
            var item = _list.Items[e.Index];
            if (DrawItem != null)
            {
                using (var cache = new Utils.Drawing.GraphicsCache(e.Graphics))
                {
                    var appearance = new AppearanceObject(Appearance);
                    var args = new ListBoxDrawItemEventArgs(cache, appearance, e.Bounds, item, e.Index, e.State);
                    DrawItem(this, args);
                    if (args.Handled) return;
                }
            }
            TextRenderer.DrawText(e.Graphics, _list.GetItemText(item), e.Font, e.Bounds, (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
        }

        protected override void OnAppearanceChanged()
        {
            base.OnAppearanceChanged();
            if (_list == null) return;
            if (Appearance.Options.UseFont) _list.Font = Appearance.Font;
            if (Appearance.Options.UseBackColor) _list.BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) _list.ForeColor = Appearance.ForeColor;
        }

        public override BorderStyles BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; if (_list != null) _list.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
    }

    public class CustomItemDisplayTextEventArgs : EventArgs
    {
        public CustomItemDisplayTextEventArgs(object item, string displayText) { Item = item; DisplayText = displayText; }
        public object Item { get; }
        public object Value { get { return Item; } }
        public string DisplayText { get; set; }
    }

    public delegate void CustomItemDisplayTextEventHandler(object sender, CustomItemDisplayTextEventArgs e);

    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
    }

    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
    }
}
