namespace Garvanex.ArchiveBackupWizard
{
    partial class FinishOptionPageView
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._table = new System.Windows.Forms.TableLayoutPanel();
            this._footer = new System.Windows.Forms.FlowLayoutPanel();
            this._next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._finish = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._continue = new System.Windows.Forms.RadioButton();
            this._saveSession = new System.Windows.Forms.RadioButton();
            this._saveFiles = new System.Windows.Forms.RadioButton();
            this._cleanup = new System.Windows.Forms.RadioButton();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this._footer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.Text = "Finish";
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            // 
            // _table
            // 
            this._table.Dock = System.Windows.Forms.DockStyle.Fill;
            this._table.Padding = new System.Windows.Forms.Padding(12);
            this._table.ColumnCount = 2;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.Name = "_table";
            this._table.RowCount = 7;
            this._table.Controls.Add(this._caption, 0, 0);
            this._table.SetColumnSpan(this._caption, 2);
            this._table.Controls.Add(this._continue, 0, 1);
            this._table.SetColumnSpan(this._continue, 2);
            this._table.Controls.Add(this._saveSession, 0, 2);
            this._table.SetColumnSpan(this._saveSession, 2);
            this._table.Controls.Add(this._saveFiles, 0, 3);
            this._table.SetColumnSpan(this._saveFiles, 2);
            this._table.Controls.Add(this._cleanup, 0, 4);
            this._table.SetColumnSpan(this._cleanup, 2);
            this._table.Controls.Add(this._ok, 0, 5);
            // 
            // _caption
            // 
            this._caption.AutoSize = true;
            this._caption.Name = "_caption";
            this._caption.Text = "The backup is not finished. What do you want to do?";
            // 
            // _continue
            // 
            this._continue.AutoSize = true;
            this._continue.Name = "_continue";
            this._continue.Text = "Continue the backup";
            // 
            // _saveSession
            // 
            this._saveSession.AutoSize = true;
            this._saveSession.Name = "_saveSession";
            this._saveSession.Text = "Save the session to resume it later";
            // 
            // _saveFiles
            // 
            this._saveFiles.AutoSize = true;
            this._saveFiles.Name = "_saveFiles";
            this._saveFiles.Text = "Keep the files copied so far and end the backup";
            // 
            // _cleanup
            // 
            this._cleanup.AutoSize = true;
            this._cleanup.Name = "_cleanup";
            this._cleanup.Text = "Delete the files copied so far and end the backup";
            // 
            // _ok
            // 
            this._ok.Name = "_ok";
            this._ok.Text = "OK";
            this._ok.Size = new System.Drawing.Size(90, 26);
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._footer.Padding = new System.Windows.Forms.Padding(8);
            this._footer.Name = "_footer";
            this._footer.Controls.Add(this._finish);
            this._footer.Controls.Add(this._cancel);
            this._footer.Controls.Add(this._next);
            this._footer.Controls.Add(this._previous);
            this._previous.Name = "_previous";
            this._previous.Text = "< Back";
            this._previous.Size = new System.Drawing.Size(90, 26);
            this._next.Name = "_next";
            this._next.Text = "Next >";
            this._next.Size = new System.Drawing.Size(90, 26);
            this._cancel.Name = "_cancel";
            this._cancel.Text = "Cancel";
            this._cancel.Size = new System.Drawing.Size(90, 26);
            this._finish.Name = "_finish";
            this._finish.Text = "Finish";
            this._finish.Size = new System.Drawing.Size(90, 26);
            // 
            // $this
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FinishOptionPageView";
            this.Size = new System.Drawing.Size(640, 480);
            this.Controls.Add(this._footer);
            this.Controls.SetChildIndex(this._footer, 0);
            this.Controls.SetChildIndex(this._header, 0);
            this.Controls.SetChildIndex(this._panel, 0);
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _table;
        private System.Windows.Forms.FlowLayoutPanel _footer;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _next;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _previous;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _finish;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private System.Windows.Forms.RadioButton _continue;
        private System.Windows.Forms.RadioButton _saveSession;
        private System.Windows.Forms.RadioButton _saveFiles;
        private System.Windows.Forms.RadioButton _cleanup;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _ok;
    }
}
