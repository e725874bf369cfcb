using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Orientation = Garvanex.Controls.Editors.Orientation;

namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
	partial class FilterPeriodPageView
	{
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.garvanexLine2 = new GarvanexLine();
			this._isTillNow = new GarvanexCheckBox();
			this._to = new GarvanexDateTime1();
			this._isFromBeginning = new GarvanexCheckBox();
			this._from = new GarvanexDateTime1();
			this._flowLayout = new GarvanexFlowLayoutPanel();
			this.tableLayoutPanel1 = new GarvanexTableLayoutPanel();
			this._lastMonth = new GarvanexSimpleButton();
			this._lastWeek = new GarvanexSimpleButton();
			this._lastDay = new GarvanexSimpleButton();
			this._allTime = new GarvanexSimpleButton();
			this.garvanexViewHeaderControl1 = new GarvanexViewHeaderControl();
			((ISupportInitialize)(this._isTillNow.CheckEditProperties)).BeginInit();
			((ISupportInitialize)(this._isFromBeginning.CheckEditProperties)).BeginInit();
			this._flowLayout.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// garvanexLine2
			// 
			this.garvanexLine2.AutoSize = true;
			this.garvanexLine2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.garvanexLine2.Dock = DockStyle.Left;
			this.garvanexLine2.LineWidth = 1;
			this.garvanexLine2.Location = new Point(162, 51);
			this.garvanexLine2.Name = "garvanexLine2";
			this.garvanexLine2.Orientation = Orientation.Vertical;
			this.garvanexLine2.Size = new Size(1, 385);
			this.garvanexLine2.TabIndex = 3;
			// 
			// _isTillNow
			// 
			this._isTillNow.AutoSize = true;
			this._isTillNow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._isTillNow.Caption = "Until now";
			this._isTillNow.Checked = false;
			this._isTillNow.CheckEditProperties.Caption = "Until now";
			this._isTillNow.CheckStyle = unchecked((CheckStyles)(-2));
			this._isTillNow.Description = "Ends query when timestamp submitted";
			this._isTillNow.IsDescriptionVisible = true;
			this._isTillNow.Location = new Point(10, 225);
			this._isTillNow.Margin = new Padding(0, 5, 0, 5);
			this._isTillNow.MaximumSize = new Size(300, 0);
			this._isTillNow.MinimumSize = new Size(300, 0);
			this._isTillNow.Name = "_isTillNow";
			this._isTillNow.Size = new Size(300, 45);
			this._isTillNow.TabIndex = 3;
			// 
			// _to
			// 
			this._to.AutoSize = true;
			this._to.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._to.Caption = "To date and time";
			this._to.Description = "Description";
			this._to.Dock = DockStyle.Top;
			this._to.IsDateVisible = true;
			this._to.Location = new Point(10, 140);
			this._to.Margin = new Padding(0, 5, 0, 5);
			this._to.MaximumSize = new Size(300, 0);
			this._to.MinimumSize = new Size(300, 0);
			this._to.Name = "_to";
			this._to.Size = new Size(300, 75);
			this._to.TabIndex = 2;
			// 
			// _isFromBeginning
			// 
			this._isFromBeginning.AutoSize = true;
			this._isFromBeginning.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._isFromBeginning.Caption = "From beginning";
			this._isFromBeginning.Checked = false;
			this._isFromBeginning.CheckEditProperties.Caption = "From beginning";
			this._isFromBeginning.CheckStyle = unchecked((CheckStyles)(-2));
			this._isFromBeginning.Description = "Starts query from the first time the system was set up";
			this._isFromBeginning.Dock = DockStyle.Top;
			this._isFromBeginning.IsDescriptionVisible = true;
			this._isFromBeginning.Location = new Point(10, 85);
			this._isFromBeginning.Margin = new Padding(0, 5, 0, 5);
			this._isFromBeginning.MaximumSize = new Size(300, 0);
			this._isFromBeginning.MinimumSize = new Size(300, 0);
			this._isFromBeginning.Name = "_isFromBeginning";
			this._isFromBeginning.Size = new Size(300, 45);
			this._isFromBeginning.TabIndex = 1;
			// 
			// _from
			// 
			this._from.AutoSize = true;
			this._from.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._from.Caption = "From date and time";
			this._from.Description = "Description";
			this._from.Dock = DockStyle.Top;
			this._from.IsDateVisible = true;
			this._from.IsDescriptionVisible = false;
			this._from.Location = new Point(10, 15);
			this._from.Margin = new Padding(0, 5, 0, 5);
			this._from.MaximumSize = new Size(300, 0);
			this._from.MinimumSize = new Size(300, 0);
			this._from.Name = "_from";
			this._from.Size = new Size(300, 60);
			this._from.TabIndex = 0;
			// 
			// _flowLayout
			// 
			this._flowLayout.BackColor = Color.Transparent;
			this._flowLayout.Controls.Add(this._from);
			this._flowLayout.Controls.Add(this._isFromBeginning);
			this._flowLayout.Controls.Add(this._to);
			this._flowLayout.Controls.Add(this._isTillNow);
			this._flowLayout.Dock = DockStyle.Fill;
			this._flowLayout.FlowDirection = FlowDirection.TopDown;
			this._flowLayout.Location = new Point(163, 51);
			this._flowLayout.Margin = new Padding(0);
			this._flowLayout.Name = "_flowLayout";
			this._flowLayout.Padding = new Padding(10);
			this._flowLayout.Size = new Size(608, 385);
			this._flowLayout.TabIndex = 4;
			this._flowLayout.WrapContents = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this._lastMonth, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this._lastWeek, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._lastDay, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._allTime, 0, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Left;
			this.tableLayoutPanel1.Location = new Point(0, 51);
			this.tableLayoutPanel1.Margin = new Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new Padding(10);
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(162, 385);
			this.tableLayoutPanel1.TabIndex = 4;
			// 
			// _lastMonth
			// 
			this._lastMonth.AutoSize = true;
			this._lastMonth.GarvanexControlProperties.ControlStyle = ControlStyleKind.Button;
			this._lastMonth.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Linklabel;
			this._lastMonth.Dock = DockStyle.Top;
			this._lastMonth.Location = new Point(20, 170);
			this._lastMonth.Margin = new Padding(10);
			this._lastMonth.MinimumSize = new Size(0, 30);
			this._lastMonth.Name = "_lastMonth";
			this._lastMonth.Padding = new Padding(10, 0, 10, 0);
			this._lastMonth.ShowFocusRectangle = DefaultBoolean.True;
			this._lastMonth.Size = new Size(122, 30);
			this._lastMonth.TabIndex = 3;
			this._lastMonth.Text = "Last month";
			// 
			// _lastWeek
			// 
			this._lastWeek.AutoSize = true;
			this._lastWeek.GarvanexControlProperties.ControlStyle = ControlStyleKind.Button;
			this._lastWeek.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Linklabel;
			this._lastWeek.Dock = DockStyle.Top;
			this._lastWeek.Location = new Point(20, 120);
			this._lastWeek.Margin = new Padding(10);
			this._lastWeek.MinimumSize = new Size(0, 30);
			this._lastWeek.Name = "_lastWeek";
			this._lastWeek.Padding = new Padding(10, 0, 10, 0);
			this._lastWeek.ShowFocusRectangle = DefaultBoolean.True;
			this._lastWeek.Size = new Size(122, 30);
			this._lastWeek.TabIndex = 2;
			this._lastWeek.Text = "Last week";
			// 
			// _lastDay
			// 
			this._lastDay.AutoSize = true;
			this._lastDay.GarvanexControlProperties.ControlStyle = ControlStyleKind.Button;
			this._lastDay.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Linklabel;
			this._lastDay.Dock = DockStyle.Top;
			this._lastDay.Location = new Point(20, 70);
			this._lastDay.Margin = new Padding(10);
			this._lastDay.MinimumSize = new Size(0, 30);
			this._lastDay.Name = "_lastDay";
			this._lastDay.Padding = new Padding(10, 0, 10, 0);
			this._lastDay.ShowFocusRectangle = DefaultBoolean.True;
			this._lastDay.Size = new Size(122, 30);
			this._lastDay.TabIndex = 1;
			this._lastDay.Text = "Last day";
			// 
			// _allTime
			// 
			this._allTime.AutoSize = true;
			this._allTime.GarvanexControlProperties.ControlStyle = ControlStyleKind.Button;
			this._allTime.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Linklabel;
			this._allTime.Dock = DockStyle.Top;
			this._allTime.Location = new Point(20, 20);
			this._allTime.Margin = new Padding(10);
			this._allTime.MinimumSize = new Size(0, 30);
			this._allTime.Name = "_allTime";
			this._allTime.Padding = new Padding(10, 0, 10, 0);
			this._allTime.ShowFocusRectangle = DefaultBoolean.True;
			this._allTime.Size = new Size(122, 30);
			this._allTime.TabIndex = 0;
			this._allTime.Text = "All time";
			// 
			// garvanexViewHeaderControl1
			// 
			this.garvanexViewHeaderControl1.AutoSize = true;
			this.garvanexViewHeaderControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// 
			// garvanexViewHeaderControl1.Panel
			// 
			this.garvanexViewHeaderControl1.ControlPanel.AutoSize = true;
			this.garvanexViewHeaderControl1.ControlPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.garvanexViewHeaderControl1.ControlPanel.Dock = DockStyle.Fill;
			this.garvanexViewHeaderControl1.ControlPanel.Location = new Point(0, 0);
			this.garvanexViewHeaderControl1.ControlPanel.Margin = new Padding(0);
			this.garvanexViewHeaderControl1.ControlPanel.MinimumSize = new Size(10, 0);
			this.garvanexViewHeaderControl1.ControlPanel.Name = "Panel";
			this.garvanexViewHeaderControl1.ControlPanel.Size = new Size(10, 30);
			this.garvanexViewHeaderControl1.ControlPanel.TabIndex = 17;
			this.garvanexViewHeaderControl1.Dock = DockStyle.Top;
			this.garvanexViewHeaderControl1.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.SubHeader;
			this.garvanexViewHeaderControl1.IsFormHeader = false;
			this.garvanexViewHeaderControl1.Location = new Point(0, 0);
			this.garvanexViewHeaderControl1.Margin = new Padding(0);
			this.garvanexViewHeaderControl1.Name = "garvanexViewHeaderControl1";
			this.garvanexViewHeaderControl1.Size = new Size(771, 51);
			this.garvanexViewHeaderControl1.TabIndex = 5;
			this.garvanexViewHeaderControl1.Text = "Set query period";
			// 
			// FilterPeriodPageView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._flowLayout);
			this.Controls.Add(this.garvanexLine2);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.garvanexViewHeaderControl1);
			this.Name = "FilterPeriodPageView";
			this.Size = new Size(771, 436);
			((ISupportInitialize)(this._isTillNow.CheckEditProperties)).EndInit();
			((ISupportInitialize)(this._isFromBeginning.CheckEditProperties)).EndInit();
			this._flowLayout.ResumeLayout(false);
			this._flowLayout.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private GarvanexLine garvanexLine2;
		private GarvanexCheckBox _isTillNow;
		private GarvanexDateTime1 _to;
		private GarvanexCheckBox _isFromBeginning;
		private GarvanexDateTime1 _from;
		private GarvanexFlowLayoutPanel _flowLayout;
		private GarvanexTableLayoutPanel tableLayoutPanel1;
		private GarvanexSimpleButton _lastMonth;
		private GarvanexSimpleButton _lastWeek;
		private GarvanexSimpleButton _lastDay;
		private GarvanexSimpleButton _allTime;
		private GarvanexViewHeaderControl garvanexViewHeaderControl1;
	}
}
