/*
 * Frames a fill panel with four docked line controls, one per edge; Borders chooses which of them
 * are visible. Content is meant to go into the exposed Panel.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Designers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    [Designer(typeof (PanelHolderDesigner))]
    public partial class GarvanexBorder : GarvanexXtraUserControl, IPanelHolder
    {
        /// <summary>
        /// All four edges are on by default, which matches the designer, where every line starts
        /// visible.
        /// </summary>
        private Borders _borders = Borders.Top | Borders.Left | Borders.Right | Borders.Bottom;
        public GarvanexBorder()
        {
            InitializeComponent();
        }

        [UsedImplicitly]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        public Panel Panel
        {
            get { return _panel; }
        }

        [Editor(typeof(EnumUiEditor), typeof(UITypeEditor))]
        public Borders Borders
        {
            get { return _borders; }
            set
            {
                // Assigning the current value returns early, so no layout pass runs.
                if (_borders == value)
                    return;
                _borders = value;
                // Suspending layout makes the four visibility changes cost one layout pass.
                // Docking then lets the fill panel take the space a hidden line leaves.
                SuspendLayout();
                _topLine.Visible = _borders.HasFlag(Borders.Top);
                _leftLine.Visible = _borders.HasFlag(Borders.Left);
                _rightLine.Visible = _borders.HasFlag(Borders.Right);
                _bottomLine.Visible = _borders.HasFlag(Borders.Bottom);
                ResumeLayout();
            }
        }
    }
}
