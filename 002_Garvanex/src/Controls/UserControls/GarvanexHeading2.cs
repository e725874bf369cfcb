/*
 * Draws a second-level heading: a caption label inside a padded flow panel docked at the top, with
 * a one-pixel horizontal line docked beneath it. Caption and IsLineVisible pass straight through
 * to the label text and the line's visibility.
 */
using System.ComponentModel;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.UserControls
{
    [ToolboxItem(true)]
    public class GarvanexHeading2 : DevExpress.XtraEditors.XtraUserControl
    {
        public GarvanexHeading2()
        {
            InitializeComponent();
        }

		/// <summary>
		/// No field backs this value; it lives only in the label's Text.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[Category("Appearance")]
		[Bindable(true)]
		public string Caption
		{
		    get { return _captionLabel.Text; }
			set { _captionLabel.Text = value; }
		}

        /// <summary>
        /// Only the line's Visible flag changes. Because the line is docked top and hidden docked
        /// controls take no space, the layout closes the gap.
        /// </summary>
        [UsedImplicitly]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool IsLineVisible
        {
            get
            {
                return _line.Visible;
            }
            set
            {
                _line.Visible = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._topPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._topFlowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._captionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._line = new GarvanexLine();
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).BeginInit();
            this._topPanel.SuspendLayout();
            this._topFlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _topPanel
            // 
            this._topPanel.AutoSize = true;
            this._topPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._topPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._topPanel.Controls.Add(this._topFlowLayout);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(570, 50);
            this._topPanel.TabIndex = 2;
            // 
            // _topFlowLayout
            // 
            this._topFlowLayout.AutoSize = true;
            this._topFlowLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topFlowLayout.Controls.Add(this._captionLabel);
            this._topFlowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle2;
            this._topFlowLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._topFlowLayout.Location = new System.Drawing.Point(0, 0);
            this._topFlowLayout.Margin = new System.Windows.Forms.Padding(0);
            this._topFlowLayout.Name = "_topFlowLayout";
            this._topFlowLayout.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._topFlowLayout.Size = new System.Drawing.Size(570, 50);
            this._topFlowLayout.TabIndex = 0;
            // 
            // _captionLabel
            // 
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelLabelStyle2;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            this._captionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._captionLabel.Location = new System.Drawing.Point(15, 10);
            this._captionLabel.Margin = new System.Windows.Forms.Padding(5);
            this._captionLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._captionLabel.Name = "_captionLabel";
            this._captionLabel.Size = new System.Drawing.Size(86, 30);
            this._captionLabel.TabIndex = 0;
            this._captionLabel.Text = "View caption";
            // 
            // _line
            // 
            this._line.AutoSize = true;
            this._line.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._line.Dock = System.Windows.Forms.DockStyle.Top;
            this._line.LineWidth = 1;
            this._line.Location = new System.Drawing.Point(0, 50);
            this._line.Margin = new System.Windows.Forms.Padding(0);
            this._line.Name = "_line";
            this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this._line.Size = new System.Drawing.Size(570, 1);
            this._line.TabIndex = 3;
            // 
            // GarvanexHeading2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._line);
            this.Controls.Add(this._topPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GarvanexHeading2";
            this.Size = new System.Drawing.Size(570, 127);
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).EndInit();
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._topFlowLayout.ResumeLayout(false);
            this._topFlowLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Controls.GarvanexPanel _topPanel;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _topFlowLayout;
        private Garvanex.Controls.Controls.GarvanexLabel _captionLabel;
        private GarvanexLine _line;

        #endregion
    }
}
