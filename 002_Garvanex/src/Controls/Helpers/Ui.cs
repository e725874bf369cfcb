/*
 * Holds process-wide UI settings and extension helpers: a screen scale factor worked out once in
 * the static constructor, the shared StyleControllers and ControlStyles instances, and methods
 * that push styles onto controls, grid views and tree lists. Every ApplyControlStyle overload ends
 * in the (Control, ControlStyleKind) one, which looks the style up in ControlStyles. The
 * ApplyUiStyle overloads copy only the GridStyle values that are set and leave other appearance
 * settings as they are. The scaling helpers compare a container's AutoScaleDimensions with the
 * defaults for its AutoScaleMode to get a factor for controls created in code.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.CustomTreeList;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;

namespace Garvanex.Controls.Helpers
{
	public static class Ui
	{
		#region DPI
		/// <summary>
		/// Index values passed as nIndex to the GDI GetDeviceCaps function, asking for logical
		/// pixels per inch horizontally and vertically.
		/// </summary>
		private enum DeviceCap
		{
			LOGPIXELSX = 88,
			LOGPIXELSY = 90
		}

		[DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = true)]
		private static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

		/// <summary>
		/// Screen DPI divided by the 96 dpi baseline, per axis. It is set once in the static
		/// constructor and used by ScaleY when no factor is passed.
		/// </summary>
		public static readonly SizeF DafaultScaleFactor;
		#endregion DPI

		public static readonly StyleControllers StyleControllers;

		public static readonly ControlStyles ControlStyles;

		/// <summary>
		/// Runs once, before any member of Ui is used, so ControlStyles and the scale factor are
		/// ready before the first style or scaling call. Graphics.FromHwnd(IntPtr.Zero) gives a
		/// Graphics for the screen, and it is disposed as soon as the DPI has been read.
		/// </summary>
		static Ui()
		{
			// Вычисляем dpi экрана:
			using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
			{
				// The screen resolution is read from the desktop Graphics object, which gives the
				// same LOGPIXELSX/LOGPIXELSY values on every platform.
				var dpiX = graphics.DpiX;
				var dpiY = graphics.DpiY;

				// For example, 120 dpi on both axes gives 1.25 by 1.25, and 96 dpi gives 1 by 1.
				DafaultScaleFactor = new SizeF(dpiX / 96f, dpiY / 96f);
			}

			// Подгружаем стили
			StyleControllers = new StyleControllers();
			ControlStyles = new ControlStyles();
		}


		#region Style

		/// <summary>
		/// ControlStyleKind.None does nothing, so a control with no configured style keeps its own
		/// appearance. Any other kind is looked up in ControlStyles and applied to the control.
		/// </summary>
		public static void ApplyControlStyle(this Control control, ControlStyleKind controlStyleKind)
		{
			if (controlStyleKind != ControlStyleKind.None)
				ControlStyles[controlStyleKind].Apply(control);
		}

		/// <summary>
		/// Reads the kind from the control's GarvanexControlProperties. The cast to Control
		/// requires the implementer to be a WinForms control, and throws InvalidCastException
		/// otherwise.
		/// </summary>
		public static void ApplyControlStyle(this Controls.IGarvanexControl control)
		{
			ControlStyleKind controlStyle = control.GarvanexControlProperties.ControlStyle;
			ApplyControlStyle((Control)control, controlStyle);
		}

		/// <summary>
		/// Same as the IGarvanexControl overload, reading the kind through IGarvanexBaseControl.
		/// </summary>
		public static void ApplyControlStyle(this IGarvanexBaseControl control)
		{
			ControlStyleKind controlStyle = control.GarvanexControlProperties.ControlStyle;
			ApplyControlStyle((Control)control, controlStyle);
		}

		/// <summary>
		/// Applies the style the control names and returns the control, so that a control can be
		/// made and styled in one expression.
		/// </summary>
		public static T ApplyControlStyle<T>(this T control) where T : Control
		{
			// IGarvanexBaseControl is checked first, so a control implementing both interfaces is
			// styled once, through that interface. A control implementing neither is returned
			// unchanged.
			var baseControl = control as IGarvanexBaseControl;
			if (baseControl != null)
			{
				ApplyControlStyle(baseControl);
				return control;
			}

			var garvanexControl = control as Controls.IGarvanexControl;
			if (garvanexControl != null)
				ApplyControlStyle(garvanexControl);
			return control;
		}

		/// <summary>
		/// Each GridStyle value is applied only when it is not null. For appearance values the
		/// matching Options.Use* flag is set too, because without that flag the view ignores the
		/// assigned font or color.
		/// </summary>
		public static void ApplyUiStyle(this GarvanexGridView view, GridStyle style)
		{
			if (style.HeaderFont != null)
			{
				view.Appearance.HeaderPanel.Font = style.HeaderFont;
				view.Appearance.HeaderPanel.Options.UseFont = true;
			}

			if (style.HeadersForeColor != null)
			{
				view.Appearance.HeaderPanel.ForeColor = style.HeadersForeColor.Value;
				view.Appearance.HeaderPanel.Options.UseForeColor = true;
			}
			
			if (style.RowFont != null)
			{
				view.Appearance.Row.Font = style.RowFont;
				view.Appearance.Row.Options.UseFont = true;
			}

			if (style.HotTrackBackColor != null)
				view.HotTrackBackColor = style.HotTrackBackColor.Value;

			if (style.SelectedRowBackColor != null)
			{
				view.Appearance.SelectedRow.BackColor = style.SelectedRowBackColor.Value;
				view.Appearance.SelectedRow.Options.UseBackColor = true;
			}

			if (style.FocusedRowBackColor != null)
			{
				view.Appearance.FocusedRow.BackColor = style.FocusedRowBackColor.Value;
				view.Appearance.FocusedRow.Options.UseBackColor = true;
			}

			if (style.HideSelectionRowBackColor != null)
			{
				view.Appearance.HideSelectionRow.BackColor = style.HideSelectionRowBackColor.Value;
				view.Appearance.HideSelectionRow.Options.UseBackColor = true;
			}

			if (style.RowHeight != null)
			{
				// MinRowHeight gets the same value, so the style's height is also the lower bound
				// for rows.
				view.RowHeight = style.RowHeight.Value;
				view.MinRowHeight = style.RowHeight.Value;
			}
		}

		/// <summary>
		/// Applies the same values as the GarvanexGridView overload except HotTrackBackColor, and
		/// RowHeight sets only RowHeight.
		/// </summary>
		public static void ApplyUiStyle(this GarvanexTreeList view, GridStyle style)
		{
			if (style.HeaderFont != null)
			{
				view.Appearance.HeaderPanel.Font = style.HeaderFont;
				view.Appearance.HeaderPanel.Options.UseFont = true;
			}

			if (style.HeadersForeColor != null)
			{
				view.Appearance.HeaderPanel.ForeColor = style.HeadersForeColor.Value;
				view.Appearance.HeaderPanel.Options.UseForeColor = true;
			}

			if (style.RowFont != null)
			{
				view.Appearance.Row.Font = style.RowFont;
				view.Appearance.Row.Options.UseFont = true;
			}

			if (style.SelectedRowBackColor != null)
			{
				view.Appearance.SelectedRow.BackColor = style.SelectedRowBackColor.Value;
				view.Appearance.SelectedRow.Options.UseBackColor = true;
			}

			if (style.FocusedRowBackColor != null)
			{
				view.Appearance.FocusedRow.BackColor = style.FocusedRowBackColor.Value;
				view.Appearance.FocusedRow.Options.UseBackColor = true;
			}

			if (style.HideSelectionRowBackColor != null)
			{
				view.Appearance.HideSelectionRow.BackColor = style.HideSelectionRowBackColor.Value;
				view.Appearance.HideSelectionRow.Options.UseBackColor = true;
			}

			if (style.RowHeight != null)
			{
				view.RowHeight = style.RowHeight.Value;
			}
		}

		/// <summary>
		/// Applies the same values as the GarvanexGridView overload, including HotTrackBackColor,
		/// but RowHeight sets only RowHeight.
		/// </summary>
		public static void ApplyUiStyle(this GarvanexTreeList2 view, GridStyle style)
		{
			if (style.HeaderFont != null)
			{
				view.Appearance.HeaderPanel.Font = style.HeaderFont;
				view.Appearance.HeaderPanel.Options.UseFont = true;
			}

			if (style.HeadersForeColor != null)
			{
				view.Appearance.HeaderPanel.ForeColor = style.HeadersForeColor.Value;
				view.Appearance.HeaderPanel.Options.UseForeColor = true;
			}

			if (style.RowFont != null)
			{
				view.Appearance.Row.Font = style.RowFont;
				view.Appearance.Row.Options.UseFont = true;
			}

			if (style.HotTrackBackColor != null)
				view.HotTrackBackColor = style.HotTrackBackColor.Value;

			if (style.SelectedRowBackColor != null)
			{
				view.Appearance.SelectedRow.BackColor = style.SelectedRowBackColor.Value;
				view.Appearance.SelectedRow.Options.UseBackColor = true;
			}

			if (style.FocusedRowBackColor != null)
			{
				view.Appearance.FocusedRow.BackColor = style.FocusedRowBackColor.Value;
				view.Appearance.FocusedRow.Options.UseBackColor = true;
			}

			if (style.HideSelectionRowBackColor != null)
			{
				view.Appearance.HideSelectionRow.BackColor = style.HideSelectionRowBackColor.Value;
				view.Appearance.HideSelectionRow.Options.UseBackColor = true;
			}

			if (style.RowHeight != null)
			{
				view.RowHeight = style.RowHeight.Value;
			}
		}

		/// <summary>
		/// Gives the lookup popup a compact list look: no group panel, footer, detail buttons,
		/// indicator, column headers or grid lines, and no highlight on the focused cell.
		/// </summary>
		public static void DefaultUi(this RepositoryItemGridLookUpEdit lookupEdit, PopupFilterMode filterMode)
		{
			lookupEdit.View.OptionsView.ShowGroupPanel = false;
			lookupEdit.View.OptionsView.ShowFooter = false;
			lookupEdit.View.OptionsView.ShowDetailButtons = false;
			lookupEdit.View.OptionsView.ShowIndicator = false;
			lookupEdit.View.OptionsView.ShowColumnHeaders = false;
			lookupEdit.View.OptionsView.ShowVerticalLines = DefaultBoolean.False;
			lookupEdit.View.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
			lookupEdit.View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
			lookupEdit.View.OptionsSelection.EnableAppearanceFocusedCell = false;
			// The row height comes from the shared ControlStyles.GridStyle, so popup rows match
			// grid rows. When that style leaves it null, the view keeps its own height.
			if (Ui.ControlStyles.GridStyle.RowHeight != null)
				lookupEdit.View.RowHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
			lookupEdit.ShowFooter = false;
			lookupEdit.PopupFormMinSize = new Size(10, 0);

			// Only StartsWith changes anything here: it sets the filter mode and switches the
			// editor to a Standard text box so a prefix can be typed. For any other mode, both
			// settings keep their current values.
			if (filterMode == PopupFilterMode.StartsWith)
			{
				lookupEdit.PopupFilterMode = PopupFilterMode.StartsWith;
				lookupEdit.TextEditStyle = TextEditStyles.Standard;
			}

			// ImmediatePopup opens the list as soon as the user starts typing.
			lookupEdit.ImmediatePopup = true;
			lookupEdit.View.Appearance.Row.Font = Ui.ControlStyles.GridStyle.Font;
			lookupEdit.View.OptionsCustomization.AllowGroup = true;
		}

		/// <summary>
		/// Lets the combo take focus. When the shared grid style defines a row height, the
		/// drop-down items are sized to match grid rows.
		/// </summary>
		public static void DefaultUi(this RepositoryItemImageComboBox imageCombo)
		{
			imageCombo.AllowFocused = true;
			if (Ui.ControlStyles.GridStyle.RowHeight != null)
				imageCombo.DropDownItemHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
		}

		/// <summary>
		/// Applies the repository-item defaults to the editor's Properties, so a standalone editor
		/// and an in-grid editor get the same setup.
		/// </summary>
		public static void DefaultUi(this GridLookUpEdit lookupEdit, PopupFilterMode filterMode)
		{
			DefaultUi(lookupEdit.Properties, filterMode);
		}

		#endregion Style


		#region Dpi


		/// <summary>
		/// Uses only the height component and truncates toward zero: with a 1.25 factor, 13 becomes
		/// 16 (16.25 truncated). Passing no factor selects DafaultScaleFactor.
		/// </summary>
		public static int ScaleY(this int y, SizeF scaleFactor = default(SizeF))
		{
			if (scaleFactor == default(SizeF))
				scaleFactor = DafaultScaleFactor;

			return (int)(y * scaleFactor.Height);
		}


		/// <summary>
		/// Scales the control's location and size in place by the factor GetScaleFactor derives
		/// from the container, then returns the control for chaining. A 1 by 1 factor leaves it
		/// unchanged.
		/// </summary>
		public static T ScaleToContainer<T>(this T control, ContainerControl container) where T : Control
		{
			SizeF factor = control.GetScaleFactor(container);
			control.Scale(factor);
			return control;
		}

		/// <summary>
		/// Returns 1 by 1 when the container's current, design or default dimensions are empty, or
		/// when the design dimensions equal the defaults. Otherwise it returns design over default
		/// per axis; the current dimensions are only checked for emptiness. Example: a Font-mode
		/// form designed at 7 by 15 gives 7/6 ≈ 1.17 by 15/13 ≈ 1.15.
		/// </summary>
		public static SizeF GetScaleFactor(this Control control, ContainerControl container)
		{
			SizeF currentSize = container.CurrentAutoScaleDimensions;

			if (currentSize.IsEmpty)
				return new SizeF(1, 1);

			SizeF designSize = container.AutoScaleDimensions;

			if (designSize.IsEmpty)
				return new SizeF(1, 1);

			SizeF defaultSize = container.GetDefaultAutoScaleDimensions();

			if (defaultSize.IsEmpty)
				return new SizeF(1, 1);

			if (defaultSize.Equals(designSize))
				return new SizeF(1, 1);

			return new SizeF(designSize.Width / defaultSize.Width, designSize.Height / defaultSize.Height);
		}

		/// <summary>
		/// None and Inherit give Empty, which makes GetScaleFactor return 1 by 1. A value outside
		/// the four known modes throws ArgumentOutOfRangeException.
		/// </summary>
		public static SizeF GetDefaultAutoScaleDimensions(this ContainerControl container)
		{
			switch (container.AutoScaleMode)
			{
				case AutoScaleMode.None:
					return SizeF.Empty;
				case AutoScaleMode.Font:
					return new SizeF(6F, 13F); // По умолчанию для шрифта Tahoma
				case AutoScaleMode.Dpi:
					return new SizeF(96F, 96F); // По умолчанию dpi
				case AutoScaleMode.Inherit:
					return SizeF.Empty;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion Dpi
	}
}
