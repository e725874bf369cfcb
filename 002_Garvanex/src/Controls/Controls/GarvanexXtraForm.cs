using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using System;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls {

	/// <summary>
	/// Klasa bazowa dla formularzy w aplikacji. W porównaniu do klasy 
	/// <see cref="XtraForm"/> obsługuje scrollowanie kontrolu znajdującego się
	/// pod kursorem w momencie służenia rolką myszy.
	/// </summary>
	public class GarvanexXtraForm : XtraForm {
		private readonly Lazy<ControlBindings> _bindingManager;

		public GarvanexXtraForm() {
			// Lazy, so the binding lookup runs on first use and not during construction.
			_bindingManager = new Lazy<ControlBindings>(() => ControlBindingManager.Default[this]);

			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;

			MouseWheel += GarvanexXtraForm_MouseWheel;
		}

		protected ControlBindings ControlBindings {
			get {
				return _bindingManager.Value;
			}
		}

		/// <summary>
		/// Scrolls the nearest GarvanexScrollableControl around the control under the cursor,
		/// unless that control uses the wheel itself.
		/// </summary>
		private void GarvanexXtraForm_MouseWheel(object sender, MouseEventArgs e) {
			Control edit = Infrastructure.Bindings.Helpers.FindActiveControl(this);
			var popupEdit = edit as PopupBaseEdit;
			// An open popup handles the wheel itself.
			if (popupEdit != null && popupEdit.IsPopupOpen) {
				return;
			}

			Control control = Infrastructure.Bindings.Helpers.FindControlAtCursor(this);
			if (control == null)
			{
				return;
			}

			if (edit != null) {
				// A focused spin edit under the cursor uses the wheel to change its value.
				if (edit == control || edit.Contains(control)) {
					BaseSpinEdit spin = Infrastructure.Bindings.Helpers.FindParent<BaseSpinEdit>(control);
					if (spin != null)
						return;
				}
			}

			// Controls that scroll on their own keep the wheel.
			if (control is GarvanexScrollableControl)
				return;

			if (control is DevExpress.XtraRichEdit.RichEditControl)
				return;

			if (control is GarvanexMemoEdit || Infrastructure.Bindings.Helpers.FindParent<GarvanexMemoEdit>(control) != null)
				return;

			if (control is GridControl)
				return;

			if (control is TreeList)
				return;

			if (control is ListBoxControl)
				return;

			var scrollable = Infrastructure.Bindings.Helpers.FindParent<GarvanexScrollableControl>(control);
			if (scrollable == null) {
				return;
			}

			// Marked handled before scrolling so the wheel is not processed again further on.
			DXMouseEventArgs.GetMouseArgs(e).Handled = true;

			scrollable.SetOffset(0, e.Delta);
		}
	}
}
