/*
 * Hosts a dialog whose pages sit behind a navigation bar, with OK, Cancel and an optional Apply
 * button in a footer. When a view model arrives, the ViewModelChanged handler makes sure each page
 * type has a ViewInfo, creates the page views and hands their view models to the object view
 * model. The ViewModelBinding handler then builds one nav group with one item per page, binds the
 * nav bar selection to the active page and the buttons to commands, and selects the first page the
 * view model shows. Unbinding detaches these handlers and clears the bindings. ViewInfos and
 * _navBarItems, both keyed by PageViewType, are the state all these handlers share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// Subclasses supply page settings either by filling ViewInfos or by overriding
    /// GetDefaultViewInfo.
    /// </summary>
    public class BaseObjectView : Controls.Controls.GarvanexXtraView, IDialogView
    {
        /// <summary>
        /// Only the Default key is ever used, and the dictionary is cleared on each binding.
        /// </summary>
        private readonly IDictionary<PageGroupType, NavBarGroupViewModel> _navBarGroups = new Dictionary<PageGroupType, NavBarGroupViewModel>();
        /// <summary>
        /// Filled during binding, where assignment by key replaces an item left from an earlier
        /// binding; PageViewModelInfo_PropertyChanged looks items up here.
        /// </summary>
        private readonly IDictionary<PageViewType, NavBarItemViewModel> _navBarItems = new Dictionary<PageViewType, NavBarItemViewModel>();
        /// <summary>
        /// Every page type listed by the view model needs an entry here, or a non-null result from
        /// an overridden GetDefaultViewInfo, because CreateView is called on it right after the
        /// lookup.
        /// </summary>
        protected readonly Dictionary<PageViewType, ViewInfo> ViewInfos = new Dictionary<PageViewType, ViewInfo>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public BaseObjectView()
        {
            InitializeComponent();

            _ok.Text = Resources.GarvanexObjectView_OkButtonText;
            _cancel.Text = Resources.GarvanexObjectView_CancelButtonText;
            _apply.Text = Resources.GarvanexObjectView_ApplyButtonText;
            // With the overflow button and panel, the splitter and the footer groups hidden, the
            // pane shows only the plain list of page items.
            _navigatableViewsControl.Navigator.OptionsNavPane.ShowOverflowButton = false;
            _navigatableViewsControl.Navigator.OptionsNavPane.ShowOverflowPanel = false;
            _navigatableViewsControl.Navigator.OptionsNavPane.ShowSplitter = false;
            _navigatableViewsControl.NavBarManager.ShowGroupsInFooter = false;

            ViewModelChanged += GarvanexObjectView_ViewModelChanged;
            ViewModelBinding += GarvanexObjectView_ViewModelBinding;
            ViewModelUnbinding += GarvanexObjectView_ViewModelUnbinding;
        }

        /// <summary>
        /// Обработчик события, возникающего при удалении видомодели
        /// </summary>
        private void GarvanexObjectView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // These unsubscriptions mirror the ones made at the end of binding, so re-binding does
            // not attach the handlers twice.
            foreach (var viewModelInfo in GarvanexObjectViewModel.PageViewModelInfos.Values)
                viewModelInfo.PropertyChanged -= PageViewModelInfo_PropertyChanged;

            GarvanexObjectViewModel.ActiveViewChanged -= ViewModel_ActiveViewChanged;
            ControlBindings.Clear();
        }

        /// <summary>
        /// Обработчик события, возникающего при установлении видомодели
        /// </summary>
        private void GarvanexObjectView_ViewModelBinding(object sender, EventArgs e)
        {
            // Items are added while binding is suspended, and ResumeBind applies them in one
            // batch.
            _navigatableViewsControl.NavBarManager.SuspendBind();
            _navBarGroups.Clear();
            _navBarGroups.Add(PageGroupType.Default, new NavBarGroupViewModel { Text = GarvanexObjectViewModel.GetDisplayName() });
            _navigatableViewsControl.NavBarManager.NavigationGroups.Add(_navBarGroups[PageGroupType.Default]);
            foreach (var viewModelInfo in GarvanexObjectViewModel.PageViewModelInfos.Values)
            {
                // Throws KeyNotFoundException if no ViewInfo exists for this page type.
                var viewInfo = ViewInfos[viewModelInfo.PageViewType];
                _navigatableViewsControl.ViewCollection.Views.Add(viewInfo.View);
                // Value holds the PageViewType, which lets the nav bar's selected value map back
                // to a page in the binding below and in the first-item lookup.
                var item = _navBarItems[viewModelInfo.PageViewType] = new NavBarItemViewModel()
                                                                      {
                                                                          Value = viewModelInfo.PageViewType,
                                                                          Image = viewInfo.Image,
                                                                          Text = viewInfo.Text,
                                                                          Group = _navBarGroups[PageGroupType.Default],
                                                                          IsVisible = true,
                                                                          IsEnabled = true
                                                                      };
                _navigatableViewsControl.NavBarManager.NavigationItems.Add(item);
            }

            _navigatableViewsControl.NavBarManager.ResumeBind(true);

            // Handlers are attached only after all items exist, since
            // PageViewModelInfo_PropertyChanged indexes _navBarItems.
            foreach (var viewModelInfo in GarvanexObjectViewModel.PageViewModelInfos.Values)
                viewModelInfo.PropertyChanged += PageViewModelInfo_PropertyChanged;
            GarvanexObjectViewModel.ActiveViewChanged += ViewModel_ActiveViewChanged;

            // Ties NavBarManager.Value to ActiveViewType, so choosing a nav item and changing the
            // active page stay in step; ViewModel_ActiveViewChanged then shows the view.
            ControlBindings.AddNotifyPropertyChangedBinding(_navigatableViewsControl.NavBarManager, x => x.Value,
                                                            GarvanexObjectViewModel, x => x.ActiveViewType);


            {
                // After each command binding updates a button, the callback repaints it at once.
                var okBinding = ControlBindings.AddCommandBinding(_ok, GarvanexObjectViewModel.OkCommand, BindingOptions.OnPropertyChanged);
                okBinding.RegisterCallback(UpdateControl);
            }

            {
                var cancelBinding = ControlBindings.AddCommandBinding(_cancel, GarvanexObjectViewModel.CancelCommand, BindingOptions.OnPropertyChanged);
                cancelBinding.RegisterCallback(UpdateControl);
            }

            {
                // Apply is optional: a null ApplyCommand hides the button and leaves it unbound.
                if (GarvanexObjectViewModel.ApplyCommand != null)
                {
                    _apply.Visible = true;
                    var applyBinding = ControlBindings.AddCommandBinding(_apply, GarvanexObjectViewModel.ApplyCommand, BindingOptions.OnPropertyChanged);
                    applyBinding.RegisterCallback(UpdateControl);
                }
                else _apply.Visible = false;
            }

            {
                // Выделяет первый доступный элемент навигации
                var firstItem = _navigatableViewsControl.NavBarManager.NavigationItems.FirstOrDefault(x => x.IsEnabled && x.IsVisible && GarvanexObjectViewModel.PageViewModelInfos[(PageViewType)x.Value].IsVisible);
                // Every item was just added visible and enabled, so this picks the first page the
                // view model shows (an object loaded before binding may hide the first pages);
                // with no such page nothing is selected or activated.
                if (firstItem != null)
                {
                    // Selection and activation are both set directly here, so the first page shows
                    // without waiting for ActiveViewChanged.
                    _navigatableViewsControl.NavBarManager.SelectedItem = firstItem;
                    var view = ViewInfos[(PageViewType) firstItem.Value].View;
                    _navigatableViewsControl.ViewCollection.ActivateView(view);
                }
            }

            // Validation errors of the view model are shown through this view.
            ControlBindings.Register(new Controls.Helpers.ValidationErrorUiInformer(this) { DataSource = ViewModel });
        }

        /// <summary>
        /// Runs before pages can be bound: it creates views and gives the view model its page view
        /// models.
        /// </summary>
        private void GarvanexObjectView_ViewModelChanged(object sender, EventArgs e)
        {
            foreach (var viewType in GarvanexObjectViewModel.PageViewModelInfos.Keys)
            {
                // Entries already placed by a subclass win over the default.
                if (!ViewInfos.ContainsKey(viewType))
                    ViewInfos[viewType] = GetDefaultViewInfo(viewType);
                var viewInfo = ViewInfos[viewType];
                // Called on every view model change for each listed page.
                viewInfo.CreateView();
            }

            // Only pages whose view was created are passed on, each mapped to its view's view
            // model; the cast yields null for a view model that is not an IGarvanexPageViewModel.
            GarvanexObjectViewModel.InitializePages(ViewInfos.Where(x => x.Value.View != null).ToDictionary(x => x.Key, x => x.Value.View.ViewModel as IGarvanexPageViewModel));
        }

        /// <summary>
        /// The cast throws if ViewModel does not implement IGarvanexObjectViewModel.
        /// </summary>
        public IGarvanexObjectViewModel GarvanexObjectViewModel { get { return (IGarvanexObjectViewModel)ViewModel; } }

        /// <summary>
        /// The dialog host reaches the object view model through this interface member.
        /// </summary>
        IDialogViewModel IDialogView.DialogViewModel { get { return GarvanexObjectViewModel; } }

        /// <summary>
        /// Returns null, so no accept button is exposed through the interface; OK works only
        /// through its command binding.
        /// </summary>
        IButtonControl IDialogView.AcceptButton { get { return null; } }

        IButtonControl IDialogView.CancelButton { get { return null; } }

        /// <summary>
        /// Настройки контрола полей объекта
        /// </summary>
        protected virtual ViewInfo GetDefaultViewInfo(PageViewType viewType) { return null; }

        /// <summary>
        /// Any property change on a page info refreshes all three item properties at once, not only
        /// the one that changed.
        /// </summary>
        private void PageViewModelInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModelInfo = (PageViewModelInfo) sender;

            _navBarItems[viewModelInfo.PageViewType].IsVisible = viewModelInfo.IsVisible;
            _navBarItems[viewModelInfo.PageViewType].IsEnabled = viewModelInfo.IsEnabled;
            // A changed page shows its base caption put through the ChangedCaptionFormat resource;
            // an unchanged page shows the plain caption from ViewInfos.
            _navBarItems[viewModelInfo.PageViewType].Text = viewModelInfo.IsChanged
                                                                ? string.Format(Garvanex.Properties.Resources.Strings_ChangedCaptionFormat, ViewInfos[viewModelInfo.PageViewType].Text)
                                                                : ViewInfos[viewModelInfo.PageViewType].Text;
        }

        /// <summary>
        /// Control.Update repaints invalidated areas synchronously, so a button reflects its new
        /// state immediately.
        /// </summary>
        private static void UpdateControl(object o)
        {
            ((Control)o).Update();
        }

        /// <summary>
        /// Обработчик события, возникающего при смене активной страницы
        /// </summary>
        private void ViewModel_ActiveViewChanged(object sender, PageViewChangedEventArgs e)
        {
            // Throws if the page type has no ViewInfo; a page whose view was never created leaves
            // View null.
            var view = ViewInfos[e.PageViewType].View;
            _navigatableViewsControl.ViewCollection.ActivateView(view);
            // Hands the page view model back to whoever raised the event, or null when the page
            // has no view.
            e.ViewModel = view?.ViewModel;
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container before the base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private Garvanex.Views.NavigatableViewsControl _navigatableViewsControl;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected Controls.Controls.GarvanexSimpleButton _apply;
        protected Controls.Controls.GarvanexSimpleButton _ok;
        protected Controls.Controls.GarvanexSimpleButton _cancel;
        protected internal Panel _commandPanel;
        protected internal Panel LeftCommandPanel;

        /// <summary>
        /// The footer's table layout holds the left command panel in column 0 and the right panel
        /// with Apply, OK and Cancel in column 1, both in row 1. Size and position come from the
        /// localized resources, and the navigation control takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garvanex.Shell.Views.DetailViews.BaseObjectView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._apply = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._commandPanel = new System.Windows.Forms.Panel();
            this.LeftCommandPanel = new System.Windows.Forms.Panel();
            this._navigatableViewsControl = new Garvanex.Views.NavigatableViewsControl();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this._commandPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this._bottomTableLayout);
            this._footer.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(this._bottomTableLayout, "_bottomTableLayout");
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 1);
            this._bottomTableLayout.Controls.Add(this._commandPanel, 0, 1);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._apply);
            this.RightCommandPanel.Controls.Add(this._ok);
            this.RightCommandPanel.Controls.Add(this._cancel);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GroupControl;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _apply
            // 
            resources.ApplyResources(this._apply, "_apply");
            this._apply.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            this._apply.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ButtonPrimary;
            this._apply.Name = "_apply";
            this._apply.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _ok
            // 
            resources.ApplyResources(this._ok, "_ok");
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ButtonPrimary;
            this._ok.Name = "_ok";
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ButtonPrimary;
            this._cancel.Name = "_cancel";
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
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
            // _navigatableViewsControl
            // 
            resources.ApplyResources(this._navigatableViewsControl, "_navigatableViewsControl");
            this._navigatableViewsControl.IsNavigatorTopBorderVisible = true;
            this._navigatableViewsControl.LookAndFeel.SkinName = "GARVANEX Default";
            this._navigatableViewsControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this._navigatableViewsControl.Name = "_navigatableViewsControl";
            // 
            // BaseObjectView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._navigatableViewsControl);
            this.Controls.Add(this._footer);
            this.Name = "BaseObjectView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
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
