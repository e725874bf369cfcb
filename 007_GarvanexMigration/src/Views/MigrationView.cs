/*
 * A dialog view that shows the migration pages, with a navigation bar choosing the page and OK and
 * Cancel buttons in a footer. The controls are built by InitializeComponent, and the data arrives
 * later through the ViewModelBinding and ViewModelUnbinding handlers. On binding, the nav bar
 * groups and items are copied from MigrationDialogViewModel.MigrationViewModel, and one view is
 * built per page through CreateView. Two-way bindings then tie the nav bar to the active item
 * index and the view collection to the active page index, and command bindings connect the
 * buttons. Unbinding empties the nav bar and clears the control bindings.
 */
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.NavBar;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Migration.Properties;
using Garvanex.Views;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace Garvanex.Migration.Views
{
    public class MigrationView : GarvanexXtraView, IDialogView
    {
        private IContainer components;
        protected NavigatableViewsControl _navigatableViews;
        protected Panel Panel;
        private GarvanexLine _line;
        private GarvanexPanel _bottomPanel;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _okButton;
        protected GarvanexSimpleButton _cancelButton;
        protected internal Panel _commandPanel;
        protected internal Panel LeftCommandPanel;

        /// <summary>
        /// InitializeComponent must run first, because the lines after it configure controls that
        /// it creates.
        /// </summary>
        public MigrationView()
        {
            InitializeComponent();

            ViewModelType = typeof(MigrationDialogViewModel);
            _bottomPanel.BackColor = UiGlobals.FooterBackColor;

            _navigatableViews.Navigator.OptionsNavPane.ShowOverflowButton = false;
            _navigatableViews.Navigator.OptionsNavPane.ShowOverflowPanel = false;
            _navigatableViews.Navigator.OptionsNavPane.ShowSplitter = false;
            _navigatableViews.NavBarManager.ShowGroupsInFooter = false;

            // The handlers subscribed here do all the data wiring; until a view model is bound,
            // the nav bar and view collection stay empty.
            ViewModelBinding += MigrationView_ViewModelBinding;
            ViewModelUnbinding += MigrationView_ViewModelUnbinding;
        }

        #region Properties

        /// <summary>
        /// The cast throws if ViewModel holds some other type.
        /// </summary>
        protected MigrationDialogViewModel MigrationDialogViewModel { get { return (MigrationDialogViewModel)ViewModel; } }

        #endregion

        /// <summary>
        /// Reads the first ViewAttribute on the view model's class and creates its ViewType through
        /// the parameterless constructor. For example, a MigrationViewModel carries
        /// View(typeof(MigrationView)), so it yields a new MigrationView bound to it. A class
        /// without the attribute ends in the exception.
        /// </summary>
        protected virtual IView CreateView(object viewModel)
        {
            var attribute = viewModel.GetClassAttributes<ViewAttribute>(false).Get(x => x.FirstOrDefault()) as ViewAttribute;

            if (attribute != null)
            {
                IView view = (IView)Activator.CreateInstance(attribute.ViewType);
                view.ViewModel = viewModel;

                return view;
            }

            throw new Exception("Unsupported view model");
        }

        private void MigrationView_ViewModelBinding(object sender, EventArgs e)
        {
            // Groups are added before items, and the whole batch sits between SuspendBind and
            // ResumeBind(true).
            _navigatableViews.NavBarManager.SuspendBind();
            foreach (INavBarGroup group in MigrationDialogViewModel.MigrationViewModel.Groups)
                _navigatableViews.NavBarManager.NavigationGroups.Add(group);
            foreach (INavBarItem item in MigrationDialogViewModel.MigrationViewModel.Items)
                _navigatableViews.NavBarManager.NavigationItems.Add(item);
            _navigatableViews.NavBarManager.ResumeBind(true);

            // Views are added in the same order as Pages, so view index i shows page i; the
            // ActiveViewIndex binding below depends on that match.
            foreach (PageViewModel page in MigrationDialogViewModel.MigrationViewModel.Pages)
                _navigatableViews.ViewCollection.Views.Add(CreateView(page));

            // The nav bar Value is kept in step with ActiveItemIndex in both directions, and each
            // item's Value is its position in Items.
            ControlBindings.AddNotifyPropertyChangedBinding(_navigatableViews.NavBarManager, x => x.Value, MigrationDialogViewModel.MigrationViewModel, x => x.ActiveItemIndex, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);

            ControlBindings.AddBinding(_navigatableViews.ViewCollection, x => x.ActiveViewIndex, MigrationDialogViewModel.MigrationViewModel, x => x.ActivePageIndex, DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddCommandBinding(_okButton, MigrationDialogViewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancelButton, MigrationDialogViewModel.CancelCommand);
        }

        private void MigrationView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Groups and items are emptied, so a later binding starts from an empty nav bar
            // instead of adding duplicates.
            _navigatableViews.NavBarManager.SuspendBind();
            _navigatableViews.NavBarManager.NavigationGroups.Clear();
            _navigatableViews.NavBarManager.NavigationItems.Clear();
            _navigatableViews.NavBarManager.ResumeBind(false);

            ControlBindings.Clear();
        }

        /// <summary>
        /// The components container from InitializeComponent is disposed only on an explicit
        /// dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region IDialogView implementation

        public Infrastructure.Bindings.IDialogViewModel DialogViewModel { get { return MigrationDialogViewModel; } }
        /// <summary>
        /// OK and Cancel act through the command bindings made in the binding handler, not through
        /// these properties.
        /// </summary>
        public IButtonControl AcceptButton { get { return null; } }
        public IButtonControl CancelButton { get { return null; } }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Panel holds the page views, _line separates them from the footer, and _bottomPanel holds
        /// a table with the left command panel in column 0 and OK and Cancel in column 1. Sizes,
        /// docking and texts come from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationView));
            this.Panel = new System.Windows.Forms.Panel();
            this._navigatableViews = new Garvanex.Views.NavigatableViewsControl();
            this._bottomPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._okButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancelButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._commandPanel = new System.Windows.Forms.Panel();
            this.LeftCommandPanel = new System.Windows.Forms.Panel();
            this._line = new Garvanex.Controls.UserControls.GarvanexLine();
            this.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).BeginInit();
            this._bottomPanel.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this._commandPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this._navigatableViews);
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.Name = "Panel";
            // 
            // _navigatableViews
            // 
            this._navigatableViews.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_navigatableViews.Appearance.BackColor")));
            this._navigatableViews.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._navigatableViews, "_navigatableViews");
            this._navigatableViews.LookAndFeel.SkinName = "GARVANEX Default";
            this._navigatableViews.LookAndFeel.UseDefaultLookAndFeel = false;
            this._navigatableViews.Name = "_navigatableViews";
            // 
            // _bottomPanel
            // 
            resources.ApplyResources(this._bottomPanel, "_bottomPanel");
            this._bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._bottomPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._bottomPanel.Controls.Add(this._bottomTableLayout);
            this._bottomPanel.Name = "_bottomPanel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(this._bottomTableLayout, "_bottomTableLayout");
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 0);
            this._bottomTableLayout.Controls.Add(this._commandPanel, 0, 0);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._okButton);
            this.RightCommandPanel.Controls.Add(this._cancelButton);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonDefaultStyle;
            this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._okButton.Name = "_okButton";
            this._okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonDefaultStyle;
            this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _commandPanel
            // 
            resources.ApplyResources(this._commandPanel, "_commandPanel");
            this._commandPanel.Controls.Add(this.LeftCommandPanel);
            this._commandPanel.Name = "_commandPanel";
            // 
            // LeftCommandPanel
            // 
            resources.ApplyResources(this.LeftCommandPanel, "LeftCommandPanel");
            this.LeftCommandPanel.BackColor = System.Drawing.Color.Transparent;
            this.LeftCommandPanel.Name = "LeftCommandPanel";
            // 
            // _line
            // 
            resources.ApplyResources(this._line, "_line");
            this._line.LineWidth = 1;
            this._line.Name = "_line";
            this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // MultipPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Panel);
            this.Controls.Add(this._line);
            this.Controls.Add(this._bottomPanel);
            this.Name = "MultipPageView";
            this.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).EndInit();
            this._bottomPanel.ResumeLayout(false);
            this._bottomPanel.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this._commandPanel.ResumeLayout(false);
            this._commandPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
