using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views
{
    /// <summary>
    /// A page of an object dialog: a header on top and, below it, a scrollable panel that holds the
    /// page's own controls.
    /// </summary>
    public class DetailPageView : GarvanexXtraView, IView
    {
        protected internal GarvanexViewHeaderControl Header;
        protected GarvanexScrollableControl ScrollableControl;
        protected GarvanexPanel Panel;

        public DetailPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pages that keep their view model in a typed field override this; the others use the
        /// binding of the base view.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new virtual object ViewModel
        {
            get { return base.ViewModel; }
            set { base.ViewModel = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode && ViewModel != null)
            {
                OnBindViewModel();
            }
        }

        /// <summary>
        /// Called once the page is loaded and has a view model.
        /// </summary>
        protected virtual void OnBindViewModel()
        {
        }

        private void InitializeComponent()
        {
            Header = new GarvanexViewHeaderControl();
            ScrollableControl = new GarvanexScrollableControl();
            Panel = new GarvanexPanel();
            ScrollableControl.SuspendLayout();
            ((ISupportInitialize)Panel).BeginInit();
            SuspendLayout();

            Header.Dock = DockStyle.Top;
            Header.AutoSize = true;
            Header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Title;
            Header.Name = "Header";
            Header.Visible = false;

            ScrollableControl.Controls.Add(Panel);
            ScrollableControl.Control = Panel;
            ScrollableControl.ControlDockStyle = DockStyle.Fill;
            ScrollableControl.Dock = DockStyle.Fill;
            ScrollableControl.Name = "ScrollableControl";
            ScrollableControl.TabStop = false;

            Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            Panel.Dock = DockStyle.Fill;
            Panel.Margin = new Padding(0);
            Panel.AutoScroll = true;
            Panel.Name = "Panel";

            Controls.Add(ScrollableControl);
            Controls.Add(Header);
            Name = "DetailPageView";

            ((ISupportInitialize)Panel).EndInit();
            ScrollableControl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
