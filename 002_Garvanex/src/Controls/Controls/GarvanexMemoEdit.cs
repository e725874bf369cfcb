/*
 * Builds a multi-line editor that can grow its height to fit its text and pick its scroll bars
 * from the measured text size. The static EditorClassInfo ties the control to
 * GarvanexRepositoryItemMemoEdit, GarvanexMemoEditViewInfo and GarvanexMemoEditPainter, and the
 * repository item returns the same registration. On each layout pass, and on text changes for the
 * height, the control sizes itself from the view info's mask box rectangle. The item holds the
 * changed-colour settings that IsChanged reads and can set the owner's height from a line count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using RepositoryItemMemoEdit = DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit;
using ControlStyles = Garvanex.Controls.Helpers.ControlStyles;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Многострочное текстовое редактирование.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexMemoEdit : MemoEdit, IGarvanexBaseControl
    {
        #region Static Fields

        /// <summary>
        /// Internal so that GarvanexRepositoryItemMemoEdit can return the same registration.
        /// </summary>
        internal static readonly EditorClassInfo GarvanexMemoEditEditorClassInfo = new EditorClassInfo(typeof(GarvanexMemoEdit).Name,  typeof(GarvanexMemoEdit),   typeof(GarvanexRepositoryItemMemoEdit),   typeof(GarvanexMemoEditViewInfo),   new GarvanexMemoEditPainter(), true, EditImageIndexes.MemoEdit, typeof(DevExpress.Accessibility.MemoEditAccessible));

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// Both options start false, so a layout pass does nothing extra until one of them is
        /// turned on.
        /// </summary>
        private bool _autoHeight;
        private bool _autoScrollBars;
        private bool _isChanged;

        #endregion Fields

        #region Constructors

        public GarvanexMemoEdit()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) { ControlStyle = ControlStyleKind.Default, UiStyleConrtollerStyle = Style.Editor};
            TextChanged += GarvanexMemoEdit_TextChanged;
        }

        #endregion Constructors

        #region Properties

        [Category(CategoryName.Behavior)]
        [DefaultValue(false)]
        public bool AutoHeight { get { return _autoHeight; } set { _autoHeight = value; OnPropertiesChanged(); } }

        [Category(CategoryName.Behavior)]
        [DefaultValue(false)]
        public bool AutoScrollBars
        {
            get { return _autoScrollBars; }
            set
            {
                if(_autoScrollBars == value) return;
                _autoScrollBars = value;
                OnPropertiesChanged();
            }
        }

        [Category(CategoryName.Appearance)]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool IsChanged
        {
            get { return _isChanged; }
            set {
                // A false result from SetField ends the setter; with UseChangedBackColor off, the
                // flag is stored without touching BackColor.
                if(!PropertyChangedNotifier.SetField(ref _isChanged, value)) return;
                _isChanged = value;
                if(!Properties.UseChangedBackColor) return;
                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }

        [DXCategory(CategoryName.Properties)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SmartTagSearchNestedProperties]
        public new GarvanexRepositoryItemMemoEdit Properties
        {
            get { return base.Properties as GarvanexRepositoryItemMemoEdit; }
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexMemoEditEditorClassInfo; }
        }

        [Category(CategoryName.Appearance)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        #endregion Properties

        #region Methods

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if(IsDisposing) return; // WinForms can still call Layout() on a disposed form

            // The height is fitted before the scroll bars are chosen, so AdjustScrollbars compares
            // the text with the updated Height.
            if(AutoHeight) AutosizeHeight();
            if(AutoScrollBars) AdjustScrollbars();
        }

        private void AdjustScrollbars()
        {
            // The cast holds because the registration makes GarvanexMemoEditViewInfo, a
            // MemoEditViewInfo, the view info type.
            var viewInfo = (MemoEditViewInfo)GetViewInfo();

            using(Graphics gr = CreateGraphics())
            using(GraphicsCache cache = new GraphicsCache(gr))
            {
                // The text height at the mask box width plus 6 and the measured text width plus 6
                // are both compared with the control's own size.
                int textHeight = ((IHeightAdaptable)viewInfo).CalcHeight(cache, viewInfo.MaskBoxRect.Width + 6);
                int tbWidth = (int)gr.MeasureString(Text, viewInfo.Appearance.Font, 0, viewInfo.Appearance.GetStringFormat()).Width + 6;
                // For example, with Height 40 and Width 200, textHeight 60 and tbWidth 150 give
                // Vertical; tbWidth 250 gives Both; values inside both bounds give None.
                Properties.ScrollBars = textHeight > Height ? (tbWidth > Width ? ScrollBars.Both : ScrollBars.Vertical) : (tbWidth > Width ? ScrollBars.Horizontal : ScrollBars.None);
            }
        }

        private void AutosizeHeight()
        {
            var viewInfo = (MemoEditViewInfo)GetViewInfo();

            // Without a mask box, the height is left unchanged.
            if(MaskBox != null)
            {
                // Asks for the preferred size at the current mask box width with unbounded height;
                // for example, a preferred height of 52 sets Height to 58.
                Size sz = MaskBox.GetPreferredSize(new Size(viewInfo.MaskBoxRect.Width, int.MaxValue));
                Height = sz.Height + 6;
            }
        }

        /// <summary>
        /// Keeps the height in step while typing, without waiting for a layout pass.
        /// </summary>
        private void GarvanexMemoEdit_TextChanged(object sender, EventArgs e)
        {
            if(AutoHeight)
                AutosizeHeight();
        }
        #endregion Methods
    }
    /// <summary>
    /// Repository item for the memo editor; it holds the changed-colour settings and the line-count
    /// height.
    /// </summary>
    public class GarvanexRepositoryItemMemoEdit : RepositoryItemMemoEdit
    {
        private int _preferredHeightLinesCount;
        private bool _useChangedBackColor;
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

        [DefaultValue(0)]
        public int PreferredHeightLinesCount
        {
            get { return _preferredHeightLinesCount; }
            set
            {
                // The value is always stored, but zero neither resizes the owner nor raises
                // OnPropertiesChanged. For example, 3 sets the owner's Height to 3 × DefaultHeight
                // from the Garvanex helper ControlStyles.
                _preferredHeightLinesCount = value;
                if(_preferredHeightLinesCount != 0)
                {
                    // The height is applied only when OwnerEdit is set.
                    if(OwnerEdit != null) OwnerEdit.Height = _preferredHeightLinesCount * ControlStyles.DefaultHeight;
                    OnPropertiesChanged();
                }
            }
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

        protected override EditorClassInfo EditorClassInfo
        {
            // Shares the editor registration so this item creates a GarvanexMemoEdit.
            get { return GarvanexMemoEdit.GarvanexMemoEditEditorClassInfo; }
        }

        /// <summary>
        /// Read from UiGlobals once per item at construction; there is no setter.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
    }

    /// <summary>
    /// View info type named by the registration; it adds nothing to MemoEditViewInfo.
    /// </summary>
    public class GarvanexMemoEditViewInfo : MemoEditViewInfo
    {
        #region Constructors

        public GarvanexMemoEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// A single instance of this painter is shared through the static registration; it adds nothing
    /// to MemoEditPainter.
    /// </summary>
    public class GarvanexMemoEditPainter : MemoEditPainter
    {
    }
}
