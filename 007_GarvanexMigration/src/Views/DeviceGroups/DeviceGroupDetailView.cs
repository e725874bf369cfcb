/*
 * Shows the title of the currently selected device group as a read-only field under a caption
 * header, inside a scrollable panel. The view subscribes to its view model's StateChanged event
 * when bound and unsubscribes when unbound, refreshing the title text on each state change. As an
 * IXtraResizableControl, it reports its height as the height of its inner table layout, so the
 * host layout can size it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils.Controls;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Migration;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Views;
using CentralServer;

namespace Garvanex.Migration.Views.DeviceGroups
{
    public class DeviceGroupDetailView : GarvanexXtraView, IXtraResizableControl
    {
        #region Construction

        public DeviceGroupDetailView()
        {
            InitializeComponent(); 
        }

        #endregion

        #region ViewModel

        /// <summary>
        /// Casts the base ViewModel, so this view works only when it is given a
        /// DeviceGroupDetailViewModel.
        /// </summary>
        DeviceGroupDetailViewModel DetailViewModel { get { return (DeviceGroupDetailViewModel)ViewModel; } }

        #region Handling Bindings

        protected override void BindViewModel()
        {
            // The handler is detached again in UnbindViewModel; without that, a discarded view
            // would keep reacting to the view model's state changes.
            DetailViewModel.StateChanged += UserDetailViewModel_StateChanged;
            // Fills the title at once, so the field is right before the first state change.
            UpdateInfo();
        }

        void UserDetailViewModel_StateChanged(object sender, EventArgs e)
        {
            UpdateInfo();
        }

        protected override void UnbindViewModel()
        {
            DetailViewModel.StateChanged -= UserDetailViewModel_StateChanged;
            // Clears the bindings together with the event subscription, so nothing from this view
            // model stays attached.
            ControlBindings.Clear();
        }

        void UpdateInfo()
        {
            // Reads Current, then its Target, then its Title, passing null as the fallback to each
            // Get call.
            _title.Text = DetailViewModel.Current.Get(x => x.Target, null).Get(x => x.Title, null);
        }

        #endregion

        #endregion

        #region Resizing

        /// <summary>
        /// Width 0 with the table's height: for example, a table 48 pixels high gives a minimum of
        /// 0×48.
        /// </summary>
        public Size MinSize { get { return new Size(0, _table.Height); } }

        /// <summary>
        /// Equals MinSize, so the height stays fixed at the table height.
        /// </summary>
        public Size MaxSize { get { return new Size(0, _table.Height); } }

        #endregion

        #region IsCaptionVisible

        /// <summary>
        /// The view's own header control shows the caption, so the host does not show one.
        /// </summary>
        public bool IsCaptionVisible { get { return false; } }

        #endregion

        #region Event Handling

        public event EventHandler Changed;

        protected virtual void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        #endregion

        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, not from a finalizer.
            if(disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceGroupDetailView));
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.garvanexLabel7 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._title = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._detailsHeader = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._line = new Garvanex.Controls.UserControls.GarvanexLine();
            this._scrollable.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._title.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _scrollable
            // 
            this._scrollable.Controls.Add(this._table);
            this._scrollable.Controls.Add(this._line);
            this._scrollable.Controls.Add(this._detailsHeader);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this.garvanexLabel7, 0, 0);
            this._table.Controls.Add(this._title, 1, 0);
            this._table.Name = "_table";
            // 
            // garvanexLabel7
            // 
            this.garvanexLabel7.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel7.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel7, "garvanexLabel7");
            this.garvanexLabel7.Name = "garvanexLabel7";
            // 
            // _title
            // 
            this._title.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._title.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._title, "_title");
            this._title.Name = "_title";
            this._title.Properties.ReadOnly = true;
            // 
            // _detailsHeader
            // 
            resources.ApplyResources(this._detailsHeader, "_detailsHeader");
            this._detailsHeader.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Caption;
            this._detailsHeader.IsFormHeader = false;
            this._detailsHeader.Name = "_detailsHeader";
            // 
            // _line
            // 
            resources.ApplyResources(this._line, "_line");
            this._line.LineWidth = 1;
            this._line.Name = "_line";
            this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Name = "DeviceGroupDetailView";
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._title.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private GarvanexScrollableControl _scrollable;
        private GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel7;
        private Garvanex.Controls.Controls.GarvanexTextEdit _title;
        private IContainer components;
        private GarvanexViewHeaderControl _detailsHeader;
        private GarvanexLine _line;

        #endregion  

    }
}
