// Stand-in for the DevExpress WinForms suite: the property grid (DevExpress.XtraVerticalGrid), shown through a Windows Forms PropertyGrid whose rows the project's overrides shape.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized, CategorizedAlphabetical }

    /// <summary>
    /// Shows the properties of SelectedObject as rows. Each row's caption and editor come from CreateRowEdit,
    /// its visibility from ConfigureRowEdit, their order from CustomPropertyDescriptors; edits raise
    /// ValidatingEditor before the value is set and CellValueChanged after.
    /// </summary>
    public class PropertyGridControl : Control, ISupportInitialize
    {
        private readonly PropertyGrid _grid;
        private readonly RowRepositoryItemCollection _repositoryItems = new RowRepositoryItemCollection();
        private object _selectedObject;
        private BorderStyles _borderStyle = BorderStyles.Default;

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

        public bool AutoGenerateRows { get; set; } = true;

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

        public bool PostEditor(bool raise)
        {
            return true;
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
                if (edit != null && CustomRecordCellEditForEditing != null) CustomRecordCellEditForEditing(this, new GetCustomRowCellEditEventArgs(rowProperties.Row, edit));
                rows.Add(new RowPropertyDescriptor(this, property, rowProperties.Caption));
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
                return _target;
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

            public RowPropertyDescriptor(PropertyGridControl owner, PropertyDescriptor inner, string caption)
                : base(inner)
            {
                _owner = owner;
                _inner = inner;
                _caption = caption;
            }

            public override string DisplayName { get { return string.IsNullOrEmpty(_caption) ? _inner.DisplayName : _caption; } }
            public override Type ComponentType { get { return _inner.ComponentType; } }
            public override bool IsReadOnly { get { return _inner.IsReadOnly; } }
            public override Type PropertyType { get { return _inner.PropertyType; } }
            public override TypeConverter Converter { get { return _inner.Converter; } }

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
