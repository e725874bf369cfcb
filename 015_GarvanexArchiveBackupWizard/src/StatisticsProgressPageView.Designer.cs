namespace Garvanex.ArchiveBackupWizard
{
    partial class StatisticsProgressPageView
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
            this._progressText = new Garvanex.Controls.Controls.GarvanexLabel();
            this._progressButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._marque = new System.Windows.Forms.ProgressBar();
            this._trackList = new Garvanex.ArchiveBackupWizard.TracksListView();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this._footer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.Text = "Statistics";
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
            this._table.RowCount = 3;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.Controls.Add(this._progressText, 0, 0);
            this._table.Controls.Add(this._progressButton, 1, 0);
            this._table.Controls.Add(this._marque, 0, 1);
            this._table.SetColumnSpan(this._marque, 2);
            this._table.Controls.Add(this._trackList, 0, 2);
            this._table.SetColumnSpan(this._trackList, 2);
            // 
            // _progressText
            // 
            this._progressText.AutoSize = true;
            this._progressText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._progressText.Name = "_progressText";
            // 
            // _progressButton
            // 
            this._progressButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._progressButton.Name = "_progressButton";
            this._progressButton.Size = new System.Drawing.Size(90, 26);
            // 
            // _marque
            // 
            this._marque.Dock = System.Windows.Forms.DockStyle.Fill;
            this._marque.Height = 16;
            this._marque.MarqueeAnimationSpeed = 30;
            this._marque.Name = "_marque";
            // 
            // _trackList
            // 
            this._trackList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._trackList.Name = "_trackList";
            this._trackList.ShowServer = true;
            this._trackList.ShowSize = true;
            this._trackList.ShowStatus = true;
            this._trackList.ShowHResult = true;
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
            this.Name = "StatisticsProgressPageView";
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
        private Garvanex.Controls.Controls.GarvanexLabel _progressText;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _progressButton;
        private System.Windows.Forms.ProgressBar _marque;
        private TracksListView _trackList;
    }
}
