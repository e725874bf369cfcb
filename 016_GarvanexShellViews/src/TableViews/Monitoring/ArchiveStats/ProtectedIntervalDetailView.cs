/*
 * Shows protected intervals in a searchable grid inside a dialog, with a refresh button in the
 * header and one footer button. When a view model is bound, the search text already in the header
 * goes to its inner model before the grid is attached, and the footer button is bound to the OK
 * command. Unbinding detaches the grid and clears the control bindings. Search changes and refresh
 * clicks reach the inner model only while a view model is bound. Key presses go to the grid first,
 * and F5 is the view's only shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using System.Linq.Expressions;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public class ProtectedIntervalDetailView : Garvanex.Controls.Controls.GarvanexXtraView, Garvanex.Infrastructure.Bindings.IDialogView
    {
        #region Construction and Finalization

        /// <summary>
        /// Subscriptions come after InitializeComponent because _header and _refresh are created
        /// there and are still null before it runs.
        /// </summary>
        public ProtectedIntervalDetailView()
        {
            InitializeComponent();

            ViewModelBinding += ArchiveStatsEntryDetailView_ViewModelBinding;
            ViewModelUnbinding += ArchiveStatsEntryDetailView_ViewModelUnbinding;
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
            _refresh.Click += _refresh_Click;
        }

        #endregion

        #region IInputEventPerformer implementation

        /// <summary>
        /// The grid gets first claim on every key, and a key it accepts never reaches the view
        /// shortcuts. F5 triggers the refresh button and is marked handled.
        /// </summary>
        public void PerformOnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (_grid.CanPerformOnKeyDown(e))
            {
                _grid.PerformOnKeyDown(e);
                return;
            }

            // view shortcuts
            switch (e.KeyCode)
            {
                case Keys.F5:
                    _refresh.PerformClick();
                    e.Handled = true;
                    return;
            }
        }

        /// <summary>
        /// Mirrors PerformOnKeyDown so a caller can ask before dispatching. F5 counts only when the
        /// refresh button is both visible and enabled, and any other key the grid rejects gives
        /// false.
        /// </summary>
        public bool CanPerformOnKeyDown(KeyEventArgs e)
        {
            if (_grid.CanPerformOnKeyDown(e))
                return true;

            // view shortcuts
            switch (e.KeyCode)
            {
                case Keys.F5:
                    return _refresh.Visible && _refresh.Enabled;
            }

            return false;
        }

        #endregion

        #region EventHandling


        private void _refresh_Click(object sender, EventArgs e)
        {
            // Guards against clicks while no view model is bound, so the cast below is only
            // reached after binding.
            if (!IsBound)
                return;

            var viewModel = (ProtectedIntervalDetailDialogViewModel)ViewModel;
            viewModel.InnerModel.Refresh();
        }

        /// <summary>
        /// Forwards every text change directly to the inner model, with the same bound-only guard
        /// as refresh.
        /// </summary>
        void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            if (!IsBound)
                return;

            var viewModel = (ProtectedIntervalDetailDialogViewModel)ViewModel;
            viewModel.InnerModel.Search(e.SearchString);
        }

        void ArchiveStatsEntryDetailView_ViewModelUnbinding(object sender, EventArgs e)
        {
            var viewModel = (ProtectedIntervalDetailDialogViewModel)ViewModel;
            // unbind table
            _grid.ViewModel = null;

            // unbind controls and actions
            ControlBindings.Clear();
        }

        /// <summary>
        /// The search is applied before the grid receives the model, so text typed while unbound
        /// still filters a newly bound model.
        /// </summary>
        private void ArchiveStatsEntryDetailView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = (ProtectedIntervalDetailDialogViewModel)ViewModel;
            viewModel.InnerModel.Search(_header.SearchControl.Text);
            _grid.ViewModel = viewModel.InnerModel;
            ControlBindings.AddCommandBinding(_ok, viewModel.OkCommand);
        }

        #endregion



        #region Properties

        #region IDialogView Members

        /// <summary>
        /// A null ViewModel gives null. A bound model that is not an IDialogViewModel throws on the
        /// cast.
        /// </summary>
        public Garvanex.Infrastructure.Bindings.IDialogViewModel DialogViewModel
        {
            get
            {
                return (IDialogViewModel)ViewModel;
            }
        }

        #endregion

        /// <summary>
        /// No accept button is reported, so this view supplies no default button for Enter.
        /// </summary>
        public System.Windows.Forms.IButtonControl AcceptButton
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// The single footer button doubles as the cancel button.
        /// </summary>
        public System.Windows.Forms.IButtonControl CancelButton
        {
            get
            {
                return this._ok;
            }
        }

        /// <summary>
        /// Disposes the designer component container before the base class disposes the child
        /// controls.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtectedIntervalDetailView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._buttons = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._refresh = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
            this._grid = new Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats.ProtectedIntervalGridView();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._buttons.SuspendLayout();
            this._header.ControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this._buttons);
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            this._footer.Panel.Name = "Panel";
            // 
            // _buttons
            // 
            resources.ApplyResources(this._buttons, "_buttons");
            this._buttons.Controls.Add(this._ok);
            this._buttons.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ViewFooterRightAlignedArea;
            this._buttons.Name = "_buttons";
            // 
            // _ok
            // 
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ViewFooterButton;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Linklabel;
            resources.ApplyResources(this._ok, "_ok");
            this._ok.Name = "_ok";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.Panel
            // 
            this._header.ControlPanel.Controls.Add(this._refresh);
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _refresh
            // 
            this._refresh.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this._refresh.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.DisabledImage")));
            this._refresh.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_refresh.Appearance.ForeColor")));
            this._refresh.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.HoverImage")));
            this._refresh.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.Image")));
            this._refresh.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.PressedImage")));
            this._refresh.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._refresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this._refresh.Image = global::Garvanex.Images.icon_16_refresh;
            this._refresh.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._refresh.Inflate = 2;
            this._refresh.IsRounded = true;
            resources.ApplyResources(this._refresh, "_refresh");
            this._refresh.Name = "_refresh";
            // 
            // _grid
            // 
            this._grid.AutoHideActions = false;
            this._grid.BannerDelegate = null;
            resources.ApplyResources(this._grid, "_grid");
            this._grid.Name = "_grid";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._grid);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "ProtectedIntervalDetailView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._buttons.ResumeLayout(false);
            this._header.ControlPanel.ResumeLayout(false);
            this._header.ControlPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        #region Predefined View Objects

        /// <summary>
        /// All of these are created in InitializeComponent: _refresh sits in the header's control
        /// panel, and _ok sits in _buttons inside the footer panel.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        private GarvanexFlowLayoutPanel _buttons;
        private GarvanexSimpleButton _ok;
        private ProtectedIntervalGridView _grid;
        private GarvanexHeaderIconButton _refresh;

        #endregion
    }
}
