namespace Garvanex.ArchiveBackupWizard
{
    partial class ChannelSelectionPageView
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
            this._startLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._start = new System.Windows.Forms.DateTimePicker();
            this._endLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._end = new System.Windows.Forms.DateTimePicker();
            this._error = new Garvanex.Controls.Controls.GarvanexLabel();
            this._trackList = new Garvanex.ArchiveBackupWizard.TracksListView();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this._footer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.Text = "Channels";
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
            this._table.RowCount = 5;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.Controls.Add(this._caption, 0, 0);
            this._table.SetColumnSpan(this._caption, 2);
            this._table.Controls.Add(this._startLabel, 0, 1);
            this._table.Controls.Add(this._start, 1, 1);
            this._table.Controls.Add(this._endLabel, 0, 2);
            this._table.Controls.Add(this._end, 1, 2);
            this._table.Controls.Add(this._error, 0, 3);
            this._table.SetColumnSpan(this._error, 2);
            this._table.Controls.Add(this._trackList, 0, 4);
            this._table.SetColumnSpan(this._trackList, 2);
            // 
            // _caption
            // 
            this._caption.AutoSize = true;
            this._caption.Name = "_caption";
            this._caption.Text = "Select the channels and the time range to export.";
            // 
            // _startLabel
            // 
            this._startLabel.AutoSize = true;
            this._startLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._startLabel.Name = "_startLabel";
            this._startLabel.Text = "Start time:";
            // 
            // _start
            // 
            this._start.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this._start.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._start.Name = "_start";
            this._start.Width = 200;
            // 
            // _endLabel
            // 
            this._endLabel.AutoSize = true;
            this._endLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._endLabel.Name = "_endLabel";
            this._endLabel.Text = "End time:";
            // 
            // _end
            // 
            this._end.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this._end.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._end.Name = "_end";
            this._end.Width = 200;
            // 
            // _error
            // 
            this._error.AutoSize = true;
            this._error.ForeColor = System.Drawing.Color.Firebrick;
            this._error.Name = "_error";
            // 
            // _trackList
            // 
            this._trackList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._trackList.Name = "_trackList";
            this._trackList.ShowSelection = true;
            this._trackList.ShowServer = true;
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
            this.Name = "ChannelSelectionPageView";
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
        private Garvanex.Controls.Controls.GarvanexLabel _startLabel;
        private System.Windows.Forms.DateTimePicker _start;
        private Garvanex.Controls.Controls.GarvanexLabel _endLabel;
        private System.Windows.Forms.DateTimePicker _end;
        private Garvanex.Controls.Controls.GarvanexLabel _error;
        private TracksListView _trackList;
    }
}
