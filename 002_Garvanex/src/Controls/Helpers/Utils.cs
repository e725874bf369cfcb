/*
 * WinForms and DevExpress helpers: a recursive search of a control tree, a check up the parent
 * chain, a copy of a StyleController's appearance and styles, and text measurement without a
 * target control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Helpers
{
    public static class Utils
    {
        /// <summary>
        /// Depth-first and post-order: a button inside a panel is listed before the panel, and the
        /// root control itself is included when it matches.
        /// </summary>
        public static ICollection<Control> QueryControls(this Control control, Func<Control, bool> predicate)
        {
            var controls = new List<Control>();
            QueryControlsInternalDeepOnTop(control, predicate, controls);
            return controls;
        }

        private static void QueryControlsInternalDeepOnTop(this Control control, Func<Control, bool> predicate, ICollection<Control> controls)
        {
            foreach (Control c in control.Controls)
            {
                QueryControlsInternalDeepOnTop(c, predicate, controls);
            }
            if (predicate(control))
                controls.Add(control);
        }

        /// <summary>
        /// Walks up the Parent chain. A control counts as its own child, and the walk returns false
        /// once it reaches a control with no parent; null arguments throw.
        /// </summary>
        public static bool IsChildControl(this Control control, Control parent)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            if (parent == null)
                throw new ArgumentNullException("parent");

            if (parent == control)
                return true;

            if (control.Parent != null)
                return IsChildControl(control.Parent, parent);

            return false;
        }

        public static StyleController Clone(this StyleController source, System.ComponentModel.IContainer container = null)
        {
            var controller = container != null
                ? new StyleController(container)
                : new StyleController();

            // The copies run between BeginInit and EndInit, so the controller applies them as one
            // initialization.
            controller.BeginInit();
            controller.Appearance.Assign(source.Appearance);
            controller.AppearanceDisabled.Assign(source.AppearanceDisabled);
            controller.AppearanceDropDown.Assign(source.AppearanceDropDown);
            controller.AppearanceDropDownHeader.Assign(source.AppearanceDropDownHeader);
            controller.AppearanceFocused.Assign(source.AppearanceFocused);
            controller.AppearanceReadOnly.Assign(source.AppearanceReadOnly);
            controller.LookAndFeel.Assign(source.LookAndFeel);
            controller.BorderStyle = source.BorderStyle;
            controller.ButtonsStyle = source.ButtonsStyle;
            controller.PopupBorderStyle = source.PopupBorderStyle;
            controller.EndInit();

            return controller;
        }

        public static SizeF MeasureString(string text, Font font, int width)
        {
            // A Graphics for the desktop handle (IntPtr.Zero) measures the text and is disposed
            // right after; text wider than width wraps, which increases the returned height.
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return g.MeasureString(text, font, width);
            }
        }
    }
}
