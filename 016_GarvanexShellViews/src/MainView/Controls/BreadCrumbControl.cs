/*
 * Renders a path of BreadCrumbItem steps as one label that fills the control. SetItems replaces
 * the steps and rewrites the text, and ForeColor passes its colour on to the label.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;

namespace Garvanex.Shell.Views.MainView.Controls
{
    /// <summary>
    /// Shows the navigation path as its steps joined by arrows, e.g. "Configuration > Users".
    /// </summary>
    public class BreadCrumbControl : XtraUserControl
    {
        private readonly LabelControl _path;

        public BreadCrumbControl()
        {
            _path = new LabelControl
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                AutoSizeMode = LabelAutoSizeMode.None,
                Name = "_path"
            };
            Controls.Add(_path);
        }

        /// <summary>
        /// Starts as an empty list and is replaced by a new list on each SetItems call.
        /// </summary>
        public IList<BreadCrumbItem> Items { get; private set; } = new List<BreadCrumbItem>();

        public override System.Drawing.Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                // Sets the colour on the inner label as well as on the control itself.
                _path.ForeColor = value;
            }
        }

        public void SetItems(IEnumerable<BreadCrumbItem> items)
        {
            // ToList takes a copy, so later changes to the caller's sequence do not reach Items or
            // the text. An empty sequence gives empty text.
            Items = items.ToList();
            _path.Text = string.Join(" > ", Items.Select(x => x.Text));
        }
    }
}
