/*
 * A dialog footer that puts Cancel and OK buttons in an auto-sizing, right-to-left flow panel
 * inside the panel inherited from the base footer. Both buttons are exposed through read-only
 * properties so the hosting dialog can attach its own handlers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls {
	public class DialogViewFooterControl : GarvanexViewFooterControl {
		private IContainer components;
		protected GarvanexFlowLayoutPanel RightCommandPanel;
		protected GarvanexSimpleButton _cancelButton;
		protected GarvanexSimpleButton _okButton;

		public DialogViewFooterControl() {
			InitializeComponent();
		}

		public GarvanexSimpleButton OkButton {
			get {
				return _okButton;
			}
		}

		public GarvanexSimpleButton CancelButton {
			get {
				return _cancelButton;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Cancel is added first, so the right-to-left flow puts it at the far right with OK to its
		/// left, while tab order still visits OK first.
		/// </summary>
		private void InitializeComponent() {
			RightCommandPanel = new GarvanexFlowLayoutPanel();
			_cancelButton = new GarvanexSimpleButton();
			_okButton = new GarvanexSimpleButton();
			_panel.SuspendLayout();
			RightCommandPanel.SuspendLayout();
			SuspendLayout();

			_panel.AutoSize = true;
			_panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_panel.Controls.Add(RightCommandPanel);
			_panel.Size = new Size(250, 60);

			RightCommandPanel.AutoSize = true;
			RightCommandPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			RightCommandPanel.Controls.Add(_cancelButton);
			RightCommandPanel.Controls.Add(_okButton);
			RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelStyle1;
			RightCommandPanel.Dock = DockStyle.Fill;
			RightCommandPanel.FlowDirection = FlowDirection.RightToLeft;
			RightCommandPanel.Location = new Point(0, 0);
			RightCommandPanel.Margin = new Padding(0);
			RightCommandPanel.Name = "RightCommandPanel";
			RightCommandPanel.Padding = new Padding(15, 10, 15, 10);
			RightCommandPanel.Size = new Size(250, 60);
			RightCommandPanel.TabIndex = 2;
			RightCommandPanel.WrapContents = false;

			_cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_cancelButton.AutoSize = true;
			_cancelButton.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
			_cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Button;
			_cancelButton.Location = new Point(115, 15);
			_cancelButton.Margin = new Padding(5);
			_cancelButton.MinimumSize = new Size(100, 30);
			_cancelButton.Name = "_cancelButton";
			_cancelButton.Padding = new Padding(10, 0, 10, 0);
			_cancelButton.ShowFocusRectangle = DefaultBoolean.True;
			_cancelButton.Size = new Size(100, 30);
			_cancelButton.TabIndex = 1;
			_cancelButton.Text = "Cancel";

			_okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_okButton.AutoSize = true;
			_okButton.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
			_okButton.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Button;
			_okButton.Location = new Point(5, 15);
			_okButton.Margin = new Padding(5);
			_okButton.MinimumSize = new Size(100, 30);
			_okButton.Name = "_okButton";
			_okButton.Padding = new Padding(10, 0, 10, 0);
			_okButton.ShowFocusRectangle = DefaultBoolean.True;
			_okButton.Size = new Size(100, 30);
			_okButton.TabIndex = 0;
			_okButton.Text = "OK";

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Name = "DialogViewFooterControl";
			Size = new Size(250, 61);
			_panel.ResumeLayout(false);
			_panel.PerformLayout();
			RightCommandPanel.ResumeLayout(false);
			RightCommandPanel.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
