/*
 * Shows an IGridViewModel's items as a read-only, single-select DevExpress tree under a header
 * with a search box. Binding to the view model hooks its Refreshed, Searching and
 * ItemsSource.ListChanged events, assigns the items as the tree's data source, expands every node
 * and runs a filter pass. Unbinding detaches the data source and those handlers again. Node
 * visibility comes from the view model, which each filter pass asks per node. Search text typed in
 * the header or passed to Search goes to the view model, and its Refreshed event triggers a fresh
 * filter pass.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.Grids
{
    public class TreeListView : GarvanexXtraView, ISearchable
    {
        #region Члены

#pragma warning disable 169 // Непрочитанное поле
#pragma warning disable 649
        private System.ComponentModel.IContainer components;
#pragma warning restore 649
#pragma warning restore 169

        // Область управления

        protected GarvanexTableHeaderControl _header;

        protected Controls.Grids.CustomTreeList.GarvanexTreeList2 _tree;

        #endregion
        #region Конструкторы и методы

        //Конструктор

        public TreeListView()
        {
            InitializeComponent();
            _tree.DefaultUi();
            _tree.SingleSelect().Readonly().ColumnAutoWidth(true).CapitalizeColumnCaptions();
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
            ViewModelBinding += TreeListView_ViewModelBinding;
            ViewModelUnbinding += TreeListView_ViewModelUnbinding;
            // FilterNodes raises FilterNode only while filtering is enabled, so the
            // view-model-driven visibility depends on this staying true.
            _tree.OptionsBehavior.EnableFiltering = true;
            _tree.FilterNode += _tree_FilterNode;
        }

        /// <summary>
        /// Hidden nodes are marked handled so the tree keeps that result; a visible node is left
        /// unhandled and still goes through the tree's own filtering.
        /// </summary>
        void _tree_FilterNode(object sender, FilterNodeEventArgs e)
        {
            e.Node.Visible = GridViewModel.GetIsItemVisible(e.Node.Id);
            if (!e.Node.Visible) e.Handled = true;
        }

        /// <summary>
        /// Undoes the binding handler's subscriptions; it dereferences GridViewModel, so the view
        /// model must still be set when this event fires.
        /// </summary>
        void TreeListView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            _tree.DataSource = null;
            GridViewModel.ItemsSource.ListChanged -= ItemsSource_ListChanged;
            GridViewModel.Searching -= ViewModel_Searching;
            GridViewModel.Refreshed -= GridViewModel_Refreshed;
            ControlBindings.Clear();
        }

        void ItemsSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Only a full reset rebuilds the tree; other list change kinds get no handling
                // here.
                case ListChangedType.Reset:
                    //небольшая хитрость - перед установкой источника сбрасываем его, чтобы перезатереть
                    //информацию о новых именованных столбцах - иначе они зачем-то сохраняются в grid.
                    _tree.DataSource = null;
                    _tree.DataSource = sender;
                    // After rebinding, expansion and the view model's visibility are applied
                    // again, as in the binding handler.
                    _tree.ExpandAll();
                    _tree.FilterNodes();
                    break;
            }
        }

        void TreeListView_ViewModelBinding(object sender, System.EventArgs e)
        {
            GridViewModel.Refreshed += GridViewModel_Refreshed;
            GridViewModel.Searching += ViewModel_Searching;
            GridViewModel.ItemsSource.ListChanged += ItemsSource_ListChanged;
            _tree.DataSource = GridViewModel.ItemsSource;
            _tree.ExpandAll();
            _tree.FilterNodes();
            // With automatic column width on, best fit is queued through BeginInvoke so it runs
            // after the current message has been handled.
            if (_tree.OptionsView.AutoWidth)
            {
                this.BeginInvoke((Action)(() => _tree.BestFitColumns(true)));
            }
        }


        #endregion
        #region Свойства

        /// <summary>
        /// Casts the base ViewModel on every access, so a view model that is not an IGridViewModel
        /// makes this throw InvalidCastException.
        /// </summary>
        public IGridViewModel GridViewModel
        {
            get { return (IGridViewModel)ViewModel; }
        }
        #endregion
        #region Обработчики событий

        //Вызов поиска
        public void Search(string criteria)
        {
            // Does nothing while no view model is bound, as does the text-changed handler below.
            if (IsBound)
            {
                GridViewModel.Search(criteria);
            }
        }

        //Вызов поиска при изменении текста
        private void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            if (!IsBound) return;
            GridViewModel.Search(e.SearchString);
        }

        //Обработчик события обновления
        void GridViewModel_Refreshed(object sender, System.EventArgs e)
        {
            // Reapplies per-node visibility to the current data without rebinding the source.
            _tree.FilterNodes();
        }

        //Обработчик поиска
        void ViewModel_Searching(object sender, SearchingEventArgs e)
        {
        }
        #endregion
        #region Дизайнер

        /// <summary>
        /// Hidden keeps the designer from writing this read-only header reference into form code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexTableHeaderControl TableHeader
        {
            get { return _header; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the tree builds its hierarchy from the Id and ParentId fields,
        /// generates no columns automatically, and hides customization, menus, grid lines and the
        /// indicator.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeListView));
            this._header = new Garvanex.Controls.UserControls.GarvanexTableHeaderControl();
            this._tree = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2();
            ((System.ComponentModel.ISupportInitialize)(this._tree)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.HeadingLookup;
            this._header.IsButtonPanelVisible = true;
            this._header.IsFormHeader = false;
            this._header.Name = "_header";
            // 
            // _tree
            // 
            this._tree.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("_tree.Appearance.Empty.BackColor")));
            this._tree.Appearance.Empty.Options.UseBackColor = true;
            this._tree.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("_tree.Appearance.Row.BackColor")));
            this._tree.Appearance.Row.Options.UseBackColor = true;
            this._tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this._tree, "_tree");
            this._tree.HotTrackBackColor = Color.FromArgb(251, 253, 251);
            this._tree.KeyFieldName = "Id";
            this._tree.Name = "_tree";
            this._tree.OptionsBehavior.AllowCopyToClipboard = false;
            this._tree.OptionsBehavior.AutoPopulateColumns = false;
            this._tree.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this._tree.OptionsBehavior.Editable = false;
            this._tree.OptionsBehavior.PopulateServiceColumns = true;
            this._tree.OptionsBehavior.ReadOnly = true;
            this._tree.OptionsCustomization.AllowBandMoving = false;
            this._tree.OptionsCustomization.AllowBandResizing = false;
            this._tree.OptionsCustomization.AllowColumnMoving = false;
            this._tree.OptionsCustomization.AllowColumnResizing = false;
            this._tree.OptionsCustomization.AllowQuickHideColumns = false;
            this._tree.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this._tree.OptionsFilter.AllowFilterEditor = false;
            this._tree.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            this._tree.OptionsLayout.AddNewColumns = false;
            this._tree.OptionsMenu.EnableColumnMenu = false;
            this._tree.OptionsMenu.EnableFooterMenu = false;
            this._tree.OptionsMenu.ShowAutoFilterRowItem = false;
            this._tree.OptionsNavigation.AutoMoveRowFocus = true;
            this._tree.OptionsNavigation.UseTabKey = true;
            this._tree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._tree.OptionsView.AllowGlyphSkinning = true;
            this._tree.OptionsView.AllowHtmlDrawHeaders = true;
            this._tree.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this._tree.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this._tree.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this._tree.OptionsView.ShowHorzLines = false;
            this._tree.OptionsView.ShowIndicator = false;
            this._tree.OptionsView.ShowVertLines = false;
            this._tree.ParentFieldName = "ParentId";
            this._tree.PreviewFieldName = "Preview";
            // 
            // TreeListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._tree);
            this.Controls.Add(this._header);
            this.Name = "TreeListView";
            ((System.ComponentModel.ISupportInitialize)(this._tree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
