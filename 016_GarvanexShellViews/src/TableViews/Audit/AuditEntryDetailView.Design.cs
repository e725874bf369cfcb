/*
 * Shows one audit entry as a read-only, two-column grid of caption and text pairs inside a dialog
 * with a header and a single footer button. The constructor builds the controls, names the dialog
 * view model type and binds the two columns to AuditEntryGridItem.Caption and Text through a
 * GridViewBinder. BindViewModel then feeds the grid from the dialog view model's inner
 * AuditEntryDetailViewModel, and UnbindViewModel detaches it. The footer's only button is reported
 * to the dialog host as the cancel button, and no accept button is offered.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomMemoEdit;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.TableViews.Audit;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace Garvanex.Shell.Views.TableViews.Audit
{
    public class AuditEntryDetailView : GarvanexXtraView, IDialogView, IView
    {
        IContainer components;
        GarvanexViewHeaderControl _header;
        GarvanexViewFooterControl _footer;
        GarvanexFlowLayoutPanel _buttons;
        GarvanexSimpleButton _ok;
        GarvanexGridControl _grid;
        GarvanexGridView _gridView;
        GarvanexAutoFillGridColumn _fieldCaption;
        GarvanexAutoFillGridColumn _fieldText;
        RepositoryItemCustomMemoEdit repositoryItemCustomMemoEdit1;
        private readonly GridViewBinder _gridViewBinder;

        public AuditEntryDetailView()
        {
            // InitializeComponent must run first, because it creates the grid view and the columns
            // that every line below uses.
            InitializeComponent();

            // The ViewModel property is later cast to this dialog type, both for the inner detail
            // view model and for DialogViewModel, so any other view model type makes those casts
            // throw.
            ViewModelType = typeof (AuditEntryDetailDialogViewModel);

            _gridView.DefaultUi();

            _gridViewBinder = new GridViewBinder(_gridView);

            // Both columns use the text type without an auto filter, which matches the grid setup
            // where filtering, sorting and column headers are all switched off.
            _gridViewBinder.UseColumn<AuditEntryGridItem, string>(_fieldCaption,
                GridColumnType.TextWithoutAutoFilter,
                x => x.Caption
            );

            _gridViewBinder.UseColumn<AuditEntryGridItem, string>(_fieldText,
                GridColumnType.TextWithoutAutoFilter,
                x => x.Text
            );

            // ColumnAutoWidth stretches the two columns to fill the grid width instead of keeping
            // their own widths.
            _gridView.OptionsView.ColumnAutoWidth = true;
            _gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            _gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
        }

        AuditEntryDetailViewModel AuditEntryDetailViewModel
        {
            get { return ((AuditEntryDetailDialogViewModel)ViewModel).AuditEntryDetailViewModel; }
        }

        protected override void BindViewModel()
        {
            _grid.DataSource = AuditEntryDetailViewModel.ItemsSource;
            // AutoFit runs after the data source is set, so it works on the rows that are actually
            // loaded.
            _gridView.AutoFit();
        }

        protected override void UnbindViewModel()
        {
            // Clearing the data source first stops the grid from holding on to the old item list
            // after the view model is unbound.
            _grid.DataSource = null;

            ControlBindings.Clear();
        }

        // IDialogView ==================================================================================================
        #region IDialogView

        public Garvanex.Infrastructure.Bindings.IDialogViewModel DialogViewModel
        {
            get
            {
                return (Garvanex.Infrastructure.Bindings.IDialogViewModel)ViewModel;
            }
        }

        public IButtonControl AcceptButton
        {
            // Returning null means the host gets no accept button; _ok is reported only through
            // CancelButton.
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get { return _ok; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended and the grid components are put into BeginInit before any property
        /// is set, and they are resumed in the opposite order at the end. The grid is set to
        /// read-only with RowAutoHeight, and the Text column uses a memo editor, so long texts make
        /// a row taller instead of being cut off.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(AuditEntryDetailView));
            _footer = new GarvanexViewFooterControl();
            _buttons = new GarvanexFlowLayoutPanel();
            _ok = new GarvanexSimpleButton();
            _header = new GarvanexViewHeaderControl();
            _grid = new GarvanexGridControl();
            _gridView = new GarvanexGridView();
            _fieldCaption = new GarvanexAutoFillGridColumn();
            _fieldText = new GarvanexAutoFillGridColumn();
            repositoryItemCustomMemoEdit1 = new RepositoryItemCustomMemoEdit();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _buttons.SuspendLayout();
            ((ISupportInitialize)_grid).BeginInit();
            ((ISupportInitialize)_gridView).BeginInit();
            ((ISupportInitialize)repositoryItemCustomMemoEdit1).BeginInit();
            SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            _footer.Panel.BackColor = Color.WhiteSmoke;
            _footer.Panel.Controls.Add(_buttons);
            _footer.Panel.Name = "Panel";
            // 
            // _buttons
            // 
            resources.ApplyResources(_buttons, "_buttons");
            _buttons.Controls.Add(_ok);
            _buttons.GarvanexControlProperties.ControlStyle = ControlStyleKind.FooterButtonsPanel;
            _buttons.Name = "_buttons";
            // 
            // _ok
            // 
            _ok.GarvanexControlProperties.ControlStyle = ControlStyleKind.FooterButton;
            _ok.GarvanexControlProperties.UiStyleConrtollerStyle = Style.FormButton;
            resources.ApplyResources(_ok, "_ok");
            _ok.Name = "_ok";
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(_header.ControlPanel, "_header.Panel");
            _header.ControlPanel.Name = "Panel";
            _header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Caption;
            _header.IsFormHeader = false;
            _header.Name = "_header";
            // 
            // _grid
            // 
            resources.ApplyResources(_grid, "_grid");
            _grid.MainView = _gridView;
            _grid.Name = "_grid";
            _grid.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemCustomMemoEdit1 });
            _grid.ViewCollection.AddRange(new BaseView[] { _gridView });
            // 
            // _gridView
            // 
            _gridView.AllowGroupSelectionWhenNoChildrenSelected = false;
            _gridView.BorderStyle = BorderStyles.NoBorder;
            _gridView.Columns.AddRange(new GridColumn[] { _fieldCaption, _fieldText });
            _gridView.GridControl = _grid;
            _gridView.HotTrackBackColor = Color.Empty;
            _gridView.IsGroupHotTrackEnabled = true;
            _gridView.IsHotTrackEnabled = true;
            _gridView.MinRowHeight = 0;
            _gridView.Name = "_gridView";
            _gridView.OptionsBehavior.Editable = false;
            _gridView.OptionsBehavior.ReadOnly = true;
            _gridView.OptionsCustomization.AllowColumnMoving = false;
            _gridView.OptionsCustomization.AllowFilter = false;
            _gridView.OptionsCustomization.AllowGroup = false;
            _gridView.OptionsCustomization.AllowQuickHideColumns = false;
            _gridView.OptionsCustomization.AllowSort = false;
            _gridView.OptionsView.AutoCalcPreviewLineCount = true;
            _gridView.OptionsView.RowAutoHeight = true;
            _gridView.OptionsView.ShowColumnHeaders = false;
            _gridView.OptionsView.ShowDetailButtons = false;
            _gridView.OptionsView.ShowGroupPanel = false;
            _gridView.OptionsView.ShowIndicator = false;
            // 
            // _fieldCaption
            // 
            _fieldCaption.CustomComparer = null;
            _fieldCaption.FieldName = "Caption";
            _fieldCaption.IsAutoFill = false;
            _fieldCaption.Name = "_fieldCaption";
            resources.ApplyResources(_fieldCaption, "_fieldCaption");
            // 
            // _fieldText
            // 
            _fieldText.ColumnEdit = repositoryItemCustomMemoEdit1;
            _fieldText.CustomComparer = null;
            _fieldText.FieldName = "Text";
            _fieldText.IsAutoFill = false;
            _fieldText.Name = "_fieldText";
            resources.ApplyResources(_fieldText, "_fieldText");
            // 
            // repositoryItemCustomMemoEdit1
            // 
            repositoryItemCustomMemoEdit1.Name = "repositoryItemCustomMemoEdit1";
            // 
            // AuditEntryDetailView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_grid);
            Controls.Add(_footer);
            Controls.Add(_header);
            Name = "AuditEntryDetailView";
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _buttons.ResumeLayout(false);
            ((ISupportInitialize)_grid).EndInit();
            ((ISupportInitialize)_gridView).EndInit();
            ((ISupportInitialize)repositoryItemCustomMemoEdit1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
