/*
 * Builds and configures DevExpress grid columns for Garvanex grids through a fluent wrapper. Each
 * constructor creates or adopts a GarvanexGridColumn and sets its field binding, caption
 * visibility and search flag. It then attaches a repository editor chosen by GridColumnType
 * through AssignColumnEdit and applies any header alignment override. The chainable methods that
 * follow each change one aspect of the wrapped column and return the same binder, so calls can be
 * strung together after construction. Header alignment is shared state: OverrideHorzAlignment,
 * when not Default, takes precedence over what AlignHeaderText or AlignText request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Grids.Heplers
{
    public class GridColumnBinder
    {
        /// <summary>
        /// Header alignment that wins over per-call header requests; HorzAlignment.Default means no
        /// override is in force.
        /// </summary>
        private HorzAlignment _overrideHorzAlignment;

        /// <param name="name">column name. 
        /// Name should be unique inside grid and different from any other existed column name.
        /// In controller table name should be equal to column name (if model not used).
        /// If grid is model bound then column name should be equal to model property name.</param>
        public GridColumnBinder(GridColumnType gridColumnType, string caption, int width, string fieldName,
            string name)
        {
            GridColumnType = gridColumnType;
            // The column is bound to fieldName while Name is set separately, so the two may
            // differ.
            GridColumn = new GarvanexAutoFillGridColumn
            {
                Caption = caption,
                Width = width,
                FieldName = fieldName,
                Visible = true,
                Name = name
            };
            // An empty or null caption hides the header text.
            GridColumn.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(caption);
            // The editor follows the column type; Auto leaves ColumnEdit unset.
            AssignColumnEdit(GridColumn, gridColumnType);
            // Image columns start outside search and every other type starts searchable;
            // Search(bool) can change this later.
            GridColumn.IsSearchable = (gridColumnType != GridColumnType.Image);

            SetDefaultHeaderAlignment();
        }

        public GridColumnBinder(GarvanexAutoFillGridColumn gridColumn, GridColumnType gridColumnType, string fieldName)
        {
            GridColumnType = gridColumnType;
            // The passed column itself is changed before it is stored, so the caller's instance
            // gets the new FieldName and becomes visible.
            gridColumn.FieldName = fieldName;
            gridColumn.Visible = true;
            GridColumn = gridColumn;
            GridColumn.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(gridColumn.Caption);

            // An editor already on the column is kept; a new one is assigned only when none is
            // set.
            if (GridColumn.ColumnEdit == null)
            {
                AssignColumnEdit(GridColumn, gridColumnType);
            }

            GridColumn.IsSearchable = (gridColumnType != GridColumnType.Image);

            SetDefaultHeaderAlignment();
        }


        /// <summary>
        /// Reached only through NewFillerColumn: an unbound Object column with IsAutoFill set and
        /// minWidth as its lower width bound, whose FieldName and Name are both name.
        /// </summary>
        private GridColumnBinder(int minWidth, string name)
        {
            GridColumnType = GridColumnType.Auto;
            GridColumn = new GarvanexAutoFillGridColumn()
            {
                FieldName = name,
                UnboundType = UnboundColumnType.Object,
                Visible = true,
                Name = name,
                IsAutoFill = true,
                MinWidth = minWidth
            };
            // Editing, focus, grouping, merging, moving, hiding, resizing, sorting, filtering and
            // tab stops are all switched off, and the column is kept out of the customization form
            // and expression editor, so the user cannot interact with it.
            GridColumn.OptionsColumn.AllowEdit = false;
            GridColumn.OptionsColumn.AllowFocus = false;
            GridColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            GridColumn.OptionsColumn.AllowIncrementalSearch = false;
            GridColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            GridColumn.OptionsColumn.AllowMove = false;
            GridColumn.OptionsColumn.AllowShowHide = false;
            GridColumn.OptionsColumn.AllowSize = false;
            GridColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            GridColumn.OptionsColumn.ShowCaption = false;
            GridColumn.OptionsColumn.ShowInCustomizationForm = false;
            GridColumn.OptionsColumn.ShowInExpressionEditor = false;
            GridColumn.OptionsColumn.TabStop = false;
            GridColumn.OptionsColumn.ReadOnly = true;
            GridColumn.OptionsFilter.AllowAutoFilter = false;
            GridColumn.OptionsFilter.AllowFilter = false;
            GridColumn.OptionsFilter.AllowFilterModeChanging = DefaultBoolean.False;

            // The type is Auto, so this call leaves ColumnEdit unset.
            AssignColumnEdit(GridColumn, GridColumnType);
            GridColumn.IsSearchable = false;

            SetDefaultHeaderAlignment();
        }

        /// <summary>
        /// ctor for binding unbound columns, column name should be equal to controller table column name
        /// </summary>
        public GridColumnBinder(GridColumnType gridColumnType, string caption, int width, UnboundColumnType columnDataType, string name,
            Func<object, object> accessor, Action<object, object> mutator = null)
        {
            GridColumnType = gridColumnType;
            // The column keeps accessor and mutator as its getter and setter delegates; mutator
            // defaults to null.
            GridColumn = new GarvanexUnboundGridColumn
            {
                Caption = caption,
                Width = width,
                FieldName = name,
                UnboundType = columnDataType,
                Visible = true,
                Name = name,
                GetterDelegate = accessor,
                SetterDelegate = mutator
            };
            GridColumn.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(caption);
            AssignColumnEdit(GridColumn, gridColumnType);
            // Unbound columns start outside search, unlike the bound-field constructors.
            GridColumn.IsSearchable = false;

            SetDefaultHeaderAlignment();
        }

        /// <summary>
        /// ctor for binding unbound columns, column name should be equal to controller table column name
        /// </summary>
        public GridColumnBinder(GridColumnType gridColumnType, string caption, int width, UnboundColumnType columnDataType, string name)
        {
            GridColumnType = gridColumnType;
            // Same as the delegate overload, but with a plain auto-fill column and no getter or
            // setter delegates.
            GridColumn = new GarvanexAutoFillGridColumn
            {
                Caption = caption,
                Width = width,
                FieldName = name,
                UnboundType = columnDataType,
                Visible = true,
                Name = name
            };
            GridColumn.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(caption);
            AssignColumnEdit(GridColumn, gridColumnType);
            GridColumn.IsSearchable = false;
            SetDefaultHeaderAlignment();
        }

        public HorzAlignment OverrideHorzAlignment
        {
            get { return _overrideHorzAlignment; }
            // Setting a value reapplies header alignment at once; setting it back to Default
            // leaves any alignment already applied in place, because SetDefaultHeaderAlignment
            // acts only on non-Default values.
            set
            {
                _overrideHorzAlignment = value;
                SetDefaultHeaderAlignment();
            }
        }

        public GridColumnType GridColumnType { get; private set; }

        public GarvanexGridColumn GridColumn { get; private set; }

        /// <summary>
        /// Shared by every constructor and callable on any GridColumn; each non-Auto type creates a
        /// fresh repository item that replaces the current ColumnEdit.
        /// </summary>
        [Localizable(false)]
        public static void AssignColumnEdit(GridColumn gridColumn, GridColumnType gridColumnType)
        {
            switch (gridColumnType)
            {
                case GridColumnType.Image:
                    // Read-only picture editor with a blank NullText and no context menu.
                    gridColumn.ColumnEdit = new RepositoryItemPictureEdit
                    {
                        NullText = " ",
                        ReadOnly = true,
                        ShowMenu = false,
                    };
                    break;
                case GridColumnType.Text:
                    gridColumn.ColumnEdit = new RepositoryItemTextEdit();
                    break;
                case GridColumnType.Lookup:
                    gridColumn.ColumnEdit = new RepositoryItemLookUpEdit();
                    break;
                case GridColumnType.GridLookup:
                    gridColumn.ColumnEdit = new RepositoryItemGridLookUpEdit();
                    break;
                case GridColumnType.BooleanCheckbox:
                    gridColumn.ColumnEdit = new RepositoryItemCheckEdit();
                    break;
                case GridColumnType.Memo:
                    gridColumn.ColumnEdit = new Garvanex.Controls.Editors.CustomMemoEdit.RepositoryItemCustomMemoEdit();
                    break;
                case GridColumnType.SimpleHtmlText:
                    gridColumn.ColumnEdit = new Garvanex.Controls.Editors.GlyphSkinnedTextEdit.RepositoryItemGlyphSkinnedTextEdit
                    {
                        AllowGlyphSkinning = DefaultBoolean.True
                    };
                    break;
                // ReadOnly uses a plain text editor and also marks the column itself read-only.
                case GridColumnType.ReadOnly:
                    gridColumn.ColumnEdit = new RepositoryItemTextEdit();
                    gridColumn.OptionsColumn.ReadOnly = true;
                    break;
                // Number columns right-align cell text through HorzAlignment.Far.
                case GridColumnType.Number:
                    gridColumn.ColumnEdit = new RepositoryItemTextEdit();
                    gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    break;
                case GridColumnType.TextWithoutAutoFilter:
                    gridColumn.ColumnEdit = new RepositoryItemTextEdit();
                    gridColumn.OptionsFilter.AllowAutoFilter = false;
                    break;
                case GridColumnType.Auto:
                    //don't do anything
                    break;
                // Any value without a case throws ArgumentOutOfRangeException naming the
                // parameter.
                default:
                    throw new ArgumentOutOfRangeException("gridColumnType");
            }
        }

        /// <summary>
        /// FixedWidth keeps auto-width from changing the column, and AllowSize stops the user from
        /// resizing it.
        /// </summary>
        public GridColumnBinder SetFixedWidth()
        {
            GridColumn.OptionsColumn.FixedWidth = true;
            GridColumn.OptionsColumn.AllowSize = false;
            return this;
        }

        /// <summary>
        /// Pins the column to an edge during horizontal scrolling, the left edge by default;
        /// passing FixedStyle.None unpins it.
        /// </summary>
        public GridColumnBinder SetFixed(FixedStyle fixedStyle = FixedStyle.Left)
        {
            GridColumn.Fixed = fixedStyle;
            return this;
        }

        public GridColumnBinder Sort(bool sort = true)
        {
            // Maps to an explicit True or False, never DefaultBoolean.Default, so the grid-level
            // sort setting no longer decides for this column.
            GridColumn.OptionsColumn.AllowSort = sort ? DefaultBoolean.True : DefaultBoolean.False;
            return this;
        }

        public GridColumnBinder Readonly()
        {
            GridColumn.OptionsColumn.ReadOnly = true;
            return this;
        }

        /// <summary>
        /// Display goes through the provider: FormatType.Custom with the provider as Format, plus
        /// the provider's ICustomFormatter stored as DisplayFormatter. A GetFormat result that is
        /// not an ICustomFormatter makes the cast throw InvalidCastException, while null is stored
        /// as null.
        /// </summary>
        public GridColumnBinder FormatWith(IFormatProvider formatProvider, string format = null)
        {
            GridColumn.DisplayFormat.FormatType = FormatType.Custom;
            GridColumn.DisplayFormat.Format = formatProvider;
            GridColumn.DisplayFormat.FormatString = format;
            GridColumn.DisplayFormatter = (ICustomFormatter)formatProvider.GetFormat(typeof(ICustomFormatter));
            return this;
        }

        /// <summary>
        /// SortMode becomes Custom so comparer is used for sorting, and customSortMode (Value by
        /// default) is stored in CustomSortMode alongside it.
        /// </summary>
        public GridColumnBinder CompareWith(System.Collections.IComparer comparer, DevExpress.XtraGrid.ColumnSortMode customSortMode = DevExpress.XtraGrid.ColumnSortMode.Value)
        {
            GridColumn.CustomComparer = comparer;
            GridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            GridColumn.CustomSortMode = customSortMode;
            return this;
        }

        /// <summary>
        /// Wraps the delegate in Formatter and goes through the IFormatProvider overload, so both
        /// overloads end with the same display settings.
        /// </summary>
        public GridColumnBinder FormatWith(Func<object, string> formatter, string format = null)
        {
            return FormatWith(new Formatter(formatter), format);
        }

        /// <summary>
        /// Affects search only, not display; format is stored as SearchFormat and may be null.
        /// </summary>
        public GridColumnBinder SearchWith(IFormatProvider formatProvider, string format = null)
        {
            GridColumn.SearchFormatter = (ICustomFormatter)formatProvider.GetFormat(typeof(ICustomFormatter));
            GridColumn.SearchFormat = format;
            return this;
        }

        public GridColumnBinder Search(bool search = true)
        {
            GridColumn.IsSearchable = search;
            return this;
        }

        /// <summary>
        /// Runs arbitrary configuration inside a chain; action must not be null.
        /// </summary>
        public GridColumnBinder Do(Action<GridColumnBinder> action)
        {
            action(this);
            return this;
        }

        public GridColumnBinder SetFont(Font font)
        {
            // UseFont must also be set, or the cell appearance ignores the assigned font.
            GridColumn.AppearanceCell.Font = font;
            GridColumn.AppearanceCell.Options.UseFont = true;
            return this;
        }

        public GridColumnBinder UseLookup(System.Collections.Generic.IList<ILookupEntry> lookup, object empty = null, string emptyText = "")
        {
            // Only Lookup columns accept a list; any other type throws
            // ArgumentOutOfRangeException. The cast to RepositoryItemLookUpEdit relies on the
            // editor that AssignColumnEdit or the caller put on the column, and the value equal to
            // empty displays emptyText.
            switch (GridColumnType)
            {
                case GridColumnType.Lookup:
                    LookupHelpers.BindLookupEditSource((RepositoryItemLookUpEdit)GridColumn.ColumnEdit, lookup).HandleEmpty(empty, emptyText);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("lookup");
            }
            return this;
        }

        public GridColumnBinder AlignContent(ContentAlignment alignment)
        {
            RepositoryItemPictureEdit repositoryItemPictureEdit;

            // Only Image columns react; for every other type the call changes nothing and still
            // returns the binder.
            switch (GridColumnType)
            {
                case GridColumnType.Image:
                    repositoryItemPictureEdit = (RepositoryItemPictureEdit)GridColumn.ColumnEdit;
                    repositoryItemPictureEdit.PictureAlignment = alignment;
                    break;
            }

            return this;
        }

        public GridColumnBinder AlignText(HorzAlignment horzAlignment, bool alignHeader = true)
        {
            // Example: with AlignText(Far) the cells become right-aligned and, because alignHeader
            // is true, Far is requested for the header. If OverrideHorzAlignment is Center, the
            // header ends up Center while the cells stay Far.
            AlignCellText(horzAlignment);

            if (alignHeader)
            {
                AlignHeaderText(horzAlignment);
            }

            return this;
        }

        public GridColumnBinder AlignCellText(HorzAlignment horzAlignment)
        {
            GridColumn.AppearanceCell.TextOptions.HAlignment = horzAlignment;
            // UseTextOptions must be set, or the cell HAlignment is not applied.
            GridColumn.AppearanceCell.Options.UseTextOptions = true;
            return this;
        }

        public GridColumnBinder AlignHeaderText(HorzAlignment horzAlignment)
        {
            // A non-Default override replaces the requested alignment.
            GridColumn.AppearanceHeader.TextOptions.HAlignment = OverrideHorzAlignment != HorzAlignment.Default ? OverrideHorzAlignment : horzAlignment;
            GridColumn.AppearanceHeader.Options.UseTextOptions = true;
            return this;
        }

        /// <summary>
        /// If column type is SimpleHtmlText then html strings can be drawn in a cell with colored symbols .
        /// The column's cell text will be processed as follows , where images.Images is the corresponding ImageCollection .
        /// </summary>
        public GridColumnBinder AllowHtmlDraw(ImageCollection htmlImages)
        {
            // Writes to ColumnEdit directly, so the column must already have an editor; an Auto
            // column built by the first constructor has none unless one was assigned later.
            GridColumn.ColumnEdit.HtmlImages = htmlImages;
            GridColumn.ColumnEdit.AllowHtmlDraw = DefaultBoolean.True;

            return this;
        }

        /// <summary>
        /// applies OverrideHorzAlignment to the header when it is not Default
        /// </summary>
        private GridColumnBinder SetDefaultHeaderAlignment()
        {
            // With no override, the header keeps whatever alignment it already had.
            if (OverrideHorzAlignment!=HorzAlignment.Default)
            {
                GridColumn.AppearanceHeader.TextOptions.HAlignment = OverrideHorzAlignment;
                GridColumn.AppearanceHeader.Options.UseTextOptions = true;
            }

            return this;
        }

        /// <summary>
        /// Returns a read-only column with no user interaction, marked IsAutoFill and never
        /// narrower than minWidth.
        /// </summary>
        public static GridColumnBinder NewFillerColumn(int minWidth, string name)
        {
            return new GridColumnBinder(minWidth, name);
        }
    }
}
