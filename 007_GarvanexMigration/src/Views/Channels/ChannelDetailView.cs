/*
 * Shows a read-only summary of one channel migration: the target channel's title, its enabled
 * state as yes/no, and the device title. Binding the view model subscribes to its StateChanged
 * event and fills the three editors at once, and each later state change refills them from the
 * view model's Current item. Unbinding removes that handler and clears the control bindings. The
 * view also reports its table's height to the DevExpress layout through IXtraResizableControl.
 */
namespace Garvanex.Migration.Views.Channels
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CentralServer;
    using Garvanex.Controls;
    using Garvanex.Controls.Controls;
    using Garvanex.Controls.Layouts;
    using Garvanex.Controls.UserControls;
    using Garvanex.Infrastructure.Extensions;
    using Garvanex.Infrastructure.Utililities;
    using Garvanex.Migration.Migrations;
    using DevExpress.Utils.Controls;

    /// <summary>
    /// Read-only detail panel whose height follows its inner table.
    /// </summary>
    public class ChannelDetailView : GarvanexXtraView, IXtraResizableControl
    {
        #region Data

        private IContainer components;
        private GarvanexScrollableControl _scrollable;
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextEdit _device;
        private GarvanexTextEdit _enabled;
        private GarvanexLabel garvanexLabel7;
        private GarvanexTextEdit _title;
        private GarvanexLabel garvanexLabel1;
        private GarvanexLabel garvanexLabel2;
        private GarvanexViewHeaderControl _detailsHeader;
        private GarvanexLine _line;

        #endregion


        #region Initialization

        public ChannelDetailView()
        {
            this.InitializeComponent();
        }

        #endregion


        #region Properties

        /// <summary>
        /// The cast throws if ViewModel is set to any type other than ChannelDetailViewModel.
        /// </summary>
        private ChannelDetailViewModel DetailViewModel => (ChannelDetailViewModel)this.ViewModel;

        #endregion


        #region Protected methods

        protected override void BindViewModel()
        {
            this.DetailViewModel.StateChanged += this.UserDetailViewModel_StateChanged;

            // The editors are filled here once, because no StateChanged event arrives at bind
            // time.
            this.UpdateInfo();
        }

        private void UserDetailViewModel_StateChanged(object sender, EventArgs e)
        {
            this.UpdateInfo();
        }

        protected override void UnbindViewModel()
        {
            // Removing the handler stops an old view model from updating this view after it is
            // unbound.
            this.DetailViewModel.StateChanged -= this.UserDetailViewModel_StateChanged;

            this.ControlBindings.Clear();
        }

        private void UpdateInfo()
        {
            // The title comes from the migration's Target channel, with a null fallback given at
            // each Get step.
            this._title.Text = this.DetailViewModel.Current.Get(x => x.Target, (DeviceChannel)null).Get(x => x.Title, (string)null);
            // Enabled is read as a nullable value and then shown as text through the yes/no
            // formatter.
            this._enabled.Text = this.DetailViewModel.Current.Get(x => x.Target, (DeviceChannel)null).GetNullable(x => x.Enabled).FormatWith(UiGlobals.FormaterCollection.YesNoFormatter);
            // The device title is read from the migration itself, not from its Target channel.
            this._device.Text = this.DetailViewModel.Current.Get(x => x.DeviceTitle, (string)null);
        }

        #endregion

        #region IXtraResizableControl implementation

        /// <summary>
        /// Minimum and maximum share the table's height, so a layout that honours both keeps the
        /// view at exactly that height.
        /// </summary>
        public Size MinSize => new Size(0, this._table.Height);

        public Size MaxSize => new Size(0, this._table.Height);

        /// <summary>
        /// Tells the layout item not to show a caption for this control.
        /// </summary>
        public bool IsCaptionVisible => false;

        #endregion

        #region IXtraResizableControl implementation

        public event EventHandler Changed;

        protected virtual void OnChanged()
        {
            // Raises Changed with empty arguments.
            this.Changed.Raise(this, EventArgs.Empty);
        }

        #endregion
        
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChannelDetailView));
            this._scrollable = new GarvanexScrollableControl();
            this._table = new GarvanexTableLayoutPanel();
            this._device = new GarvanexTextEdit();
            this._enabled = new GarvanexTextEdit();
            this.garvanexLabel7 = new GarvanexLabel();
            this._title = new GarvanexTextEdit();
            this.garvanexLabel1 = new GarvanexLabel();
            this.garvanexLabel2 = new GarvanexLabel();
            this._detailsHeader = new GarvanexViewHeaderControl();
            this._line = new GarvanexLine();
            this._scrollable.SuspendLayout();
            this._table.SuspendLayout();
            ((ISupportInitialize)(this._device.Properties)).BeginInit();
            ((ISupportInitialize)(this._enabled.Properties)).BeginInit();
            ((ISupportInitialize)(this._title.Properties)).BeginInit();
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
            this._table.Controls.Add(this._device, 1, 2);
            this._table.Controls.Add(this._enabled, 1, 1);
            this._table.Controls.Add(this.garvanexLabel7, 0, 0);
            this._table.Controls.Add(this._title, 1, 0);
            this._table.Controls.Add(this.garvanexLabel1, 0, 1);
            this._table.Controls.Add(this.garvanexLabel2, 0, 2);
            this._table.Name = "_table";
            // 
            // _device
            // 
            this._device.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._device.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultPropertyEditor;
            resources.ApplyResources(this._device, "_device");
            this._device.Name = "_device";
            this._device.Properties.ReadOnly = true;
            // 
            // _enabled
            // 
            this._enabled.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._enabled.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultPropertyEditor;
            resources.ApplyResources(this._enabled, "_enabled");
            this._enabled.Name = "_enabled";
            this._enabled.Properties.ReadOnly = true;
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
            this._title.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultPropertyEditor;
            resources.ApplyResources(this._title, "_title");
            this._title.Name = "_title";
            this._title.Properties.ReadOnly = true;
            // 
            // garvanexLabel1
            // 
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel1, "garvanexLabel1");
            this.garvanexLabel1.Name = "garvanexLabel1";
            // 
            // garvanexLabel2
            // 
            this.garvanexLabel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel2.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel2, "garvanexLabel2");
            this.garvanexLabel2.Name = "garvanexLabel2";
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
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Name = "ChannelDetailView";
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((ISupportInitialize)(this._device.Properties)).EndInit();
            ((ISupportInitialize)(this._enabled.Properties)).EndInit();
            ((ISupportInitialize)(this._title.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
