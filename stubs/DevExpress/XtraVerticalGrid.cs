// Stand-in for the DevExpress WinForms suite: the property grid (DevExpress.XtraVerticalGrid), shown through a Windows Forms PropertyGrid whose rows the project's overrides shape.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>
    /// Imitates the vertical property grid by wrapping a Windows Forms PropertyGrid. Setting
    /// SelectedObject gives the inner grid a wrapper whose rows are built once from the object's
    /// browsable properties, after CustomPropertyDescriptors and the CreateRowEdit and
    /// ConfigureRowEdit overrides have had their say; those overrides may recaption or hide each
    /// row. Each write goes through a descriptor that raises ValidatingEditor before the real
    /// object is set, and the inner grid's change event is raised again as CellValueChanged. A row
    /// with a repository item is edited in that item's editor control, dropped down under the row,
    /// and PostEditor can push its value while it is open. Refresh makes a new wrapper, so the rows
    /// are built again.
    /// </summary>
    public enum PropertySort { NoSort, Alphabetical, Categorized, CategorizedAlphabetical }

    /// <summary>
    /// Shows the properties of SelectedObject as rows. Each row's caption and editor come from CreateRowEdit,
    /// its visibility from ConfigureRowEdit, their order from CustomPropertyDescriptors; edits raise
    /// ValidatingEditor before the value is set and CellValueChanged after. A row with a repository item is
    /// edited in the editor that item makes, dropped down under the row; PostEditor sets its value.
    /// </summary>
    public class PropertyGridControl : Control, ISupportInitialize
    {
        private readonly PropertyGrid _grid;
        private readonly RowRepositoryItemCollection _repositoryItems = new RowRepositoryItemCollection();
        private object _selectedObject;
        private BorderStyles _borderStyle = BorderStyles.Default;
        private Control _activeEditor;
        private PropertyDescriptor _activeProperty;
        private object _activeComponent;

        public PropertyGridControl()
        {
            OptionsBehavior = new PropertyGridOptionsBehavior(this);
            OptionsView = new PropertyGridOptionsView();
            _grid = new PropertyGrid
            {
                Dock = DockStyle.Fill,
                ToolbarVisible = false,
                HelpVisible = false,
                PropertySort = System.Windows.Forms.PropertySort.NoSort
            };
            _grid.PropertyValueChanged += Grid_PropertyValueChanged;
            Controls.Add(_grid);
        }

        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
        public event EventHandler<BaseContainerValidateEditorEventArgs> ValidatingEditor;
        public event EventHandler<CustomPropertyDescriptorsEventArgs> CustomPropertyDescriptors;
        public event EventHandler<GetCustomRowCellEditEventArgs> CustomRecordCellEditForEditing;

        public RowRepositoryItemCollection RepositoryItems { get { return _repositoryItems; } }

        public PropertyGridOptionsBehavior OptionsBehavior { get; private set; }

        public PropertyGridOptionsView OptionsView { get; private set; }

        /// <summary>
        /// AutoGenerateRows is only stored, and rows are built from the selected object's
        /// properties whatever its value, whereas the library generates rows only while it is true.
        /// </summary>
        public bool AutoGenerateRows { get; set; } = true;

        /// <summary>
        /// BorderStyle is only stored and never reaches the inner grid, whereas the library's
        /// control draws its border by it.
        /// </summary>
        public BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; }
        }

        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                _selectedObject = value;
                _grid.SelectedObject = value == null ? null : new RowsObject(this, value);
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas the library holds back layout and
        /// updates between the two calls.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public override void Refresh()
        {
            SelectedObject = _selectedObject;
            base.Refresh();
        }

        /// <summary>Widens the caption column to its longest caption.</summary>
        public void BestFit()
        {
            var rows = _grid.SelectedObject as RowsObject;
            if (rows == null) return;
            int width = 0;
            foreach (PropertyDescriptor property in rows.GetProperties())
            {
                width = Math.Max(width, TextRenderer.MeasureText(property.DisplayName, Font).Width);
            }
            Control view = _grid.Controls.Cast<Control>().FirstOrDefault(c => c.GetType().Name == "PropertyGridView");
            var method = view != null ? view.GetType().GetMethod("MoveSplitterTo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) : null;
            if (method != null) method.Invoke(view, new object[] { width + 30 });
        }

        /// <summary>Sets the value of the editor a row is being edited in; false when validation refuses it.</summary>
        public bool PostEditor(bool raise)
        {
            if (_activeEditor == null) return true;
            object value = ConvertValue(TypeDescriptor.GetProperties(_activeEditor)["EditValue"].GetValue(_activeEditor), _activeProperty.PropertyType);
            try
            {
                _activeProperty.SetValue(_activeComponent, value);
            }
            catch (ArgumentException)
            {
                return false;
            }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(new BaseRow(_activeProperty.Name), 0, value));
            return true;
        }

        /// <summary>
        /// The editor control of a repository item: a registered editor's own, or for an item that shows its cells
        /// with a control of its own (one with EditValue), a new control of that type; null when it has neither.
        /// </summary>
        private static Control CreateEditorControl(RepositoryItem item)
        {
            Type type = EditorControlType(item);
            if (type == null) return null;
            return item.ClassInfo != null ? item.CreateEditor() : (Control)Activator.CreateInstance(type);
        }

        internal static Type EditorControlType(RepositoryItem item)
        {
            if (item.ClassInfo != null) return item.ClassInfo.EditorType;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
            {
                if (!typeof(Control).IsAssignableFrom(property.PropertyType)) continue;
                var shown = property.GetValue(item) as Control;
                if (shown != null && TypeDescriptor.GetProperties(shown)["EditValue"] != null) return shown.GetType();
            }
            return null;
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum) return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            var converter = TypeDescriptor.GetConverter(type);
            return converter.CanConvertFrom(value.GetType()) ? converter.ConvertFrom(value) : value;
        }

        /// <summary>Edits a row in its repository item's editor, dropped down by the inner grid; the editor's value when it closes.</summary>
        internal object EditRow(IWindowsFormsEditorService service, PropertyDescriptor property, object component, BaseRow row, RepositoryItem item, object value)
        {
            var args = new GetCustomRowCellEditEventArgs(row, item);
            CustomRecordCellEditForEditing?.Invoke(this, args);
            item = args.RepositoryItem ?? item;
            Control editor = CreateEditorControl(item);
            if (editor == null) return value;
            PropertyDescriptor editValue = TypeDescriptor.GetProperties(editor)["EditValue"];
            editValue.SetValue(editor, value);
            EventHandler relay = null;
            if (!(editor is DevExpress.XtraEditors.BaseEdit))
            {
                // A control of the project's own tells its changes through the item, as an editor does.
                relay = (s, e) => item.RaiseEditValueChanged(e);
                TypeDescriptor.GetEvents(editor)["EditValueChanged"]?.AddEventHandler(editor, relay);
            }
            editor.Width = Math.Max(editor.Width, _grid.Width / 2);
            _activeEditor = editor;
            _activeProperty = property;
            _activeComponent = component;
            try
            {
                // The editor opens as a drop-down under the row, whereas the library's grid edits
                // the value in place in the cell.
                service.DropDownControl(editor);
                return ConvertValue(editValue.GetValue(editor), property.PropertyType);
            }
            finally
            {
                _activeEditor = null;
                _activeProperty = null;
                _activeComponent = null;
                if (relay != null) TypeDescriptor.GetEvents(editor)["EditValueChanged"]?.RemoveEventHandler(editor, relay);
                editor.Dispose();
            }
        }

        internal void ApplySort(PropertySort sort)
        {
            _grid.PropertySort = sort == PropertySort.NoSort ? System.Windows.Forms.PropertySort.NoSort
                : sort == PropertySort.Alphabetical ? System.Windows.Forms.PropertySort.Alphabetical
                : sort == PropertySort.Categorized ? System.Windows.Forms.PropertySort.Categorized
                : System.Windows.Forms.PropertySort.CategorizedAlphabetical;
        }

        protected virtual RepositoryItem CreateRowEdit(RowProperties properties)
        {
            return null;
        }

        protected virtual void ConfigureRowEdit(RepositoryItem item, RowProperties properties)
        {
        }

        /// <summary>The rows of an object: its properties as CustomPropertyDescriptors orders them, captioned and hidden as the overrides say.</summary>
        internal PropertyDescriptorCollection BuildRows(object target)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(target, new Attribute[] { BrowsableAttribute.Yes });
            if (CustomPropertyDescriptors != null)
            {
                var args = new CustomPropertyDescriptorsEventArgs(target, properties);
                CustomPropertyDescriptors(this, args);
                properties = args.Properties;
            }
            var rows = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in properties)
            {
                var rowProperties = new RowProperties(property.Name, property.DisplayName);
                RepositoryItem edit = CreateRowEdit(rowProperties);
                ConfigureRowEdit(edit, rowProperties);
                if (!rowProperties.Row.Visible) continue;
                rows.Add(new RowPropertyDescriptor(this, property, rowProperties.Caption, rowProperties.Row, edit));
            }
            return new PropertyDescriptorCollection(rows.ToArray());
        }

        internal object ValidateValue(object value)
        {
            if (ValidatingEditor == null) return value;
            var args = new BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor(this, args);
            if (!args.Valid) throw new ArgumentException(string.IsNullOrEmpty(args.ErrorText) ? "Invalid value" : args.ErrorText);
            return args.Value;
        }

        private void Grid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            string fieldName = e.ChangedItem != null && e.ChangedItem.PropertyDescriptor != null ? e.ChangedItem.PropertyDescriptor.Name : null;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(new BaseRow(fieldName), 0, e.ChangedItem != null ? e.ChangedItem.Value : null));
        }

        /// <summary>What the inner grid shows: the selected object seen through its rows.</summary>
        private class RowsObject : ICustomTypeDescriptor
        {
            private readonly PropertyGridControl _owner;
            private readonly object _target;
            private PropertyDescriptorCollection _rows;

            public RowsObject(PropertyGridControl owner, object target)
            {
                _owner = owner;
                _target = target;
            }

            public object Target { get { return _target; } }

            public PropertyDescriptorCollection GetProperties()
            {
                return _rows ?? (_rows = _owner.BuildRows(_target));
            }

            public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return GetProperties();
            }

            public object GetPropertyOwner(PropertyDescriptor pd)
            {
                // The rows own their properties, so that the inner grid reads them again through the rows when it refreshes.
                return this;
            }

            public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(_target); }
            public string GetClassName() { return TypeDescriptor.GetClassName(_target); }
            public string GetComponentName() { return TypeDescriptor.GetComponentName(_target); }
            public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(_target); }
            public EventDescriptor GetDefaultEvent() { return null; }
            public PropertyDescriptor GetDefaultProperty() { return null; }
            public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(_target, editorBaseType); }
            public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
            public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        }

        /// <summary>A property shown under its row caption, validated before it is set.</summary>
        private class RowPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyGridControl _owner;
            private readonly PropertyDescriptor _inner;
            private readonly string _caption;
            private readonly BaseRow _row;
            private readonly RepositoryItem _edit;

            public RowPropertyDescriptor(PropertyGridControl owner, PropertyDescriptor inner, string caption, BaseRow row, RepositoryItem edit)
                : base(inner)
            {
                _owner = owner;
                _inner = inner;
                _caption = caption;
                _row = row;
                _edit = edit;
            }

            public override object GetEditor(Type editorBaseType)
            {
                if (_edit != null && !_inner.IsReadOnly && editorBaseType == typeof(UITypeEditor) && EditorControlType(_edit) != null) return new RowEditor(this);
                // A settable value made of parts (a point, a size) that no text converts to: its parts are edited.
                if (_edit == null && !_inner.IsReadOnly && editorBaseType == typeof(UITypeEditor) && _inner.PropertyType.IsValueType
                    && _inner.Converter.GetCreateInstanceSupported() && !_inner.Converter.CanConvertFrom(typeof(string))) return new PartsEditor();
                return _inner.GetEditor(editorBaseType);
            }

            /// <summary>Drops down the parts of a value, each edited in its own row; the changed value when it closes.</summary>
            private class PartsEditor : UITypeEditor
            {
                public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
                {
                    return UITypeEditorEditStyle.DropDown;
                }

                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
                {
                    var service = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
                    if (service == null || value == null) return value;
                    using (var parts = new PropertyGrid { ToolbarVisible = false, HelpVisible = false, PropertySort = System.Windows.Forms.PropertySort.NoSort, Height = 80 })
                    {
                        parts.SelectedObject = value;
                        service.DropDownControl(parts);
                        return parts.SelectedObject;
                    }
                }
            }

            /// <summary>Drops down the row's editor from the inner grid.</summary>
            private class RowEditor : UITypeEditor
            {
                private readonly RowPropertyDescriptor _property;

                public RowEditor(RowPropertyDescriptor property)
                {
                    _property = property;
                }

                public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
                {
                    return UITypeEditorEditStyle.DropDown;
                }

                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
                {
                    var service = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
                    if (service == null) return value;
                    return _property._owner.EditRow(service, _property, context != null ? context.Instance : null, _property._row, _property._edit, value);
                }
            }

            public override string DisplayName { get { return string.IsNullOrEmpty(_caption) ? _inner.DisplayName : _caption; } }
            public override Type ComponentType { get { return _inner.ComponentType; } }
            public override bool IsReadOnly { get { return _inner.IsReadOnly; } }
            public override Type PropertyType { get { return _inner.PropertyType; } }
            public override TypeConverter Converter
            {
                get
                {
                    TypeConverter converter = _inner.Converter;
                    return _inner.PropertyType.IsValueType && converter.GetCreateInstanceSupported() ? new PartsConverter(converter, this) : converter;
                }
            }

            /// <summary>
            /// The converter of a value made of parts, which makes a new value from edited parts in the context of
            /// this row (the inner grid gives the context of the edited part).
            /// </summary>
            private class PartsConverter : TypeConverter, ITypeDescriptorContext
            {
                private readonly TypeConverter _inner;
                private readonly RowPropertyDescriptor _row;
                private ITypeDescriptorContext _context;

                public PartsConverter(TypeConverter inner, RowPropertyDescriptor row)
                {
                    _inner = inner;
                    _row = row;
                }

                public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) { return true; }

                public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
                {
                    _context = context;
                    return _inner.CreateInstance(this, propertyValues);
                }

                public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return _inner.CanConvertFrom(context, sourceType); }
                public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { return _inner.CanConvertTo(context, destinationType); }
                public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return _inner.ConvertFrom(context, culture, value); }
                public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) { return _inner.ConvertTo(context, culture, value, destinationType); }
                public override bool GetPropertiesSupported(ITypeDescriptorContext context) { return _inner.GetPropertiesSupported(context); }
                public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) { return _inner.GetProperties(context, value, attributes); }
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return _inner.GetStandardValuesSupported(context); }
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) { return _inner.GetStandardValues(context); }

                IContainer ITypeDescriptorContext.Container { get { return _context != null ? _context.Container : null; } }
                object ITypeDescriptorContext.Instance { get { return _context != null ? _context.Instance : null; } }
                PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return _row; } }
                bool ITypeDescriptorContext.OnComponentChanging() { return _context == null || _context.OnComponentChanging(); }
                void ITypeDescriptorContext.OnComponentChanged() { if (_context != null) _context.OnComponentChanged(); }
                object IServiceProvider.GetService(Type serviceType) { return _context != null ? _context.GetService(serviceType) : null; }
            }

            private static object Unwrap(object component)
            {
                var rows = component as RowsObject;
                return rows != null ? rows.Target : component;
            }

            public override bool CanResetValue(object component) { return _inner.CanResetValue(Unwrap(component)); }
            public override object GetValue(object component) { return _inner.GetValue(Unwrap(component)); }
            public override void ResetValue(object component) { _inner.ResetValue(Unwrap(component)); }
            public override bool ShouldSerializeValue(object component) { return _inner.ShouldSerializeValue(Unwrap(component)); }

            public override void SetValue(object component, object value)
            {
                _inner.SetValue(Unwrap(component), _owner.ValidateValue(value));
            }
        }
    }

    public class RowRepositoryItemCollection : RepositoryItemCollection
    {
        public RepositoryItem this[string name]
        {
            get
            {
                foreach (RepositoryItem item in List)
                {
                    if (item.Name == name) return item;
                }
                return null;
            }
        }
    }

    public class PropertyGridOptionsBehavior
    {
        private readonly PropertyGridControl _owner;
        private PropertySort _propertySort = PropertySort.NoSort;

        public PropertyGridOptionsBehavior(PropertyGridControl owner)
        {
            _owner = owner;
        }

        public PropertySort PropertySort
        {
            get { return _propertySort; }
            set
            {
                _propertySort = value;
                _owner.ApplySort(value);
            }
        }
    }

    /// <summary>
    /// Each option here is only stored and nothing reads it, whereas the library's grid uses them
    /// to draw grid lines and root categories and to size rows.
    /// </summary>
    public class PropertyGridOptionsView
    {
        public bool AutoScaleBands { get; set; }
        public int FixedLineWidth { get; set; }
        public int MinRowAutoHeight { get; set; }
        public int MaxRowAutoHeight { get; set; }
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowRootCategories { get; set; } = true;
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>A row of the property grid.</summary>
    public class BaseRow
    {
        public BaseRow(string fieldName)
        {
            Visible = true;
            Properties = new RowProperties(fieldName, null, this);
        }

        internal BaseRow(string fieldName, RowProperties properties)
        {
            Visible = true;
            Properties = properties;
        }

        public bool Visible { get; set; }

        public RowProperties Properties { get; private set; }
    }

    /// <summary>The field, caption and row of a property grid row.</summary>
    public class RowProperties
    {
        public RowProperties(string fieldName, string caption)
            : this(fieldName, caption, null)
        {
        }

        internal RowProperties(string fieldName, string caption, BaseRow row)
        {
            FieldName = fieldName;
            Caption = caption;
            Row = row ?? new BaseRow(fieldName, this);
        }

        public string FieldName { get; private set; }

        public string Caption { get; set; }

        public BaseRow Row { get; private set; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, object value)
        {
            Row = row;
            RecordIndex = recordIndex;
            Value = value;
        }

        public BaseRow Row { get; private set; }
        public int RecordIndex { get; private set; }
        public object Value { get; private set; }
    }

    public class CustomPropertyDescriptorsEventArgs : EventArgs
    {
        public CustomPropertyDescriptorsEventArgs(object source, PropertyDescriptorCollection properties)
        {
            Source = source;
            Properties = properties;
        }

        public object Source { get; private set; }
        public PropertyDescriptorCollection Properties { get; set; }
    }

    public class GetCustomRowCellEditEventArgs : EventArgs
    {
        public GetCustomRowCellEditEventArgs(BaseRow row, RepositoryItem repositoryItem)
        {
            Row = row;
            RepositoryItem = repositoryItem;
        }

        public BaseRow Row { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
}
