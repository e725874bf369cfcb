/*
 * Shows a small drop-down button just above the focused field of a container; its menu inserts a
 * chosen text fragment into that field at the caret. The base PopupManager decides when a
 * registered control gains or loses the popup. The ShowingPopup handler parents the single shared
 * button into the container and places it, and the HidingPopup handler detaches it. While the
 * button is shown, the container's Layout event moves it again, so it follows the field.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Helpers;
using Garvanex.Properties;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;

namespace Garvanex.Infrastructure.Tools
{
	public class FieldPopupManager : PopupManager
	{
		private readonly Control _container;
		private readonly DXPopupMenu _menu;
		private readonly Control _popup;

		public static FieldPopupManager Create(Control parent)
		{
			return new FieldPopupManager(parent);
		}

		/// <summary>
		/// The button and menu are built once and reused for every field. The menu gets one item
		/// per FieldMenu.FieldMap entry: the value is the caption, and the key, kept in Tag, is the
		/// text to insert.
		/// </summary>
		public FieldPopupManager(Control parent)
		{
			_container = parent;

			ShowingPopup += PopupManagerShowingPopup;
			HidingPopup += PopupManagerHidingPopup;

			var popup = new GarvanexDropDownButton
			{
				AllowFocus = false,
				DropDownArrowStyle = DropDownArrowStyle.Hide,
				AutoSize = true,
				Text = Resources.FieldMenu_Caption,
				GarvanexControlProperties =
				{
					ControlStyle = ControlStyleKind.ButtonDefaultStyle
				}
			};

			_popup = popup;
			_popup.CreateControl();

			// Scaling happens only when the parent's container control is a ContainerControl;
			// otherwise the button keeps its unscaled size.
			var container = parent.GetContainerControl() as ContainerControl;

			if (container != null)
				_popup.ScaleToContainer(container);

			popup.ShowDropDownControl += popup_ShowDropDownControl;

			_menu = new DXPopupMenu();

			foreach (var pair in FieldMenu.FieldMap)
			{
				_menu.Items.Add(new DXMenuItem(pair.Value, ManuItemClick)
				{
					Tag = pair.Key
				});
			}
		}

		private void _container_Layout(object sender, LayoutEventArgs e)
		{
			// Layout passes whose affected control is the button are skipped, so the button's own
			// moves in Update do not schedule another Update.
			if (Popup != null && e.AffectedControl != Popup)
			{
				// Зачастую EditValue устанавливается после Layout, 
				// поэтому текст еще отсутствует, и отступ будет неверный.

				_container.BeginInvoke(new Action(Update));
			}
		}

		/// <summary>
		/// Recomputes the position for the current owner and moves the button only when the
		/// position has changed.
		/// </summary>
		private void Update()
		{
			if (Popup == null)
				return;

			var location = GetPopupLocation(Owner, Popup, _container);

			if (Popup.Location == location)
				return;

			_container.SuspendLayout();

			try
			{
				Popup.Location = location;
			}
			finally
			{
				_container.ResumeLayout(true);
			}
		}

		/// <summary>
		/// Inserts the item's Tag text at the owner's caret and places the caret after it. For
		/// example, "abcd" with the caret at 2 and the tag "X" becomes "abXcd" with the caret at 3.
		/// An owner that is not a TextEdit is ignored, and a Tag that is not a string inserts
		/// nothing.
		/// </summary>
		private void ManuItemClick(object sender, EventArgs eventArgs)
		{
			var editor = Owner as TextEdit;

			if (editor == null)
				return;

			var item = (DXMenuItem)sender;
			var text = item.Tag as string ?? "";


			var index = editor.SelectionStart;

			editor.Text = editor.Text.Insert(index, text);
			editor.SelectionStart = index + text.Length;
		}

		/// <summary>
		/// Shows the menu with the default skin, one pixel below the button's bottom edge.
		/// </summary>
		private void popup_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e)
		{
			if (_menu != null)
			{
				var style = UserLookAndFeel.Default;
				var button = (Control)sender;

				var location = new System.Drawing.Point(0, button.Height + 1);

				((IDXDropDownControl)_menu).Show(new SkinMenuManager(style), button, location);
			}
		}

		/// <summary>
		/// Unhooks the Layout handler and takes the button out of the container; the button object
		/// is kept for the next field.
		/// </summary>
		private void PopupManagerHidingPopup(object sender, PopupEventArgs e)
		{
			_container.SuspendLayout();

			try
			{
				_container.Layout -= _container_Layout;

				e.Popup.Parent = null;
			}
			finally
			{
				_container.ResumeLayout(true);
			}
		}

		/// <summary>
		/// Hooks Layout, places and shows the shared button, then hands it back through e.Popup so
		/// the base class can track it. All of this runs inside SuspendLayout and ResumeLayout, so
		/// the button appears in place in one layout pass.
		/// </summary>
		private void PopupManagerShowingPopup(object sender, PopupShowingEventArgs e)
		{
			_container.SuspendLayout();

			try
			{
				_container.Layout += _container_Layout;

				_popup.Location = GetPopupLocation(e.Owner, _popup, _container);
				_popup.Parent = _container;

				_popup.BringToFront();
				_popup.Show();

				e.Popup = _popup;
			}
			finally
			{
				_container.ResumeLayout(true);
			}
		}

		/// <summary>
		/// Maps the owner's location into the container's client coordinates through screen
		/// coordinates, then aligns the right edges and lifts the button 5 pixels above the owner's
		/// top. The owner must have a parent. Example: an owner at (100, 50) with width 200 and a
		/// 60 by 20 button give (240, 25).
		/// </summary>
		private System.Drawing.Point GetPopupLocation(Control owner, Control popup, Control relativeTo)
		{
			var location = relativeTo.PointToClient(owner.Parent.PointToScreen(owner.Location));

			location.Offset(owner.Width - popup.Width, -popup.Height - 5);

			return location;
		}
	}
}
