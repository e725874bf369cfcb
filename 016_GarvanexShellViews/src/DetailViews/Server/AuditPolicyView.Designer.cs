namespace Garvanex.Shell.Views.DetailViews.Server
{
    partial class AuditPolicyView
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
            this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._records = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._days = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._auditFilter = new Garvanex.Shell.Views.DetailViews.Shared.Audit.AuditEventsFilterView();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._records.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._days.TextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // garvanexTableLayoutPanel1
            // 
            this.garvanexTableLayoutPanel1.AutoSize = true;
            this.garvanexTableLayoutPanel1.ColumnCount = 1;
            this.garvanexTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.garvanexTableLayoutPanel1.Controls.Add(this._days, 0, 1);
            this.garvanexTableLayoutPanel1.Controls.Add(this._records, 0, 0);
            this.garvanexTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.garvanexTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.garvanexTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            this.garvanexTableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.garvanexTableLayoutPanel1.RowCount = 2;
            this.garvanexTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.garvanexTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.garvanexTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.garvanexTableLayoutPanel1.Size = new System.Drawing.Size(797, 180);
            this.garvanexTableLayoutPanel1.TabIndex = 1;
            // 
            // _records
            // 
            this._records.AutoSize = true;
            this._records.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._records.Caption = "Maximum number of records";
            this._records.Description = "Maximum number of records to keep in the database";
            this._records.Dock = System.Windows.Forms.DockStyle.Top;
            this._records.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._records.Location = new System.Drawing.Point(10, 10);
            this._records.Margin = new System.Windows.Forms.Padding(5);
            this._records.Name = "_records";
            this._records.Size = new System.Drawing.Size(777, 75);
            this._records.TabIndex = 2;
            // 
            // _days
            // 
            this._days.AutoSize = true;
            this._days.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._days.Caption = "Maximum number of days";
            this._days.Description = "Maximum number of days to keep in the database (0 - unlimited)";
            this._days.Dock = System.Windows.Forms.DockStyle.Top;
            this._days.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._days.Location = new System.Drawing.Point(10, 95);
            this._days.Margin = new System.Windows.Forms.Padding(5);
            this._days.Name = "_days";
            this._days.Size = new System.Drawing.Size(777, 75);
            this._days.TabIndex = 3;
            // 
            // _auditFilter
            // 
            this._auditFilter.AutoSize = true;
            this._auditFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._auditFilter.Location = new System.Drawing.Point(0, 180);
            this._auditFilter.Name = "_auditFilter";
            this._auditFilter.Size = new System.Drawing.Size(797, 262);
            this._auditFilter.TabIndex = 0;
            // 
            // AuditPolicyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._auditFilter);
            this.Controls.Add(this.garvanexTableLayoutPanel1);
            this.Name = "AuditPolicyView";
            this.Size = new System.Drawing.Size(797, 442);
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._records.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._days.TextEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Shell.Views.DetailViews.Shared.Audit.AuditEventsFilterView _auditFilter;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        private Garvanex.Controls.UserControls.GarvanexTextBox _days;
        private Garvanex.Controls.UserControls.GarvanexTextBox _records;
    }
}
