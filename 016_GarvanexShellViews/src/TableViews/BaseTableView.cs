/*
 * Shows a view model's table items in a DevExpress grid, with a toolbar of action buttons above it
 * and a row of filter buttons below it. The constructor builds the controls and the column binder
 * once. The ViewModelBinding handler subscribes to the view model's events, points the grid at its
 * Items and builds buttons from its Filters and Actions. The ViewModelUnbinding handler undoes
 * that work, so the view can be bound to another view model later. The IsUpdating flag drives a
 * progress panel through two timers, and a banner covers the grid rows while the view model is
 * disabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities.Controls;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Shell.Views.TableViews
{
	/// <summary>
	/// A generic user control to display a list of table items in a <see cref="GarvanexGridView"/>.
	/// </summary>
	public class BaseTableView<T> : GarvanexXtraView, IInputEventPerformer where T : class, ITableItem
	{
		/// <summary>
		/// One-shot delay of 100 ms after IsUpdating turns true. The progress panel appears only if
		/// the update is still running when it ticks, so quick updates never flash the panel.
		/// </summary>
		private readonly Timer _loadingTimer;
		/// <summary>
		/// Runs while the progress panel is shown and checks every 400 ms whether the update has
		/// ended. Example: an update starts at 0 ms, the panel appears at 100 ms and the update
		/// ends at 150 ms; the panel stays until the tick at 500 ms.
		/// </summary>
		private readonly Timer _showTimer;
		/// <summary>
		/// One handler per grouped drop-down button built during binding; each is disposed on
		/// unbinding.
		/// </summary>
		private readonly List<UserActionGroupHandler> _userActionGroupHandlers = new List<UserActionGroupHandler>();
		/// <summary>
		/// Holds the column definitions; it also supplies the per-column text delegates used for
		/// searching.
		/// </summary>
		protected readonly GridViewBinder<T> GridViewBinder;
		[UsedImplicitly]
		protected readonly GridViewHandler GridViewHandler;
		/// <summary>
		/// Created by BannerDelegate and cast to Control, so the delegate must return a Control.
		/// </summary>
		private IView _banner;
		private GarvanexDropDownButtonControl _createDropDownButton;
		private DXPopupMenu _dxCreatePopupMenu;
		/// <summary>
		/// True once the columns have been best-fitted for the current data; the view model's
		/// ResetAutoFit event sets it back to false.
		/// </summary>
		private bool _isAutoFit;
		/// <summary>
		/// Latest IsUpdating state as seen by ShowProgress and HideProgress; both timer handlers
		/// read it to decide whether to show or hide the panel.
		/// </summary>
		private bool _isUpdating;
		private bool _autoHideActions;

		private IContainer components;
		private GarvanexProgressPanel _progressPanel;
		private GarvanexPanel _panel;
		protected GarvanexGridControl _grid;
		protected GarvanexGridView _gridView;
		protected GarvanexFlowLayoutPanel _commandFlowLayoutPanel;
		protected GarvanexFlowLayoutPanel _filterFlowLayoutPanel;
		private GarvanexLine _bottomLine;
		private GarvanexLine _headerLine;

		/// <summary>
		/// Initializes a new <see cref="BaseTableView{T}"/> instance.
		/// </summary>
		public BaseTableView()
		{
			// Must run first, because every control field used below is created inside it.
			InitializeComponent();

			_gridView.DefaultUi();
			// GridViewBinder binds the grid's gridview and datasource for adding columns to the grid.
			// Rows are created for each ITableItem instance. The row visibility is taken from the item's IsVisible property.
			GridViewBinder = new GridViewBinder<T>(_gridView);
			GridViewBinder.SetRowVisibility(x => ((ITableItem)x).IsVisible)
				// Adds a dummy column that will expand to fill the remaining grid width.
				.AddColumn(c => c.NewFillerColumn(0, "_dummy")
				.Do(x =>
				{
					// The dummy column is ignored when printing.
					x.GridColumn.OptionsColumn.Printable = DefaultBoolean.False;
				}));

			// Overrides the MultiSelect = true set in InitializeComponent, so only one row can be
			// selected.
			_gridView.MultiSelect(false).Readonly();

			GridViewHandler = new GridViewHandler(_gridView);
			_filterFlowLayoutPanel.BackColor = UiGlobals.FooterBackColor;

			// Tick handlers are attached only while a view model is bound, so the timers do
			// nothing before binding.
			_loadingTimer = new Timer { Interval = 100 };
			_showTimer = new Timer { Interval = 400 };

			// Handle the resize event to ensure that the progress panel and the banner are
			// positioned correctly.
			Resize += Parent_Resize;
			_grid.Invalidated += _grid_Invalidated;
			_progressPanel.Caption = Resources.TableView_Progress_Caption;
			_progressPanel.Description = Resources.TableView_Progress_Description;

			ViewModelBinding += TableView_ViewModelBinding;
			ViewModelUnbinding += TableView_ViewModelUnbinding;
		}

		/// <summary>
		/// Restores the <see cref="GarvanexGridView"/> and the view back to the default state.
		/// </summary>
		private void TableView_ViewModelUnbinding(object sender, EventArgs e)
		{
			// Each subscription made in TableView_ViewModelBinding is removed here. Without this,
			// a later binding would add duplicate handlers, and the old view model would keep
			// calling into this view.
			_gridView.RowStyle -= Handle_StatusItem;
			_gridView.RowDoubleClicked -= GridViewManagerRowDoubleClicked;
			_showTimer.Tick -= _showTimer_Tick;
			_loadingTimer.Tick -= _loadingTimer_Tick;

			TableViewModel.Searching -= TableViewModel_Searching;
			TableViewModel.FilterChanged -= ViewModel_FilterChanged;
			TableViewModel.ResetAutoFit -= TableViewModel_ResetAutoFit;
			TableViewModel.Items.ListChanged -= Items_ListChanged;
			TableViewModel.Filters.CollectionChanged -= Filters_CollectionChanged;
			TableViewModel.Actions.CollectionChanged -= Actions_CollectionChanged;
			TableViewModel.ExportToCsv -= TableViewModel_ExportToCsv;

			// The datasources are cleared before the buttons bound to the old view model are
			// disposed.
			_grid.DataSource = null;
			GridViewHandler.DataSource = null;

			// Dispose the filter buttons
			foreach(var button in _filterFlowLayoutPanel.Controls.OfType<Control>().ToList())
			{
				// Disposing a control removes it from the panel, which is why the loop walks a
				// copy made by ToList.
				button.Dispose();
			}

			foreach(var button in _commandFlowLayoutPanel.Controls.OfType<Control>().ToList())
			{
				button.Dispose();
			}

			// The drop-down was one of the command panel's controls disposed just above, so only
			// its click handler and the reference remain to clear.
			if(_createDropDownButton != null)
			{
				_createDropDownButton.DropDown.Click -= createDropDownButton_ShowDropDownControl;
				// This _createDropDownButton was in the cfl. This disposed it.
				_createDropDownButton = null;
			}

			foreach(var handler in _userActionGroupHandlers)
			{
				handler.Dispose();
			}

			// Drops every binding added during binding, including the popup menu registered with
			// ControlBindings.
			ControlBindings.Clear();

			HideBanner();
		}

		/// <summary>
		/// Sets the <see cref="GarvanexGridView"/> to work with the view model.
		/// </summary>
		private void TableView_ViewModelBinding(object sender, EventArgs e)
		{
			_gridView.CapitalizeColumnCaptions();
			_gridView.RowStyle += Handle_StatusItem;
			_gridView.RowDoubleClicked += GridViewManagerRowDoubleClicked;
			_showTimer.Tick += _showTimer_Tick;
			_loadingTimer.Tick += _loadingTimer_Tick;

			// True arms the delay timer through ShowProgress; false goes through HideProgress,
			// which may defer hiding to the show timer.
			ControlBindings.AddActionBinding(this, TableViewModel, x => x.IsUpdating, (view, model) =>
			{
				if(model.IsUpdating)
				{
					ShowProgress();
				}
				else
				{
					HideProgress();
				}
			});

			// Handle view model events
			TableViewModel.Searching += TableViewModel_Searching;
			TableViewModel.FilterChanged += ViewModel_FilterChanged;
			TableViewModel.ResetAutoFit += TableViewModel_ResetAutoFit;
			TableViewModel.Items.ListChanged += Items_ListChanged;
			TableViewModel.Filters.CollectionChanged += Filters_CollectionChanged;
			TableViewModel.Actions.CollectionChanged += Actions_CollectionChanged;
			TableViewModel.ExportToCsv += TableViewModel_ExportToCsv;

			// The view doesn't know what the view model contains
			GridViewHandler.DataSource = TableViewModel;

			// Point the grid's datasource to the view model's items.
			_grid.DataSource = TableViewModel.Items;

			// Adds a button to the view for each filter that the view model contains.
			foreach(var item in TableViewModel.Filters)
			{
				var filter = item;

				var button = new GarvanexCheckButton
				{
					GarvanexControlProperties = {ControlStyle = ControlStyleKind.FilterButton},
					AllowFocus = true,
					AutoSize = true
				}.ApplyControlStyle().ScaleToContainer(this);

				ControlBindings.AddOneWayBinding(button, c => c.Text, filter, x => x.Text);
				ControlBindings.AddOneWayBinding(button, c => c.Enabled, filter, x => x.IsEnabled);
				// Two-way binding: checking the button sets filter.IsActive at once, and a change
				// to IsActive updates Checked.
				ControlBindings.AddBinding(button, c => c.Checked, filter, x => x.IsActive,
					DataSourceUpdateMode.OnPropertyChanged);

				_filterFlowLayoutPanel.Controls.Add(button);
			}

			// Add clear filter button.
			var clearFilterButton = new GarvanexSimpleButton
			{
				AllowFocus = true,
				Image = Images.icon_16_reset,
				ImageLocation = ImageLocation.MiddleRight,
				Visible = false,
				GarvanexControlProperties = {ControlStyle = ControlStyleKind.FilterButton},
				AutoSize = true
			}.ApplyControlStyle().ScaleToContainer(this);

			// The clear-filter button takes both its text and its click behavior from
			// ClearAllFiltersCommand.
			ControlBindings.AddOneWayBinding(clearFilterButton, c => c.Text, TableViewModel.ClearAllFiltersCommand, x => x.Text);
			ControlBindings.AddCommandBinding(clearFilterButton, TableViewModel.ClearAllFiltersCommand);

			_filterFlowLayoutPanel.Controls.Add(clearFilterButton);

			// Add create buttons
			var createCommands = TableViewModel.Actions.Where(x => x.ActionType == UserActionType.Create).ToList();
			// All Create actions share one drop-down button. The main part runs the default
			// action, which is the first one marked IsDefault or else the first one, and the arrow
			// shows only when there are two or more. Example: with three Create actions and the
			// second marked default, the button runs the second and the menu lists the first and
			// third.
			if(createCommands.Count > 0)
			{
				var defaultAction = createCommands.FirstOrDefault(x => x.IsDefault) ?? createCommands.First();

				_createDropDownButton = new GarvanexDropDownButtonControl
				{
					AllowFocus = true,
					Image = Images.icon_16_add,
					Button =
					{
						Text = defaultAction.Text,
						GarvanexControlProperties =
						{
							UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Dark,
							ControlStyle = ControlStyleKind.CreateButton
						}
					},
					DropDown = {Visible = createCommands.Count > 1},
					GarvanexControlProperties = {ControlStyle = ControlStyleKind.UserActionDropDown}
				}.ApplyControlStyle().ScaleToContainer(this);

				_commandFlowLayoutPanel.Controls.Add(_createDropDownButton);

				// Bind the button to the default action.
				ControlBindings.AddBinding(_createDropDownButton.Button, x => x.Text, defaultAction, x => x.Text,
					DataSourceUpdateMode.OnPropertyChanged);
				ControlBindings.AddCommandBinding(_createDropDownButton.Button, defaultAction, BindingOptions.Enabled);

				// The default action is left out because the main button already runs it.
				InitializeCreatePopupMenu(createCommands.Where(x => !Equals(x, defaultAction)));
				_createDropDownButton.DropDown.Click += createDropDownButton_ShowDropDownControl;
			}

			// Add edit button
			var editAction = TableViewModel.Actions.SingleOrDefault(x => x.ActionType == UserActionType.Edit);
			// SingleOrDefault throws if the view model holds more than one Edit action, and the
			// same rule applies to Delete and ClearSelection below.
			if(editAction != null)
			{
				var editButton = new GarvanexSimpleButton
				{
					AllowFocus = true,
					Visible = true,
					GarvanexControlProperties = {ControlStyle = ControlStyleKind.EditButton},
					AutoSize = true
				}.ApplyControlStyle().ScaleToContainer(this);

				ControlBindings.AddBinding(editButton, x => x.Text, editAction, x => x.Text, DataSourceUpdateMode.OnPropertyChanged);
				ControlBindings.AddCommandBinding(editButton, editAction, BindingOptions.Enabled);

				_commandFlowLayoutPanel.Controls.Add(editButton);
			}

			// Add other button(s)
			var otherAction = TableViewModel.Actions.Where(x => x.ActionType == UserActionType.Other).ToList();

			// Create DropDownList
			var groups = otherAction.Select(x => x.Group).Distinct().ToList();
			// Negative Group values are never grouped. A group with two or more actions becomes
			// one drop-down button, and its actions are removed from otherAction so they are not
			// added again as plain buttons. Example: groups -1, -1, 2, 2, 3 give one drop-down for
			// group 2 and three plain buttons.
			foreach(var group in groups.Where(x => x >= 0).ToList())
			{
				var actionsInGroup = otherAction.Where(x => x.Group == group).ToList();
				if(actionsInGroup.Count > 1)
				{
					var dropDownButton = new GarvanexDropDownButton
					{
						GarvanexControlProperties =
						{
							ControlStyle = ControlStyleKind.Generic,
							UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Dark
						},
						AllowFocus = true,
						Image = null,
						AutoSize = true
					}.ApplyControlStyle().ScaleToContainer(this);
					_commandFlowLayoutPanel.Controls.Add(dropDownButton);

					var handler = new UserActionGroupHandler(ControlBindings, dropDownButton, actionsInGroup);
					_userActionGroupHandlers.Add(handler);

					foreach(var action in actionsInGroup)
					{
						otherAction.Remove(action);
					}
				}
			}

			// Add remaining Other actions
			foreach(var action in otherAction)
			{
				// CreateControlForAction returns an unscaled control, so scaling is done here and
				// in the navigation loop.
				var button = CreateControlForAction(action);
				button.ScaleToContainer(this);
				_commandFlowLayoutPanel.Controls.Add(button);
			}

			// add Navigation button(s)
			var navigationAction = TableViewModel.Actions.Where(x => x.ActionType == UserActionType.Navigation).ToList();

			// Results that are null are skipped, so an override can return null to leave a
			// navigation action without a control.
			foreach(var control in navigationAction.Select(CreateControlForAction).Where(control => control != null))
			{
				control.ScaleToContainer(this);
				_commandFlowLayoutPanel.Controls.Add(control);
			}

			// Starts hidden and is bound with BindingOptions.Visible rather than Enabled, like the
			// clear-selection button.
			var deleteAction = TableViewModel.Actions.SingleOrDefault(x => x.ActionType == UserActionType.Delete);
			if(deleteAction != null)
			{
				var deleteButton = new GarvanexSimpleButton()
				{
					AllowFocus = true,
					Text = deleteAction.Text,
					Image = Images.icon_16_delete,
					ImageLocation = ImageLocation.MiddleLeft,
					Visible = false,
					GarvanexControlProperties = {ControlStyle = ControlStyleKind.DeleteButton},
					AutoSize = true
				}.ApplyControlStyle().ScaleToContainer(this);

				ControlBindings.AddBinding(deleteButton, x => x.Text, deleteAction, x => x.Text, DataSourceUpdateMode.OnPropertyChanged);
				ControlBindings.AddCommandBinding(deleteButton, deleteAction, BindingOptions.Visible);

				_commandFlowLayoutPanel.Controls.Add(deleteButton);
			}

			// Add clear selection button.
			var clearSelectionButton = TableViewModel.Actions.SingleOrDefault(x => x.ActionType == UserActionType.ClearSelection);
			if(clearSelectionButton != null)
			{
				var clearButton = new GarvanexSimpleButton
				{
					AllowFocus = true,
					Image = Images.icon_16_reset,
					Visible = false,
					GarvanexControlProperties = {ControlStyle = ControlStyleKind.CancelButton},
					AutoSize = true
				}.ApplyControlStyle().ScaleToContainer(this);

				ControlBindings.AddBinding(clearButton, x => x.Text, clearSelectionButton, x => x.Text, DataSourceUpdateMode.OnPropertyChanged);
				ControlBindings.AddCommandBinding(clearButton, clearSelectionButton, BindingOptions.Visible);

				_commandFlowLayoutPanel.Controls.Add(clearButton);
			}

			// Set whether headers should be visible based on the view model's filters and actions and set whether the UI is
			// enabled based on the view model
			_panel.Enabled = TableViewModel.IsEnabled;
			// The command toolbar and its line show only when actions exist and AutoHideActions is
			// false; the filter toolbar and its line show when there are filters.
			_commandFlowLayoutPanel.Visible = _headerLine.Visible = !_autoHideActions && TableViewModel.Actions.Count > 0;
			_filterFlowLayoutPanel.Visible = _bottomLine.Visible = TableViewModel.Filters.Count > 0;

			// Show the banner while the view model is disabled.
			ControlBindings.AddActionPropertyBinding(this, TableViewModel, x => x.IsEnabled, (view, b) =>
			{
				// Reads the view model's current IsEnabled: a disabled model gets the banner, an
				// enabled one has it removed and disposed.
				if(TableViewModel.IsEnabled) HideBanner();
				else DisplayBanner();
			});
		}

		private void TableViewModel_ResetAutoFit(object sender, EventArgs e)
		{
			// Allows the next list change or ShowNormal to best-fit the columns again.
			_isAutoFit = false;
		}

		[DefaultValue(true)]
		public bool AutoHideActions
		{
			get { return _autoHideActions; }
			set { _autoHideActions = value; }
		}

		private void TableViewModel_ExportToCsv(object sender, ExportToCsvEventArgs e)
		{
			// Turns off the grid's export progress display, then writes the CSV to the path taken
			// from the event args.
			_gridView.OptionsPrint.ShowPrintExportProgress = false;
			// Export the grid to a file.
			_gridView.ExportToCsv(e.Path);
		}

		protected BaseTableViewModel<T> TableViewModel
		{
			// The bound ViewModel must be a BaseTableViewModel<T>, or this cast throws
			// InvalidCastException.
			get { return (BaseTableViewModel<T>)ViewModel; }
		}

		/// <summary>
		/// Gets or sets a method that creates an <see cref="IView"/> and adds it to the grid to cover.
		/// </summary>
		public Func<IView> BannerDelegate { get; set; }

		/// <summary>
		/// Called by the containing control when a key is pressed while the binder is active.
		/// </summary>
		public void PerformOnKeyDown(KeyEventArgs e)
		{
			// The key is marked handled after the grid processes it, so the containing control
			// does not act on it again.
			_grid.PerformKeyDown(e);
			e.Handled = true;
		}

		/// <summary>
		/// Whether or not the given key event is relevant and can be performed.
		/// </summary>
		public bool CanPerformOnKeyDown(KeyEventArgs e)
		{
			return _grid.CanPerformKeyDown(e);
		}

		private void Actions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Visibility is recomputed here from the action count alone.
			_commandFlowLayoutPanel.Visible = _headerLine.Visible = TableViewModel.Actions.Count > 0;
		}

		private void Filters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			_filterFlowLayoutPanel.Visible = _bottomLine.Visible = TableViewModel.Filters.Count > 0;
		}

		private void _grid_Invalidated(object sender, InvalidateEventArgs e)
		{
		}

		private void Parent_Resize(object sender, EventArgs e)
		{
			// Keeps the progress panel centred and the banner aligned with the grid's row area
			// after a size change.
			_progressPanel.Center();
			UpdateBanner();
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			base.OnPreviewKeyDown(e);
		}

		private void GridViewManagerRowDoubleClicked(object sender, RowDoubleClickedEventArgs e)
		{
			// A double-click where the event has no item is ignored; otherwise the view model's
			// ItemDefaultCommand runs with the item.
			if(e.Item != null)
				OnItemDoubleClick(e.Item);
		}

		/// <summary>
		/// Overridable per view. The caller applies ScaleToContainer, so the returned control is
		/// not scaled here.
		/// </summary>
		protected virtual Control CreateControlForAction(UserAction action)
		{
			// Add command button(s)
			var button = new GarvanexSimpleButton
			{
				AllowFocus = true,
				Visible = true,
				GarvanexControlProperties = {ControlStyle = action.ControlStyle},
				AutoSize = true
			}.ApplyControlStyle();

			ControlBindings.AddOneWayBinding(button, bt => bt.Text, action, x => x.Text);
			ControlBindings.AddCommandBinding(button, action, action.BindingOption);
			button.Visible = true;

			return button;
		}

		private void CheckUpdateAutoFit()
		{
			// Best-fits only once per data load and only when rows exist, so an empty grid is not
			// fitted to its headers alone.
			if(!_isAutoFit && _gridView.DataRowCount > 0)
			{
				_gridView.BestFitColumns();
				_isAutoFit = true;
			}
		}

		private void TableViewModel_Searching(object sender, SearchingEventArgs e)
		{
			// Hands the view model one text delegate per searchable column, so it can search the
			// displayed text without knowing the columns.
			e.SearchDelegates = GridViewBinder.GetSearchableColumnTextDelegates().ToList();
		}

		protected void HideProgress()
		{
			_isUpdating = false;
			// While the show timer runs, the panel stays visible and that timer's next tick hides
			// it once _isUpdating is false.
			if(_showTimer.Enabled) return;
			ShowNormal();
		}

		protected void OnItemDoubleClick(object item)
		{
			this.TableViewModel.ItemDefaultCommand.Execute(item);
		}

		private void ShowProgress()
		{
			_isUpdating = true;
			// If the update ends within 100 ms, HideProgress calls ShowNormal at once and this
			// timer's tick finds _isUpdating false and does nothing.
			_loadingTimer.Enabled = true;
		}

		private void _loadingTimer_Tick(object sender, EventArgs e)
		{
			// Disabled on its first tick, so it fires once per ShowProgress call.
			_loadingTimer.Enabled = false;
			if(_isUpdating)
			{
				_showTimer.Enabled = true;
				ShowBusy();
			}
		}

		private void _showTimer_Tick(object sender, EventArgs e)
		{
			// Keeps ticking while the update runs; only the first tick after it ends stops the
			// timer and restores the view.
			if(_isUpdating) return;

			_showTimer.Enabled = false;
			ShowNormal();
		}

		private void createDropDownButton_ShowDropDownControl(object sender, EventArgs e)
		{
			if(_dxCreatePopupMenu != null)
			{
				var lookAndFeel = DevExpress.LookAndFeel.UserLookAndFeel.Default;
				// Places the menu 1 pixel below the bottom edge of the button, in the button's own
				// coordinates.
				var showPoint = new System.Drawing.Point(0, _createDropDownButton.Height + 1);
				((IDXDropDownControl)_dxCreatePopupMenu).Show(new SkinMenuManager(lookAndFeel), _createDropDownButton, showPoint);
			}
		}

		private void InitializeCreatePopupMenu(IEnumerable<UserAction> actions)
		{
			// Enumerates the actions only once, even when a lazy Where query is passed in.
			var userActions = actions as IList<UserAction> ?? actions.ToList();
			// With no extra Create actions no menu is built, _dxCreatePopupMenu stays null and the
			// arrow click does nothing.
			if(userActions.Any())
			{
				_dxCreatePopupMenu = new DXPopupMenu();
				// Registered with ControlBindings, which is cleared on unbinding.
				ControlBindings.Register(_dxCreatePopupMenu);

				foreach(var action in userActions)
				{
					var item = new DXMenuItem();

					ControlBindings.AddCommandBinding(item, action, BindingOptions.Enabled);
					//We only handle the simple binding to update dropdown menu should be simple, more complex needs can use other ui or custom logic
					ControlBindings.AddNotifyPropertyChangedBinding(item, x => x.Caption, action, x => x.Text, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);

					_dxCreatePopupMenu.Items.Add(item);
				}

				_dxCreatePopupMenu.MenuViewType = MenuViewType.Standard;
			}
		}

		private void Items_ListChanged(object sender, ListChangedEventArgs e)
		{
			CheckUpdateAutoFit();
		}

		private void ShowBusy()
		{
			using(this.NoRedraw())
			{
				// Disables the grid and toolbars while busy, and centres the progress panel before
				// showing it.
				_panel.Enabled = false;
				_progressPanel.Enabled = true;
				_progressPanel.Center();
				_progressPanel.Visible = true;
			}
		}

		private void ShowNormal()
		{
			using(this.NoRedraw())
			{
				CheckUpdateAutoFit();
				_progressPanel.Visible = false;
				// The panel is re-enabled only if the view model reports no error.
				_panel.Enabled = !TableViewModel.IsError;
			}
		}

		private void ViewModel_FilterChanged(object sender, EventArgs e)
		{
			// Reloads the rows so that each item's IsVisible is read again under the new filter.
			_grid.RefreshDataSource();
		}

		private void DisplayBanner()
		{
			// The banner is created once per display; later calls only reposition it.
			if(_banner == null && BannerDelegate != null)
			{
				_banner = BannerDelegate();
				// Throws if the delegate returns an IView that is not a Control.
				Control banner = (Control)_banner;

				Controls.Add(banner);
				banner.Enabled = true;
				// Added to the view itself rather than to _panel, and brought to the front so it
				// covers the grid.
				banner.BringToFront();
			}
			UpdateBanner();
		}

		private void HideBanner()
		{
			if(_banner != null)
			{
				Control banner = (Control)_banner;
				Controls.Remove(banner);
				banner.Dispose();
				_banner = null;
			}
		}

		private void UpdateBanner()
		{
			// Does nothing when no banner is shown, so resizing the view with no banner is
			// harmless.
			if(_banner == null) return;

			var viewInfo = _gridView.GridViewInfo;
			var rect = viewInfo.ViewRects.Rows;

			Control banner = (Control)_banner;
			// Turns the grid's row area into view coordinates by adding the grid's location.
			// Example: rows starting at y 30 in a grid at y 61 place the banner at y 91.
			banner.SetBounds(rect.X + _grid.Location.X,
				rect.Y + _grid.Location.Y,
				rect.Width,
				//Temporary hack to make vertical scrollbar show up & not hide the layouts
				rect.Height - 1);
		}

		public static void Handle_StatusItem(object sender, RowStyleEventArgs e)
		{
			GridView view = (GridView)sender;
			// Rows whose object is not an IStatusItem keep their normal appearance.
			var element = view.GetRow(e.RowHandle) as IStatusItem;
			if(element == null) return;
			// Only Critical items get the notification color; HighPriority lets this appearance
			// override the grid's others.
			if(element.TableItemStatus == TableItemStatus.Critical)
			{
				e.Appearance.ForeColor = UiGlobals.NotificationColor;
				e.HighPriority = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the grid fills _panel between the top command toolbar with its line
		/// and the bottom filter toolbar with its line. _progressPanel is added first, so it sits
		/// in front of the other children.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			_progressPanel = new GarvanexProgressPanel();
			_panel = new GarvanexPanel();
			_bottomLine = new GarvanexLine();
			_grid = new GarvanexGridControl();
			_gridView = new GarvanexGridView();
			_filterFlowLayoutPanel = new GarvanexFlowLayoutPanel();
			_headerLine = new GarvanexLine();
			_commandFlowLayoutPanel = new GarvanexFlowLayoutPanel();
			((ISupportInitialize)_panel).BeginInit();
			_panel.SuspendLayout();
			((ISupportInitialize)_grid).BeginInit();
			((ISupportInitialize)_gridView).BeginInit();
			SuspendLayout();

			_progressPanel.Appearance.BackColor = Color.Transparent;
			_progressPanel.Appearance.BorderColor = Color.Silver;
			_progressPanel.Appearance.Options.UseBackColor = true;
			_progressPanel.Appearance.Options.UseBorderColor = true;
			_progressPanel.AppearanceCaption.Font = new Font("Microsoft Sans Serif", 12F);
			_progressPanel.AppearanceCaption.Options.UseFont = true;
			_progressPanel.AppearanceDescription.Font = new Font("Microsoft Sans Serif", 8.25F);
			_progressPanel.AppearanceDescription.Options.UseFont = true;
			_progressPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			_progressPanel.Location = new System.Drawing.Point(334, 250);
			_progressPanel.LookAndFeel.SkinName = "GARVANEX Default";
			_progressPanel.Name = "_progressPanel";
			_progressPanel.Padding = new Padding(50, 20, 50, 20);
			_progressPanel.Size = new Size(400, 100);
			_progressPanel.TabIndex = 1;
			_progressPanel.Text = "progressPanel1";
			_progressPanel.Visible = false;

			_panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			_panel.ContentImageOffset = new System.Drawing.Point(0, 0);
			_panel.Controls.Add(_progressPanel);
			_panel.Controls.Add(_bottomLine);
			_panel.Controls.Add(_grid);
			_panel.Controls.Add(_filterFlowLayoutPanel);
			_panel.Controls.Add(_headerLine);
			_panel.Controls.Add(_commandFlowLayoutPanel);
			_panel.Dock = DockStyle.Fill;
			_panel.Location = new System.Drawing.Point(0, 0);
			_panel.Margin = new Padding(0);
			_panel.Name = "_panel";
			_panel.Size = new Size(1021, 614);
			_panel.TabIndex = 9;

			_bottomLine.AutoSize = true;
			_bottomLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_bottomLine.Dock = DockStyle.Bottom;
			_bottomLine.LineWidth = 1;
			_bottomLine.Location = new System.Drawing.Point(0, 553);
			_bottomLine.Margin = new Padding(0);
			_bottomLine.Name = "_bottomLine";
			_bottomLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			_bottomLine.Size = new Size(1021, 1);
			_bottomLine.TabIndex = 13;

			_grid.Cursor = Cursors.Default;
			_grid.Dock = DockStyle.Fill;
			gridLevelNode1.RelationName = "Level1";
			_grid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
			_grid.Location = new System.Drawing.Point(0, 61);
			_grid.MainView = _gridView;
			_grid.Margin = new Padding(0);
			_grid.Name = "_grid";
			_grid.Size = new Size(1021, 493);
			_grid.TabIndex = 10;
			_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { _gridView });

			_gridView.AllowGroupSelectionWhenNoChildrenSelected = false;
			_gridView.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9F);
			_gridView.Appearance.HeaderPanel.ForeColor = Color.Gray;
			_gridView.Appearance.HeaderPanel.Options.UseFont = true;
			_gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
			_gridView.Appearance.Row.Font = new Font("Segoe UI", 11.25F);
			_gridView.Appearance.Row.Options.UseFont = true;
			_gridView.FocusRectStyle = DrawFocusRectStyle.None;
			_gridView.GridControl = _grid;
			_gridView.HotTrackBackColor = Color.LightBlue;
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
			_gridView.OptionsFilter.AllowFilterEditor = false;
			_gridView.OptionsFind.AllowFindPanel = false;
			_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			_gridView.OptionsSelection.MultiSelect = true;
			_gridView.OptionsView.BestFitMaxRowCount = 1000;
			_gridView.OptionsView.ColumnAutoWidth = false;
			_gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
			_gridView.OptionsView.ShowGroupPanel = false;
			_gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
			_gridView.OptionsView.ShowIndicator = false;
			_gridView.OptionsView.ShowVerticalLines = DefaultBoolean.False;
			_gridView.RowHeight = 32;

			_filterFlowLayoutPanel.AutoSize = true;
			_filterFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_filterFlowLayoutPanel.BackColor = Color.Transparent;
			_filterFlowLayoutPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.Toolbar;
			_filterFlowLayoutPanel.Dock = DockStyle.Bottom;
			_filterFlowLayoutPanel.Location = new System.Drawing.Point(0, 554);
			_filterFlowLayoutPanel.Margin = new Padding(0);
			_filterFlowLayoutPanel.MinimumSize = new Size(0, 60);
			_filterFlowLayoutPanel.Name = "_filterFlowLayoutPanel";
			_filterFlowLayoutPanel.Padding = new Padding(15, 10, 15, 10);
			_filterFlowLayoutPanel.Size = new Size(1021, 60);
			_filterFlowLayoutPanel.TabIndex = 11;

			_headerLine.AutoSize = true;
			_headerLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_headerLine.Dock = DockStyle.Top;
			_headerLine.LineWidth = 1;
			_headerLine.Location = new System.Drawing.Point(0, 60);
			_headerLine.Margin = new Padding(0);
			_headerLine.Name = "_headerLine";
			_headerLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			_headerLine.Size = new Size(1021, 1);
			_headerLine.TabIndex = 12;

			_commandFlowLayoutPanel.AutoSize = true;
			_commandFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_commandFlowLayoutPanel.BackColor = Color.Transparent;
			_commandFlowLayoutPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.Toolbar;
			_commandFlowLayoutPanel.Dock = DockStyle.Top;
			_commandFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
			_commandFlowLayoutPanel.Margin = new Padding(0);
			_commandFlowLayoutPanel.MinimumSize = new Size(0, 60);
			_commandFlowLayoutPanel.Name = "_commandFlowLayoutPanel";
			_commandFlowLayoutPanel.Padding = new Padding(15, 10, 15, 10);
			_commandFlowLayoutPanel.Size = new Size(1021, 60);
			_commandFlowLayoutPanel.TabIndex = 9;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_panel);
			Margin = new Padding(0);
			Name = "TableView";
			Size = new Size(1021, 614);
			((ISupportInitialize)_panel).EndInit();
			_panel.ResumeLayout(false);
			_panel.PerformLayout();
			((ISupportInitialize)_grid).EndInit();
			((ISupportInitialize)_gridView).EndInit();
			ResumeLayout(false);
		}
	}
}
