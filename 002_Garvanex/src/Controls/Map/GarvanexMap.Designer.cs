namespace Garvanex.Controls.Map
{
	partial class GarvanexMap
	{
		/// <summary> 
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this._mapHost = new Garvanex.D2D.BetterWfHost();
			this._hScrollBar = new DevExpress.XtraEditors.HScrollBar();
			this._vScrollBar = new DevExpress.XtraEditors.VScrollBar();
			this.SuspendLayout();
			// 
			// _mapHost
			// 
			this._mapHost.Location = new System.Drawing.Point(0, 0);
			this._mapHost.Margin = new System.Windows.Forms.Padding(0);
			this._mapHost.Name = "_mapHost";
			this._mapHost.Size = new System.Drawing.Size(736, 353);
			this._mapHost.TabIndex = 0;
			this._mapHost.Text = "mapWfHost1";
			// 
			// _hScrollBar
			// 
			this._hScrollBar.Location = new System.Drawing.Point(0, 353);
			this._hScrollBar.Margin = new System.Windows.Forms.Padding(0);
			this._hScrollBar.Name = "_hScrollBar";
			this._hScrollBar.Size = new System.Drawing.Size(736, 17);
			this._hScrollBar.TabIndex = 1;
			// 
			// _vScrollBar
			// 
			this._vScrollBar.Location = new System.Drawing.Point(736, 0);
			this._vScrollBar.Margin = new System.Windows.Forms.Padding(0);
			this._vScrollBar.Name = "_vScrollBar";
			this._vScrollBar.Size = new System.Drawing.Size(17, 353);
			this._vScrollBar.TabIndex = 2;
			// 
			// GarvanexMap
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._vScrollBar);
			this.Controls.Add(this._hScrollBar);
			this.Controls.Add(this._mapHost);
			this.Name = "GarvanexMap";
			this.Size = new System.Drawing.Size(753, 370);
			this.ResumeLayout(false);

		}

		#endregion

		private Garvanex.D2D.BetterWfHost _mapHost;
		private DevExpress.XtraEditors.HScrollBar _hScrollBar;
		private DevExpress.XtraEditors.VScrollBar _vScrollBar;
	}
}
