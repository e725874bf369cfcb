/*
 * Builds a dialog from a MultiPageDialogViewModel: a navigation pane with a view area fills the
 * body, and a 40-pixel footer holds OK, Cancel and Apply on the right. When a view model is bound,
 * its page groups and items go into the nav bar, and one view per page is created from the page's
 * ViewAttribute. The nav bar value and the active view index are bound to the page model's
 * ActiveItemIndex and ActivePageIndex. The footer buttons are bound to the dialog's commands
 * whether or not there is a page model. Unbinding empties the nav bar and clears the bindings.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Views;

namespace Garvanex.Shell.Views
{
    /// <summary>
    /// Dialog view of a MultiPageDialogViewModel: the pages' navigation bar and views, and OK, Cancel
    /// and Apply in the footer. Each page view comes from the ViewAttribute of its page view model.
    /// </summary>
    public class MultiDetailPageView : GarvanexXtraView, IDialogView
    {
        private IContainer components;
        protected NavigatableViewsControl _navigatableViews;
        protected Panel Panel;
        private Panel _bottomPanel;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _okButton;
        protected GarvanexSimpleButton _cancelButton;
        protected GarvanexSimpleButton _applyButton;
        protected internal Panel LeftCommandPanel;

        public MultiDetailPageView()
        {
            InitializeComponent();

            _okButton.Text = "OK";
            _cancelButton.Text = "Cancel";
            _applyButton.Text = "Apply";

            _navigatableViews.Navigator.OptionsNavPane.ShowOverflowButton = false;
            _navigatableViews.Navigator.OptionsNavPane.ShowOverflowPanel = false;
            _navigatableViews.Navigator.OptionsNavPane.ShowSplitter = false;
            _navigatableViews.NavBarManager.ShowGroupsInFooter = false;

            // The view model is not known when the constructor runs, so all setup that depends on
            // it happens in these handlers.
            ViewModelBinding += MultiDetailPageView_ViewModelBinding;
            ViewModelUnbinding += MultiDetailPageView_ViewModelUnbinding;
        }

        protected MultiPageDialogViewModel MultiPageDialogViewModel
        {
            // Throws InvalidCastException if ViewModel holds any other type.
            get { return (MultiPageDialogViewModel)ViewModel; }
        }

        /// <summary>
        /// The view named by the first ViewAttribute of the page view model's class.
        /// </summary>
        protected virtual IView CreateView(object viewModel)
        {
            // If the class has several ViewAttributes, the first one returned is used.
            var attribute = viewModel.GetClassAttributes<ViewAttribute>(false).FirstOrDefault() as ViewAttribute;
            if (attribute == null)
            {
                throw new InvalidOperationException(string.Format("No view for {0}", viewModel.GetType()));
            }

            // The view type needs a public parameterless constructor, because
            // Activator.CreateInstance is called without arguments.
            var view = (IView)Activator.CreateInstance(attribute.ViewType);
            view.ViewModel = viewModel;
            return view;
        }

        private void MultiDetailPageView_ViewModelBinding(object sender, EventArgs e)
        {
            var pages = MultiPageDialogViewModel.MultiPageViewModel;
            // With no page model, only the footer commands are bound.
            if (pages != null)
            {
                _navigatableViews.NavBarManager.SuspendBind();
                foreach (INavBarGroup group in pages.Groups)
                    _navigatableViews.NavBarManager.NavigationGroups.Add(group);
                foreach (INavBarItem item in pages.Items)
                    _navigatableViews.NavBarManager.NavigationItems.Add(item);
                _navigatableViews.NavBarManager.ResumeBind(true);

                // Views are added in page order, so a view's index is its page's index.
                foreach (PageViewModel page in pages.Pages)
                    _navigatableViews.ViewCollection.Views.Add(CreateView(page));

                // The nav bar's Value follows ActiveItemIndex, and the view collection's
                // ActiveViewIndex follows ActivePageIndex; because views were added in page order,
                // each index picks the matching view.
                ControlBindings.AddNotifyPropertyChangedBinding(_navigatableViews.NavBarManager, x => x.Value, pages, x => x.ActiveItemIndex, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);
                ControlBindings.AddBinding(_navigatableViews.ViewCollection, x => x.ActiveViewIndex, pages, x => x.ActivePageIndex, DataSourceUpdateMode.OnPropertyChanged);
                // Shows the page model's validation errors on this view.
                ControlBindings.Register(new Garvanex.Controls.Helpers.ValidationErrorUiInformer(this) { DataSource = pages });
            }

            ControlBindings.AddCommandBinding(_okButton, MultiPageDialogViewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancelButton, MultiPageDialogViewModel.CancelCommand);
            ControlBindings.AddCommandBinding(_applyButton, MultiPageDialogViewModel.ApplyCommand);
        }

        private void MultiDetailPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Groups and items are cleared so that a later binding, which adds them again, does
            // not duplicate them.
            _navigatableViews.NavBarManager.SuspendBind();
            _navigatableViews.NavBarManager.NavigationGroups.Clear();
            _navigatableViews.NavBarManager.NavigationItems.Clear();
            _navigatableViews.NavBarManager.ResumeBind(false);

            // Removes the bindings made in the binding handler, including the command bindings.
            ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region IDialogView

        public IDialogViewModel DialogViewModel
        {
            get { return MultiPageDialogViewModel; }
        }

        /// <summary>
        /// OK acts through its command binding only; Esc clicks Cancel.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        #endregion

        /// <summary>
        /// Panel is added before _bottomPanel, and WinForms docks the last-added control first, so
        /// the footer takes the bottom and Panel fills the rest; in the footer, RightCommandPanel
        /// docks right first and LeftCommandPanel fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Panel = new Panel();
            _navigatableViews = new NavigatableViewsControl();
            _bottomPanel = new Panel();
            RightCommandPanel = new GarvanexFlowLayoutPanel();
            _applyButton = new GarvanexSimpleButton();
            _okButton = new GarvanexSimpleButton();
            _cancelButton = new GarvanexSimpleButton();
            LeftCommandPanel = new Panel();
            Panel.SuspendLayout();
            _bottomPanel.SuspendLayout();
            RightCommandPanel.SuspendLayout();
            SuspendLayout();

            _navigatableViews.Dock = DockStyle.Fill;
            _navigatableViews.Name = "_navigatableViews";

            Panel.Controls.Add(_navigatableViews);
            Panel.Dock = DockStyle.Fill;
            Panel.Name = "Panel";

            _okButton.Name = "_okButton";
            _cancelButton.Name = "_cancelButton";
            _applyButton.Name = "_applyButton";

            RightCommandPanel.Controls.Add(_okButton);
            RightCommandPanel.Controls.Add(_cancelButton);
            RightCommandPanel.Controls.Add(_applyButton);
            RightCommandPanel.AutoSize = true;
            RightCommandPanel.WrapContents = false;
            RightCommandPanel.Dock = DockStyle.Right;
            RightCommandPanel.Name = "RightCommandPanel";

            LeftCommandPanel.Dock = DockStyle.Fill;
            LeftCommandPanel.Name = "LeftCommandPanel";

            _bottomPanel.Controls.Add(LeftCommandPanel);
            _bottomPanel.Controls.Add(RightCommandPanel);
            _bottomPanel.Dock = DockStyle.Bottom;
            _bottomPanel.Height = 40;
            _bottomPanel.Name = "_bottomPanel";

            Controls.Add(Panel);
            Controls.Add(_bottomPanel);
            Name = "MultiDetailPageView";
            Size = new System.Drawing.Size(640, 480);

            RightCommandPanel.ResumeLayout(false);
            RightCommandPanel.PerformLayout();
            _bottomPanel.ResumeLayout(false);
            _bottomPanel.PerformLayout();
            Panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
