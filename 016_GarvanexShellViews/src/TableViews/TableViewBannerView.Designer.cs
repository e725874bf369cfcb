using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews
{
    partial class TableViewBannerView
    {
        private IContainer components;
        private GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        private GarvanexLine garvanexLine1;
        private GarvanexScrollableControl _scrollable1;
        private InformationView _information;
        private GarvanexScrollableControl _scrollable2;
        private LimitiationView _limitation;


        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows form designer generated code

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._scrollable1 = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._scrollable2 = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._information = new Garvanex.Shell.Views.Common.InformationView();
            this._limitation = new Garvanex.Shell.Views.Common.LimitiationView();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            this._scrollable1.SuspendLayout();
            this._scrollable2.SuspendLayout();
            this.SuspendLayout();
            // 
            // garvanexTableLayoutPanel1
            // 
            this.garvanexTableLayoutPanel1.BackColor = Color.White;
            this.garvanexTableLayoutPanel1.ColumnCount = 1;
            this.garvanexTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.garvanexTableLayoutPanel1.Controls.Add(this.garvanexLine1, 0, 1);
            this.garvanexTableLayoutPanel1.Controls.Add(this._scrollable1, 0, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._scrollable2, 0, 2);
            this.garvanexTableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            this.garvanexTableLayoutPanel1.RowCount = 3;
            this.garvanexTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.garvanexTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.garvanexTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.garvanexTableLayoutPanel1.Size = new System.Drawing.Size(1034, 260);
            this.garvanexTableLayoutPanel1.TabIndex = 0;
            // 
            // garvanexLine1
            // 
            this.garvanexLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.garvanexLine1.LineWidth = 1;
            this.garvanexLine1.Location = new System.Drawing.Point(0, 127);
            this.garvanexLine1.Margin = new System.Windows.Forms.Padding(0);
            this.garvanexLine1.Name = "garvanexLine1";
            this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this.garvanexLine1.Size = new System.Drawing.Size(1034, 6);
            this.garvanexLine1.TabIndex = 2;
            // 
            // _scrollable1
            // 
            this._scrollable1.Controls.Add(this._information);
            this._scrollable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scrollable1.Location = new System.Drawing.Point(0, 0);
            this._scrollable1.Margin = new System.Windows.Forms.Padding(0);
            this._scrollable1.Name = "_scrollable1";
            this._scrollable1.Size = new System.Drawing.Size(1034, 127);
            this._scrollable1.TabIndex = 1;
            this._scrollable1.TabStop = false;
            // 
            // _scrollable2
            // 
            this._scrollable2.Controls.Add(this._limitation);
            this._scrollable2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scrollable2.Location = new System.Drawing.Point(0, 133);
            this._scrollable2.Margin = new System.Windows.Forms.Padding(0);
            this._scrollable2.Name = "_scrollable2";
            this._scrollable2.Size = new System.Drawing.Size(1034, 127);
            this._scrollable2.TabIndex = 3;
            this._scrollable2.TabStop = false;
            // 
            // _information
            // 
            this._information.Dock = System.Windows.Forms.DockStyle.Top;
            this._information.Location = new System.Drawing.Point(0, 0);
            this._information.Name = "_information";
            this._information.Size = new System.Drawing.Size(1034, 124);
            this._information.TabIndex = 0;
            // 
            // _limitation
            // 
            this._limitation.Dock = System.Windows.Forms.DockStyle.Top;
            this._limitation.Location = new System.Drawing.Point(0, 0);
            this._limitation.Name = "_limitation";
            this._limitation.Size = new System.Drawing.Size(1034, 500);
            this._limitation.TabIndex = 0;
            // 
            // TableViewBannerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.garvanexTableLayoutPanel1);
            this.Name = "TableViewBannerView";
            this.Size = new System.Drawing.Size(1040, 266);
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            this._scrollable1.ResumeLayout(false);
            this._scrollable1.PerformLayout();
            this._scrollable2.ResumeLayout(false);
            this._scrollable2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
