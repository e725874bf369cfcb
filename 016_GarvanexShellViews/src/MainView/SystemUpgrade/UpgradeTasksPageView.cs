/*
 * Shows a header with a search box and a refresh button above the upgrade-tasks table. Search text
 * and refresh clicks go to the table view model of the bound page view model. Both handlers do
 * nothing while the view is unbound. Binding gives the table its view model and applies any search
 * text already in the box, so the filter is kept across a rebind. Unbinding detaches the table and
 * clears the control bindings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    public class UpgradeTasksPageView : GarvanexXtraView
    {
        private IContainer components;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private GarvanexHeaderIconButton _refresh;
        private UpgradeTasksTableView _table;

        public UpgradeTasksPageView()
        {
            InitializeComponent();
            // The base view uses this to check which view model type the view expects.
            ViewModelType = typeof(UpgradeTasksPageViewModel);
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
            _refresh.Click += _refresh_Click;
        }

        /// <summary>
        /// The cast is only meaningful while a view model is bound, which is why the handlers check
        /// IsBound before using it.
        /// </summary>
        public UpgradeTasksPageViewModel UpgradeTasksPageViewModel => (UpgradeTasksPageViewModel)ViewModel;

        protected override void BindViewModel()
        {
            _table.ViewModel = UpgradeTasksPageViewModel.TableViewModel;
            // Text typed while the view was unbound would otherwise be ignored until the next
            // keystroke.
            if (!string.IsNullOrEmpty(_header.SearchControl.Text))
            {
                UpgradeTasksPageViewModel.TableViewModel.Search(_header.SearchControl.Text);
            }
        }

        protected override void UnbindViewModel()
        {
            // Detaching the table first means it no longer refers to the outgoing view model after
            // unbinding.
            _table.ViewModel = null;
            ControlBindings.Clear();
        }
        
        private void _refresh_Click(object sender, EventArgs e)
        {
            if (!IsBound)
            {
                return;
            }

            // The false argument keeps the existing rows and updates them in place, rather than
            // clearing the grid the way a load does.
            UpgradeTasksPageViewModel.TableViewModel.RefreshData(false);
        }

        private void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            if (!IsBound)
            {
                return;
            }

            // Each search change is passed to the table view model, which does the filtering.
            UpgradeTasksPageViewModel.TableViewModel.Search(e.SearchString);
        }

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
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(UpgradeTasksPageView));
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._refresh = new GarvanexHeaderIconButton();
            this._table = new UpgradeTasksTableView();
            this._header.ControlPanel.SuspendLayout();
            base.SuspendLayout();
            componentResourceManager.ApplyResources(this._header, "_header");
            componentResourceManager.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Controls.Add(this._refresh);
            this._header.ControlPanel.Name = "Panel";
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            this._refresh.AllowGlyphSkinning = DefaultBoolean.False;
            this._refresh.Appearance.DisabledImage = (System.Drawing.Image)componentResourceManager.GetObject("_refresh.Appearance.DisabledImage");
            this._refresh.Appearance.ForeColor = (System.Drawing.Color)componentResourceManager.GetObject("_refresh.Appearance.ForeColor");
            this._refresh.Appearance.HoverImage = (System.Drawing.Image)componentResourceManager.GetObject("_refresh.Appearance.HoverImage");
            this._refresh.Appearance.Image = (System.Drawing.Image)componentResourceManager.GetObject("_refresh.Appearance.Image");
            this._refresh.Appearance.PressedImage = (System.Drawing.Image)componentResourceManager.GetObject("_refresh.Appearance.PressedImage");
            this._refresh.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this._refresh.DialogResult = DialogResult.None;
            this._refresh.Image = Images.icon_16_refresh;
            this._refresh.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._refresh.Inflate = 2;
            this._refresh.IsRounded = true;
            componentResourceManager.ApplyResources(this._refresh, "_refresh");
            this._refresh.Name = "_refresh";
            componentResourceManager.ApplyResources(this._table, "_table");
            this._table.Name = "_table";
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._table);
            this.Controls.Add(this._header);
            this.Name = "UpgradeTasksPageView";
            this._header.ControlPanel.ResumeLayout(false);
            this._header.ControlPanel.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        
    }
}
