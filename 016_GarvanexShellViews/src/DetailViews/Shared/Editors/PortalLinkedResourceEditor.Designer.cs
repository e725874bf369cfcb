using CentralServer;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.DetailViews.Shared.Editors
{
	partial class PortalLinkedResourceEditor
	{
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(base.IconTextEditProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// PortalLinkedResourceEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Edit;
			this.MinimumSize = new System.Drawing.Size(0, 30);
			this.Name = "PortalLinkedResourceEditor";
			this.Size = new System.Drawing.Size(0, 30);
			((System.ComponentModel.ISupportInitialize)(base.IconTextEditProperties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
