/*
 * A footer user control that stacks a one-pixel horizontal line above a panel that fills the rest
 * of the control. Callers and subclasses put their buttons into the panel exposed by Panel.
 * IsLineVisible shows or hides the line. The panel's background colour comes from a shared UI
 * setting, applied right after the child controls are built.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Editors;
using Garvanex.Designers;
using DevExpress.XtraEditors;
using System.Drawing;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;

namespace Garvanex.Controls.UserControls {
    /// <summary>
    /// Kontrol zawierający przycisk wyboru z widoku.
    /// </summary>
    [Designer(typeof(PanelHolderDesigner))]
    public class GarvanexViewFooterControl : XtraUserControl, IPanelHolder {
        private IContainer components;
        private GarvanexLine _line;
        protected Panel _panel;

        /// <summary>
        /// Inicjuje nową instancję kontrolu <see cref="GarvanexViewFooterControl"/>
        /// </summary>
        public GarvanexViewFooterControl() {
            InitializeComponent();
            // This has to run after InitializeComponent, because the panel does not exist before
            // that call.
            _panel.BackColor = UiGlobals.FooterBackColor;
        }

        #region Properties
        /// <summary>
        /// Obiekt <see cref="Panel"/> kontrolu, do którego należy dodawać kontrolki przycisków.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        public Panel Panel {
            get {
                return _panel;
            }
        }

        /// <summary>
        /// The getter reports the line's effective visibility, which Windows Forms returns as false
        /// while the footer itself is hidden, even after true was set.
        /// </summary>
        [UsedImplicitly]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool IsLineVisible {
            get {
                return _line.Visible;
            }
            set {
                _line.Visible = value;
            }
        }
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The line is added after the panel, so it is later in the collection and gets docked
        /// first, taking the top pixel before the panel fills what remains.
        /// </summary>
        private void InitializeComponent() {
            _line = new GarvanexLine();
            _panel = new Panel();
            SuspendLayout();

            _line.AutoSize = true;
            _line.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _line.Dock = DockStyle.Top;
            _line.LineWidth = 1;
            _line.Location = new Point(0, 0);
            _line.Margin = new Padding(0);
            _line.Name = "_line";
            _line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            _line.Size = new Size(861, 1);
            _line.TabIndex = 0;

            _panel.Dock = DockStyle.Fill;
            _panel.Location = new Point(0, 1);
            _panel.Margin = new Padding(0);
            _panel.Name = "_panel";
            _panel.Size = new Size(861, 77);
            _panel.TabIndex = 1;

            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(_panel);
            Controls.Add(_line);
            Name = "GarvanexViewFooterControl";
            Size = new Size(861, 78);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
