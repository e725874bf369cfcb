/*
 * Builds a lookup editor with its own repository item and list data adapter. The static
 * EditorClassInfo makes DevExpress create a GarvanexRepositoryItemLookUpEdit for each
 * GarvanexLookupEdit, so the control's empty-value and not-in-list properties just forward to that
 * item. Each item setter passes its change to a RepositoryItemLookUpEditManager through
 * UpdateEditManager, then calls OnPropertiesChanged so owning editors refresh. The item also
 * creates a GarvanexLookUpListDataAdapter, whose filter can switch from the default lookup search
 * to a match on every typed word.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using LookupListDataAdapter = DevExpress.XtraEditors.ListControls.LookUpListDataAdapter;
using RepositoryItemLookupEdit = DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit;
using RepositoryItemLookUpEditManager = Garvanex.Controls.Helpers.LookupHelpers.RepositoryItemLookUpEditManager;
using ControlStyles = System.Windows.Forms.ControlStyles;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Designer-visible lookup control whose Properties item is the Garvanex item registered below;
    /// the forwarded members read and write that item.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexLookupEdit : LookUpEdit, IGarvanexBaseControl
    {
        #region Static Fields

        /// <summary>
        /// Registers the Garvanex repository item so Properties returns
        /// GarvanexRepositoryItemLookUpEdit.
        /// </summary>
        private static readonly EditorClassInfo GarvanexLookUpEditEditorClassInfo = new EditorClassInfo(typeof(GarvanexLookupEdit).Name, typeof(GarvanexLookupEdit), typeof(GarvanexRepositoryItemLookUpEdit), typeof(DevExpress.XtraEditors.ViewInfo.LookUpEditViewInfo), new DevExpress.XtraEditors.Drawing.ButtonEditPainter(), true, EditImageIndexes.LookUpEdit, typeof(DevExpress.Accessibility.PopupEditAccessible));

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// Backing value for IsChanged; it is stored even while UseChangedBackColor is off, so the
        /// flag stays readable without any colour change.
        /// </summary>
        private bool _isChanged;

        #endregion Fields

        #region Constructors

        public GarvanexLookupEdit()
        {
            // With FixedHeight off, the control can be resized vertically.
            SetStyle(ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) { ControlStyle = ControlStyleKind.Default, UiStyleConrtollerStyle = Style.Editor};
        }

        #endregion Constructors

        #region Properties

        [SmartTagSearchNestedProperties]
        [DXCategory(CategoryName.Properties)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemLookUpEdit Properties
        {
            // The as-cast gives null only if the item came from another registration; IsChanged
            // and the forwarded properties depend on it being the Garvanex item.
            get { return base.Properties as GarvanexRepositoryItemLookUpEdit; }
        }

        /// <summary>
        /// Returning this static registration is what makes the base create a
        /// GarvanexRepositoryItemLookUpEdit as the item.
        /// </summary>
        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexLookUpEditEditorClassInfo; }
        }

        [DefaultValue(false)]
        [UsedImplicitly]
        [Category(CategoryName.Appearance)]
        public bool IsChanged
        {
            get { return _isChanged; }
            set {
                // A false result from SetField ends the setter before any colour work.
                if(!PropertyChangedNotifier.SetField(ref _isChanged, value)) return;
                // With UseChangedBackColor off, the flag is stored but BackColor is left alone;
                // this setter is the only shown place that applies either colour.
                if(!Properties.UseChangedBackColor) return;
                // For example, true gives ChangedBackColor and false restores DefaultBackColor,
                // both read from UiGlobals when the item was built.
                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }

        /// <summary>
        /// Hidden serialization applies to these four forwarders: the designer saves their values
        /// once, through Properties, which is serialized as content.
        /// </summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [UsedImplicitly]
        [Category(CategoryName.Behavior)]
        public object EmptyValue
        {
            get { return Properties.EmptyValue; }
            set { Properties.EmptyValue = value; }
        }

        [UsedImplicitly]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category(CategoryName.Behavior)]
        [DefaultValue(null)]
        public string EmptyText
        {
            get { return Properties.EmptyText; }
            set { Properties.EmptyText = value; }
        }

        [UsedImplicitly]
        [DefaultValue(false)]
        [Category(CategoryName.Behavior)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HandleEmptyText
        {
            get { return Properties.HandleEmptyText; }
            set { Properties.HandleEmptyText = value; }
        }

        [Category(CategoryName.Behavior)]
        [UsedImplicitly]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HandleNotInList
        {
            get { return Properties.HandleNotInList; }
            set { Properties.HandleNotInList = value; }
        }

        /// <summary>
        /// Created once in the constructor; its settings are serialized as content.
        /// </summary>
        [UsedImplicitly]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category(CategoryName.Appearance)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        #endregion Properties
    }

    /// <summary>
    /// Repository item that holds the Garvanex lookup settings. Each setter stops early when
    /// SetField returns false; otherwise it updates the manager where relevant and then calls
    /// OnPropertiesChanged.
    /// </summary>
    public class GarvanexRepositoryItemLookUpEdit : RepositoryItemLookupEdit
    {
        /// <summary>
        /// Created first in the constructor because every UpdateEditManager call goes through it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public readonly RepositoryItemLookUpEditManager RepositoryItemLookUpEditManager;
        private string _emptyText;
        private object _emptyValue;
        private bool _handleEmptyText;
        private bool _handleNotInList;
        private bool _useChangedBackColor;
        private bool _useCustomDataAdapterFilter;
        /// <summary>
        /// Both colours are read from UiGlobals once per item at construction and have no setter.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;

        #region Constructors

        public GarvanexRepositoryItemLookUpEdit()
        {
            RepositoryItemLookUpEditManager = new RepositoryItemLookUpEditManager(this);
            // Only the row count is applied here; Empty and NotInList handling waits until their
            // Handle flags are switched on, and both start false.
            UpdateEditManager(UpdateType.RowCount);
            // Goes through the redeclared AllowMouseWheel below, so the stored value matches its
            // DefaultValue(false).
            AllowMouseWheel = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Redeclared to keep the property visible in the designer with a false default; a false
        /// value then equals the constructor's setting and is not serialized.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new bool AllowMouseWheel
        {
            get { return base.AllowMouseWheel; }
            set { base.AllowMouseWheel = value; }
        }

        [DXCategory(CategoryName.Appearance)]
        public Color ChangedBackColor
        {
            get { return _changedBackColor; }
        }

        [DXCategory(CategoryName.Appearance)]
        public Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }

        [DXCategory(CategoryName.Behavior)]
        [DefaultValue(false)]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set {
                if(!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value)) return;
                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [DefaultValue(null)]
        [Category(CategoryName.Behavior)]
        public object EmptyValue
        {
            get { return _emptyValue; }
            set {
                // This only takes effect while HandleEmptyText is on. Whichever of EmptyValue,
                // EmptyText and HandleEmptyText is set last, the last HandleEmpty call gets the
                // final value pair, provided HandleEmptyText ends true.
                if(!PropertyChangedNotifier.SetField(ref _emptyValue, value)) return;
                UpdateEditManager(UpdateType.Empty);
                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [DefaultValue(null)]
        [Category(CategoryName.Behavior)]
        public string EmptyText
        {
            get { return _emptyText; }
            set {
                if(!PropertyChangedNotifier.SetField(ref _emptyText, value)) return;
                UpdateEditManager(UpdateType.Empty);
                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [DefaultValue(false)]
        [Category(CategoryName.Behavior)]
        public bool HandleEmptyText
        {
            get { return _handleEmptyText; }
            set {
                // Turning the flag off makes no manager call; turning it on applies the current
                // EmptyValue and EmptyText at once.
                if(!PropertyChangedNotifier.SetField(ref _handleEmptyText, value)) return;
                UpdateEditManager(UpdateType.Empty);
                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [DefaultValue(false)]
        [Category(CategoryName.Behavior)]
        public bool HandleNotInList
        {
            get { return _handleNotInList; }
            set {
                if(!PropertyChangedNotifier.SetField(ref _handleNotInList, value)) return;
                UpdateEditManager(UpdateType.NotInList);
                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [DefaultValue(false)]
        [Category(CategoryName.Behavior)]
        public bool UseCustomDataAdapterFilter
        {
            get { return _useCustomDataAdapterFilter; }
            set
            {
                // Read by GarvanexLookUpListDataAdapter each time it builds a filter expression.
                if(!PropertyChangedNotifier.SetField(ref _useCustomDataAdapterFilter, value)) return;
                OnPropertiesChanged();
            }
        }

        #endregion Properties

        #region Methods

        protected override void OnDataSourceChanged()
        {
            base.OnDataSourceChanged();
            // Reapplies the row count after every data source change, using the same 10 that
            // UpdateEditManager passes to HandleRowCount; the two values should change together.
            LookupHelpers.UpdateRowCount(this, 10);
        }


        /// <summary>
        /// Applies each requested part of an update to the manager; one call can carry several
        /// flags.
        /// </summary>
        private void UpdateEditManager(UpdateType updateType)
        {
            // The Empty part runs only while HandleEmptyText is on, so a call with Empty while the
            // flag is off does nothing.
            if(updateType.HasFlag(UpdateType.Empty) && _handleEmptyText)
                RepositoryItemLookUpEditManager.HandleEmpty(EmptyValue, EmptyText);

            // The manager gets a formatter that renders values through this item's DisplayFormat.
            if(updateType.HasFlag(UpdateType.NotInList) && _handleNotInList)
                RepositoryItemLookUpEditManager.HandleNotInList(x => DisplayFormat.GetDisplayText(x));

            // RowCount has no guard flag and is applied whenever it is requested.
            if(updateType.HasFlag(UpdateType.RowCount))
                RepositoryItemLookUpEditManager.HandleRowCount(10);
        }
        #endregion Methods

        #region Nested Types

        /// <summary>
        /// Bit flags tested with HasFlag: Empty 1, NotInList 2, RowCount 4, All 7.
        /// </summary>
        [Flags]
        private enum UpdateType
        {
            None = 0,
            Empty = 1,
            NotInList = 2,
            RowCount = 4,
            All = Empty | NotInList | RowCount
        }

        #endregion Nested Types

        /// <summary>
        /// Supplying the Garvanex adapter is what lets UseCustomDataAdapterFilter take effect.
        /// </summary>
        protected override LookupListDataAdapter CreateDataAdapter() { return new GarvanexLookUpListDataAdapter(this); }
    }

    /// <summary>
    /// List adapter whose filter expression can split the typed text into separate words.
    /// </summary>
    public class GarvanexLookUpListDataAdapter : LookupListDataAdapter
    {
        #region Constructors

        /// <summary>
        /// Takes only the Garvanex item, which is why the cast of Item in CreateFilterExpression
        /// matches.
        /// </summary>
        public GarvanexLookUpListDataAdapter(GarvanexRepositoryItemLookUpEdit item)
            : base(item)
        {
        }

        #endregion Constructors

        [Localizable(false)]
        protected override string CreateFilterExpression()
        {
            var item = (GarvanexRepositoryItemLookUpEdit)Item;
            // With the option off, the default lookup filter is used unchanged.
            if (!item.UseCustomDataAdapterFilter)
                return base.CreateFilterExpression();

            // A null or empty prefix gives an empty expression, meaning no filter condition.
            if (string.IsNullOrEmpty(FilterPrefix))
                return string.Empty;

            // Only spaces separate words, and runs of spaces leave no empty entries; a prefix of
            // only spaces gives no words and, after the Join, an empty expression.
            string[] words = FilterPrefix.Split(new[] {" "}, StringSplitOptions.RemoveEmptyEntries);
            // Each word becomes a contains test on FilterField with single quotes doubled. For
            // example, field Name and prefix ab c'd give [Name] Like '%ab%' and [Name] Like
            // '%c''d%'.
            var expressionParts = words.Select(word => string.Format("[{0}] Like '%{1}%'", FilterField, word.Replace("'", "''")));
            // Joined with AND, so a row must contain every word, in any order.
            return string.Join(" AND ", expressionParts.ToArray());

        }
    }
}
