namespace Garvanex.Shell.Views.MainView
{
	partial class BannerView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._label = new Garvanex.Controls.Controls.GarvanexLabel();
			this.SuspendLayout();
			// 
			// label
			// 
			this._label.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			this._label.AllowHtmlString = true;
			this._label.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this._label.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this._label.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this._label.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Banner;
			this._label.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Info;
			this._label.Dock = System.Windows.Forms.DockStyle.Fill;
			this._label.Location = new System.Drawing.Point(0, 0);
			this._label.Name = "_label";
			this._label.Size = new System.Drawing.Size(578, 369);
			this._label.TabIndex = 0;
			this._label.Text = "[ProductName] Console";
			// 
			// BannerView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._label);
			this.Name = "BannerView";
			this.Size = new System.Drawing.Size(578, 369);
			this.ResumeLayout(false);

		}

		#endregion

		private Garvanex.Controls.Controls.GarvanexLabel _label;
	}
}
