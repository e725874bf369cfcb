using System.ComponentModel;
using System.Drawing;
using Garvanex.Controls.Grids.CustomTreeList;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace Garvanex.Migration.Views
{
    partial class MigrationsListView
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
            var resources = new ComponentResourceManager(typeof(MigrationsListView));
            repositoryItemTextEdit2 = new RepositoryItemTextEdit();
            _objectTypeName = new GarvanexTreeListColumn();
            _sourceId = new GarvanexTreeListColumn();
            _sourceText = new GarvanexTreeListColumn();
            _sourceRefs = new GarvanexTreeListColumn();
            _targetId = new GarvanexTreeListColumn();
            _targetText = new GarvanexTreeListColumn();
            _targetRefs = new GarvanexTreeListColumn();
            _action = new GarvanexTreeListColumn();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            _refreshCount = new GarvanexTreeListColumn();
            _isUserSelected = new GarvanexTreeListColumn();
            _isParentsOK = new GarvanexTreeListColumn();
            _isImport = new GarvanexTreeListColumn();
            repositoryItemTextEdit3 = new RepositoryItemTextEdit();
            ((ISupportInitialize)_tree).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit2).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit3).BeginInit();
            SuspendLayout();
            // 
            // _header
            // 
            _header.IsFormHeader = true;
            resources.ApplyResources(_header, "_header");
            // 
            // _tree
            // 
            _tree.Appearance.Empty.BackColor = (Color)resources.GetObject("_tree.Appearance.Empty.BackColor");
            _tree.Appearance.Empty.Options.UseBackColor = true;
            _tree.Appearance.FocusedRow.BackColor = (Color)resources.GetObject("_tree.Appearance.FocusedRow.BackColor");
            _tree.Appearance.FocusedRow.Options.UseBackColor = true;
            _tree.Appearance.HeaderPanel.Font = (Font)resources.GetObject("_tree.Appearance.HeaderPanel.Font");
            _tree.Appearance.HeaderPanel.ForeColor = (Color)resources.GetObject("_tree.Appearance.HeaderPanel.ForeColor");
            _tree.Appearance.HeaderPanel.Options.UseFont = true;
            _tree.Appearance.HeaderPanel.Options.UseForeColor = true;
            _tree.Appearance.HideSelectionRow.BackColor = (Color)resources.GetObject("_tree.Appearance.HideSelectionRow.BackColor");
            _tree.Appearance.HideSelectionRow.Options.UseBackColor = true;
            _tree.Appearance.Row.BackColor = (Color)resources.GetObject("_tree.Appearance.Row.BackColor");
            _tree.Appearance.Row.Font = (Font)resources.GetObject("_tree.Appearance.Row.Font");
            _tree.Appearance.Row.Options.UseBackColor = true;
            _tree.Appearance.Row.Options.UseFont = true;
            _tree.Appearance.SelectedRow.BackColor = (Color)resources.GetObject("_tree.Appearance.SelectedRow.BackColor");
            _tree.Appearance.SelectedRow.Options.UseBackColor = true;
            _tree.Columns.AddRange(new TreeListColumn[] {
                _objectTypeName,
                _sourceId,
                _sourceText,
                _sourceRefs,
                _targetId,
                _targetText,
                _targetRefs,
                _action,
                _refreshCount,
                _isUserSelected,
                _isParentsOK,
                _isImport});
            _tree.IsHotTrackEnabled = true;
            resources.ApplyResources(_tree, "_tree");
            _tree.OptionsBehavior.AllowCopyToClipboard = false;
            _tree.OptionsBehavior.AllowExpandOnDblClick = false;
            _tree.OptionsBehavior.AllowPixelScrolling = DefaultBoolean.True;
            _tree.OptionsBehavior.AutoPopulateColumns = false;
            _tree.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            _tree.OptionsBehavior.Editable = false;
            _tree.OptionsBehavior.EnableFiltering = true;
            _tree.OptionsBehavior.PopulateServiceColumns = true;
            _tree.OptionsBehavior.ReadOnly = true;
            _tree.OptionsCustomization.AllowBandMoving = false;
            _tree.OptionsCustomization.AllowBandResizing = false;
            _tree.OptionsCustomization.AllowColumnMoving = false;
            _tree.OptionsCustomization.AllowQuickHideColumns = false;
            _tree.OptionsCustomization.ShowBandsInCustomizationForm = false;
            _tree.OptionsFilter.AllowFilterEditor = false;
            _tree.OptionsFilter.FilterMode = FilterMode.Smart;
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
            _tree.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            _tree.OptionsView.ShowBandsMode = DefaultBoolean.False;
            _tree.OptionsView.ShowCheckBoxes = true;
            _tree.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            _tree.OptionsView.ShowHorzLines = false;
            _tree.OptionsView.ShowIndicator = false;
            _tree.OptionsView.ShowVertLines = false;
            _tree.RepositoryItems.AddRange(new RepositoryItem[] {
                repositoryItemTextEdit1,
                repositoryItemTextEdit3});
            _tree.ShowCheckboxInHeader = true;
            // 
            // repositoryItemTextEdit2
            // 
            resources.ApplyResources(repositoryItemTextEdit2, "repositoryItemTextEdit2");
            repositoryItemTextEdit2.LookAndFeel.SkinName = "GARVANEX Default";
            repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // _objectTypeName
            // 
            _objectTypeName.AppearanceCell.Options.UseTextOptions = true;
            _objectTypeName.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _objectTypeName.AppearanceHeader.Options.UseTextOptions = true;
            _objectTypeName.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_objectTypeName, "_objectTypeName");
            _objectTypeName.ColumnEdit = repositoryItemTextEdit2;
            _objectTypeName.FieldName = "ObjectTypeName";
            _objectTypeName.Name = "_objectTypeName";
            _objectTypeName.OptionsColumn.AllowEdit = false;
            _objectTypeName.OptionsColumn.AllowMove = false;
            _objectTypeName.OptionsColumn.AllowMoveToCustomizationForm = false;
            _objectTypeName.OptionsColumn.ReadOnly = true;
            // 
            // _sourceId
            // 
            _sourceId.AppearanceCell.Options.UseTextOptions = true;
            _sourceId.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _sourceId.AppearanceHeader.Options.UseTextOptions = true;
            _sourceId.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_sourceId, "_sourceId");
            _sourceId.FieldName = "SourceId";
            _sourceId.Name = "_sourceId";
            // 
            // _sourceText
            // 
            _sourceText.AppearanceCell.Options.UseTextOptions = true;
            _sourceText.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _sourceText.AppearanceHeader.Options.UseTextOptions = true;
            _sourceText.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_sourceText, "_sourceText");
            _sourceText.FieldName = "SourceText";
            _sourceText.Name = "_sourceText";
            // 
            // _sourceRefs
            // 
            _sourceRefs.AppearanceCell.Options.UseTextOptions = true;
            _sourceRefs.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _sourceRefs.AppearanceHeader.Options.UseTextOptions = true;
            _sourceRefs.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_sourceRefs, "_sourceRefs");
            _sourceRefs.FieldName = "SourceReferencesText";
            _sourceRefs.Name = "_sourceRefs";
            // 
            // _targetId
            // 
            _targetId.AppearanceCell.Options.UseTextOptions = true;
            _targetId.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _targetId.AppearanceHeader.Options.UseTextOptions = true;
            _targetId.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_targetId, "_targetId");
            _targetId.FieldName = "TargetId";
            _targetId.Name = "_targetId";
            // 
            // _targetText
            // 
            _targetText.AppearanceCell.Options.UseTextOptions = true;
            _targetText.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _targetText.AppearanceHeader.Options.UseTextOptions = true;
            _targetText.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_targetText, "_targetText");
            _targetText.FieldName = "TargetText";
            _targetText.Name = "_targetText";
            // 
            // _targetRefs
            // 
            _targetRefs.AppearanceCell.Options.UseTextOptions = true;
            _targetRefs.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _targetRefs.AppearanceHeader.Options.UseTextOptions = true;
            _targetRefs.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_targetRefs, "_targetRefs");
            _targetRefs.FieldName = "TargetReferencesText";
            _targetRefs.Name = "_targetRefs";
            // 
            // _action
            // 
            _action.AppearanceCell.Options.UseTextOptions = true;
            _action.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            _action.AppearanceHeader.Options.UseTextOptions = true;
            _action.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_action, "_action");
            _action.ColumnEdit = repositoryItemTextEdit1;
            _action.FieldName = "MigrationAction";
            _action.Name = "_action";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // _refreshCount
            // 
            _refreshCount.AppearanceCell.Options.UseTextOptions = true;
            _refreshCount.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            _refreshCount.AppearanceHeader.Options.UseTextOptions = true;
            _refreshCount.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_refreshCount, "_refreshCount");
            _refreshCount.FieldName = "RefreshCount";
            _refreshCount.Name = "_refreshCount";
            // 
            // _isUserSelected
            // 
            _isUserSelected.AppearanceCell.Options.UseTextOptions = true;
            _isUserSelected.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            _isUserSelected.AppearanceHeader.Options.UseTextOptions = true;
            _isUserSelected.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_isUserSelected, "_isUserSelected");
            _isUserSelected.FieldName = "IsUserSelected";
            _isUserSelected.Name = "_isUserSelected";
            // 
            // _isParentsOK
            // 
            _isParentsOK.AppearanceCell.Options.UseTextOptions = true;
            _isParentsOK.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            _isParentsOK.AppearanceHeader.Options.UseTextOptions = true;
            _isParentsOK.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_isParentsOK, "_isParentsOK");
            _isParentsOK.FieldName = "IsParentsOK";
            _isParentsOK.Name = "_isParentsOK";
            // 
            // _isImport
            // 
            _isImport.AppearanceCell.Options.UseTextOptions = true;
            _isImport.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            _isImport.AppearanceHeader.Options.UseTextOptions = true;
            _isImport.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(_isImport, "_isImport");
            _isImport.ColumnEdit = repositoryItemTextEdit3;
            _isImport.FieldName = "IsImport";
            _isImport.Name = "_isImport";
            // 
            // repositoryItemTextEdit3
            // 
            resources.ApplyResources(repositoryItemTextEdit3, "repositoryItemTextEdit3");
            repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
            // 
            // MigrationsListView
            // 
            resources.ApplyResources(this, "$this");
            Name = "MigrationsListView";
            ((ISupportInitialize)_tree).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit2).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit3).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private GarvanexTreeListColumn _objectTypeName;
        private GarvanexTreeListColumn _sourceId;
        private GarvanexTreeListColumn _sourceText;
        private GarvanexTreeListColumn _sourceRefs;
        private GarvanexTreeListColumn _targetId;
        private GarvanexTreeListColumn _targetText;
        private GarvanexTreeListColumn _targetRefs;
        private GarvanexTreeListColumn _action;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private GarvanexTreeListColumn _refreshCount;
        private GarvanexTreeListColumn _isUserSelected;
        private GarvanexTreeListColumn _isParentsOK;
        private GarvanexTreeListColumn _isImport;
        private RepositoryItemTextEdit repositoryItemTextEdit3;
    }
}
