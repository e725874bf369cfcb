#region

using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomTreeList;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

#endregion

namespace Garvanex.Shell.Views.DetailViews.Report
{
    partial class CountersFilterView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            components = new Container();
            _header = new GarvanexViewHeaderControl();
            _footer = new GarvanexViewFooterControl();
            _flow = new GarvanexFlowLayoutPanel();
            _selectAll = new GarvanexSimpleButton();
            _clear = new GarvanexSimpleButton();
            _tree = new GarvanexTreeList2();
            _text = new GarvanexTreeListColumn();
            _repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _flow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_repositoryItemTextEdit)).BeginInit();
            SuspendLayout();
            // 
            // _header
            // 
            _header.AutoSize = true;
            _header.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // 
            // _header.ControlPanel
            // 
            _header.ControlPanel.AutoSize = true;
            _header.ControlPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _header.ControlPanel.Dock = DockStyle.Fill;
            _header.ControlPanel.Location = new System.Drawing.Point(0, 0);
            _header.ControlPanel.Margin = new Padding(0);
            _header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            _header.ControlPanel.Name = "Panel";
            _header.ControlPanel.Size = new System.Drawing.Size(10, 30);
            _header.ControlPanel.TabIndex = 17;
            _header.Dock = DockStyle.Top;
            _header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.ViewHeader;
            _header.IsFormHeader = false;
            _header.Location = new System.Drawing.Point(0, 0);
            _header.Margin = new Padding(0);
            _header.Name = "_header";
            _header.Size = new System.Drawing.Size(797, 51);
            _header.TabIndex = 0;
            _header.Text = "Counters";
            // 
            // _footer
            // 
            _footer.AutoSize = true;
            _footer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _footer.Dock = DockStyle.Bottom;
            _footer.Location = new System.Drawing.Point(0, 391);
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            _footer.Panel.AutoSize = true;
            _footer.Panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _footer.Panel.BackColor = System.Drawing.Color.Transparent;
            _footer.Panel.Controls.Add(_flow);
            _footer.Panel.Dock = DockStyle.Fill;
            _footer.Panel.Location = new System.Drawing.Point(0, 1);
            _footer.Panel.Margin = new Padding(0);
            _footer.Panel.Name = "Panel";
            _footer.Panel.Size = new System.Drawing.Size(797, 50);
            _footer.Panel.TabIndex = 1;
            _footer.Size = new System.Drawing.Size(797, 51);
            _footer.TabIndex = 1;
            _footer.Visible = false;
            // 
            // _flow
            // 
            _flow.AutoSize = true;
            _flow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _flow.Controls.Add(_selectAll);
            _flow.Controls.Add(_clear);
            _flow.GarvanexControlProperties.ControlStyle = ControlStyleKind.ControlAndBackground;
            _flow.Dock = DockStyle.Fill;
            _flow.Location = new System.Drawing.Point(0, 0);
            _flow.Name = "_flow";
            _flow.Padding = new Padding(10, 5, 10, 5);
            _flow.Size = new System.Drawing.Size(797, 50);
            _flow.TabIndex = 0;
            // 
            // _selectAll
            // 
            _selectAll.AutoSize = true;
            _selectAll.GarvanexControlProperties.ControlStyle = ControlStyleKind.WindowsProcessChecked;
            _selectAll.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Default;
            _selectAll.Location = new System.Drawing.Point(15, 10);
            _selectAll.Margin = new Padding(5);
            _selectAll.MinimumSize = new System.Drawing.Size(100, 30);
            _selectAll.Name = "_selectAll";
            _selectAll.Padding = new Padding(10, 0, 10, 0);
            _selectAll.Size = new System.Drawing.Size(100, 30);
            _selectAll.TabIndex = 1;
            _selectAll.Text = "Select all";
            _selectAll.Click += _selectAll_Click;
            // 
            // _clear
            // 
            _clear.AutoSize = true;
            _clear.GarvanexControlProperties.ControlStyle = ControlStyleKind.WindowsProcessChecked;
            _clear.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Default;
            _clear.Location = new System.Drawing.Point(125, 10);
            _clear.Margin = new Padding(5);
            _clear.MinimumSize = new System.Drawing.Size(100, 30);
            _clear.Name = "_clear";
            _clear.Padding = new Padding(10, 0, 10, 0);
            _clear.Size = new System.Drawing.Size(100, 30);
            _clear.TabIndex = 0;
            _clear.Text = "Clear all";
            _clear.Click += _clear_Click;
            // 
            // _tree
            // 
            _tree.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            _tree.Appearance.Empty.Options.UseBackColor = true;
            _tree.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            _tree.Appearance.FocusedRow.Options.UseBackColor = true;
            _tree.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F);
            _tree.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Gray;
            _tree.Appearance.HeaderPanel.Options.UseFont = true;
            _tree.Appearance.HeaderPanel.Options.UseForeColor = true;
            _tree.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            _tree.Appearance.HideSelectionRow.Options.UseBackColor = true;
            _tree.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
            _tree.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            _tree.Appearance.Row.Options.UseBackColor = true;
            _tree.Appearance.Row.Options.UseFont = true;
            _tree.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(236)))), ((int)(((byte)(215)))));
            _tree.Appearance.SelectedRow.Options.UseBackColor = true;
            _tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            _text});
            _tree.Dock = DockStyle.Fill;
            _tree.HotTrackBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            _tree.IsHotTrackEnabled = true;
            _tree.KeyFieldName = "Id";
            _tree.Location = new System.Drawing.Point(0, 51);
            _tree.Margin = new Padding(0);
            _tree.Name = "_tree";
            _tree.OptionsBehavior.AllowCopyToClipboard = false;
            _tree.OptionsBehavior.AllowRecursiveNodeChecking = true;
            _tree.OptionsBehavior.AutoPopulateColumns = false;
            _tree.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            _tree.OptionsBehavior.Editable = false;
            _tree.OptionsBehavior.PopulateServiceColumns = true;
            _tree.OptionsBehavior.ReadOnly = true;
            _tree.OptionsCustomization.AllowBandMoving = false;
            _tree.OptionsCustomization.AllowColumnMoving = false;
            _tree.OptionsCustomization.AllowQuickHideColumns = false;
            _tree.OptionsCustomization.ShowBandsInCustomizationForm = false;
            _tree.OptionsFilter.AllowFilterEditor = false;
            _tree.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            _tree.OptionsLayout.AddNewColumns = false;
            _tree.OptionsMenu.EnableColumnMenu = false;
            _tree.OptionsMenu.EnableFooterMenu = false;
            _tree.OptionsMenu.ShowAutoFilterRowItem = false;
            _tree.OptionsNavigation.AutoMoveRowFocus = true;
            _tree.OptionsNavigation.UseTabKey = true;
            _tree.OptionsSelection.EnableAppearanceFocusedCell = false;
            _tree.OptionsView.AllowGlyphSkinning = true;
            _tree.OptionsView.AllowHtmlDrawHeaders = true;
            _tree.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            _tree.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            _tree.OptionsView.ShowCheckBoxes = true;
            _tree.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            _tree.OptionsView.ShowHorzLines = false;
            _tree.OptionsView.ShowIndicator = false;
            _tree.OptionsView.ShowVertLines = false;
            _tree.Padding = new Padding(5, 0, 0, 0);
            _tree.ParentFieldName = "ParentId";
            _tree.PreviewFieldName = "Preview";
            _tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            _repositoryItemTextEdit});
            _tree.RowHeight = 32;
            _tree.ShowCheckboxInHeader = true;
            _tree.Size = new System.Drawing.Size(797, 340);
            _tree.TabIndex = 2;
            // 
            // _text
            // 
            _text.AppearanceHeader.Options.UseTextOptions = true;
            _text.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            _text.Caption = "COUNTER";
            _text.ColumnEdit = _repositoryItemTextEdit;
            _text.FieldName = "Name";
            _text.MinWidth = 32;
            _text.Name = "_text";
            _text.Visible = true;
            _text.VisibleIndex = 0;
            _text.Width = 91;
            // 
            // _repositoryItemTextEdit
            // 
            _repositoryItemTextEdit.AutoHeight = false;
            _repositoryItemTextEdit.Name = "_repositoryItemTextEdit";
            // 
            // CountersFilterView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(_tree);
            Controls.Add(_footer);
            Controls.Add(_header);
            Name = "CountersFilterView";
            Size = new System.Drawing.Size(797, 442);
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _flow.ResumeLayout(false);
            _flow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_repositoryItemTextEdit)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        private GarvanexFlowLayoutPanel _flow;
        private GarvanexSimpleButton _clear;
        private GarvanexSimpleButton _selectAll;
        private GarvanexTreeList2 _tree;
        private GarvanexTreeListColumn _text;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _repositoryItemTextEdit;
    }
}
