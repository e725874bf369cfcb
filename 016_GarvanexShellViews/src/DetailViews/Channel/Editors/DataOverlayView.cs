/*
 * Edits the overlay items drawn over a video source inside a dialog. Binding the view model builds
 * one draggable label per item type, icon cursors for the drag, header and command bindings, and a
 * VideoOverlayController plus VideoOverlayManager over _video. Dropping a label's type name on the
 * video adds an item through the controller. Controller updates come back through the message loop
 * and show the selected items' UI properties in _propertiesPlaceHolder, whose editor view is
 * chosen by attribute and cached per type. Unbinding detaches the handlers, then disposes cursors,
 * labels, the manager and the controller, in that order.
 */
#region namespace imports
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.D2D;
using Garvanex.D2D.VideoOverlay;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Helpers.Rendering;
using Garvanex.Views;
using DevExpress.XtraEditors;
using Garvanex.Maps;
#endregion
namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
	public partial class DataOverlayView: GarvanexXtraView, IDialogView
	{
		#region Private Fields

		/// <summary>
		/// Editor controls keyed by view type; one instance per type is created on first use and
		/// reused for every later selection.
		/// </summary>
		private readonly IDictionary<Type, Control> _cache = new Dictionary<Type, Control>();
		/// <summary>
		/// Drag cursors built from item icons during binding; disposed and emptied on unbinding.
		/// </summary>
		private readonly IDictionary<VideoOverlayItemType, Cursor> _cursors = 
				new Dictionary<VideoOverlayItemType, Cursor>();
		/// <summary>
		/// UI property objects whose Updated event is currently subscribed, kept so the handlers
		/// can be detached when the selection changes or the view unbinds.
		/// </summary>
		private IList<IUiProperties> _uiProperties;
		/// <summary>
		/// Shared by Controller_DataUpdated and UiPropertiesUpdated: each returns at once while the
		/// monitor reports busy, so a change made by one does not re-enter the other.
		/// </summary>
		private readonly SimpleMonitor _updateMonitor = new SimpleMonitor();
		/// <summary>
		/// Null until binding; the CheckedChanged handler that uses it is only attached after it is
		/// created.
		/// </summary>
		private VideoHostManager _videoHostManager;

		#endregion

		#region Public Properties

		public VideoOverlayController Controller { get; private set; }

		/// <summary>
		/// Throws InvalidCastException if ViewModel is not a DataOverlayDialogViewModel.
		/// </summary>
		public DataOverlayViewModel DataOverlayViewModel
		{
			get { return ((DataOverlayDialogViewModel)ViewModel).ViewModel; }
		}

		/// <summary>
		/// Filled by CreateButtons and emptied by ClearButtons; keys are the types offered for
		/// dragging.
		/// </summary>
		public IDictionary<VideoOverlayItemType, LabelControl> Items { get; private set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Only wires events here; the controller, video manager and labels need the view model and
		/// are created in DataOverlayView_ViewModelBinding.
		/// </summary>
		public DataOverlayView()
		{
			InitializeComponent();
			ViewModelType = typeof(DataOverlayDialogViewModel);
			Items = new Dictionary<VideoOverlayItemType, LabelControl>();
			// Set before _aspect_CheckedChanged is attached, so no handler runs.
			_aspect.Checked = true; // default true
			_propertiesPlaceHolder.ViewModelBinding += PlaceHolderViewPlaceHolderViewModelBinding;
			_propertiesPlaceHolder.ViewModelUnbinding += PlaceHolderViewPlaceHolderViewModelUnbinding;
			ViewModelBinding += DataOverlayView_ViewModelBinding;
			ViewModelUnbinding += DataOverlayView_ViewModelUnbinding;
			_delete.Click += _delete_Click;
			_topPanel.AllowDrop = true;
			_video.AllowDrop = true;
			_video.DragDrop += _map_DragDrop;
			_video.DragEnter += _map_DragEnter;
			_video.DragLeave += _map_DragLeave;
			_video.DragOver += _map_DragOver;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Drag-over and drop accept only the types returned here.
		/// </summary>
		public IList<VideoOverlayItemType> GetAllowedItemTypes()
		{
			return Items.Where(x => x.Value.Visible && x.Value.Enabled).Select(x => x.Key).ToList();
		}

		#endregion

		#region Event Handlers

		private void _aspect_CheckedChanged(object sender, EventArgs e)
		{
			_videoHostManager.MaintainAspectRatio = _aspect.Checked;
		}

		private void _delete_Click(object sender, EventArgs e)
		{
			Controller.RemoveSelectedItems();
		}

		/// <summary>
		/// Only Portal yields an item, sized 0.2 by 0.2 relative to the scene; any other allowed
		/// type leaves item null and nothing is added. Screen coordinates are converted to _video
		/// client coordinates first.
		/// </summary>
		private void _map_DragDrop(object sender, DragEventArgs e)
		{
			VideoOverlayItemType itemType;
			if (TryGetMapItemType(e.Data, out itemType) && GetAllowedItemTypes().Contains(itemType))
			{
				VideoOverlayItem item;
				using (Controller.Lock())
				{
					item = null;
					if (itemType == VideoOverlayItemType.Portal) item = new GarvanexPortal {SceneData = Controller.Data, RelativeSize = new SharpDX.Size2F(0.2f, 0.2f)};

					if (item != null)
					{
						var point = _video.PointToClient(new Point(e.X, e.Y));
						Controller.AddItem(item, point);
					}
				}
			}
		}

		private void _map_DragEnter(object sender, DragEventArgs e)
		{
		}

		private void _map_DragLeave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The effect becomes Copy only where the controller's hit test at the client point
		/// succeeds; unrecognised or disallowed data leaves the effect unchanged.
		/// </summary>
		private void _map_DragOver(object sender, DragEventArgs e)
		{
			VideoOverlayItemType itemType;
			if (TryGetMapItemType(e.Data, out itemType) && GetAllowedItemTypes().Contains(itemType))
			{
				var point = _video.PointToClient(new Point(e.X, e.Y));
				using (Controller.Lock())
				{
					if (Controller.HitTest(point))
					{
						e.Effect = DragDropEffects.Copy;
					}
					else
					{
						e.Effect = DragDropEffects.None;
					}
				}
			}
		}

		private void _video_Click(object sender, EventArgs e)
		{
			_video.Focus();
		}

		#endregion

		#region Non-Public Methods

		/// <summary>
		/// Handlers are detached before the labels are removed from the panel and the map.
		/// </summary>
		private void ClearButtons()
		{
			foreach (var button in Items)
			{
				button.Value.MouseDown -= label_MouseDown;
				button.Value.GiveFeedback -= label_GiveFeedback;
			}
			garvanexFlowLayoutPanel1.Controls.Clear();
			Items.Clear();
		}

		/// <summary>
		/// Gathers UI properties of the selected items; one result is shown as itself, several as
		/// an object array. If the placeholder already holds the same object, it only raises
		/// Updated and refreshes the editor, then returns without resubscribing or marking a
		/// change. Otherwise pending edits are accepted, the new object is shown and the Updated
		/// subscriptions move to the new list.
		/// </summary>
		private void Controller_DataUpdated()
		{
			if (_updateMonitor.IsBusy) return;
			using (_updateMonitor.Use())
			{
				using (Controller.Lock())
				{
					var uiProperties =
	                    Controller.SelectedItems
	                              .OfType<IUiPropertiesProvider>()
	                              .Select(x => x.GetUiProperties(Controller))
	                              .Where(x => x != null)
	                              .ToList();
				    var items = uiProperties.Cast<object>().ToArray();
				    var itemObj = items.Length == 1 ? (object)items[0] : items;
					if (_propertiesPlaceHolder.ViewModel != null)
					{
						if (_propertiesPlaceHolder.ViewModel == itemObj)
						{
						    var items2 = _propertiesPlaceHolder.ViewModel as IUiProperties;
                            if (items2 != null) items2.RaiseUpdated();

                            (_propertiesPlaceHolder.Control as IEditor)?.Refresh();

                            return;
						}
						(_propertiesPlaceHolder.Control as IEditor)?.Accept();
					}
					_propertiesPlaceHolder.ViewModel = itemObj;

					if (_uiProperties != null)
					{
						foreach (IUiProperties twinProps in _uiProperties)
						{
							twinProps.Updated -= UiPropertiesUpdated;
						}
					}

				    foreach (IUiProperties twinProps in uiProperties)
					{
						twinProps.Updated += UiPropertiesUpdated;
					}

					_uiProperties = uiProperties;

					// Deleting is offered only while something is selected.
					_delete.Enabled = Controller.SelectedItems.Count > 0;

                    ((DataOverlayDialogViewModel)ViewModel).ViewModel.SetIsChanged(true);
				}
			}
		}

		/// <summary>
		/// Runs the update later on the control's message loop through SafeBeginInvoke.
		/// </summary>
		private void Controller_Updated(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(Controller_DataUpdated);
		}

		/// <summary>
		/// Text is the enum name, which label_MouseDown sends and TryGetMapItemType parses back;
		/// Tag holds the type for the feedback handler. A repeated type in the view model's list
		/// would make Items.Add throw ArgumentException. The top panel hides when no label exists.
		/// </summary>
		private void CreateButtons()
		{
			if (DataOverlayViewModel.VideoOverlayItemTypes != null)
			{
				foreach (VideoOverlayItemType itemType in DataOverlayViewModel.VideoOverlayItemTypes)
				{
					var button = new GarvanexLabel();
					button.Appearance.Image = (Image) this.GetBitmapForItem(itemType);
					button.GarvanexControlProperties.ControlStyle = ControlStyleKind.ImageButton;
					button.GarvanexControlProperties.UiStyleConrtollerStyle = Style.ControlStyleController;
					button.ImageAlignToText = ImageAlignToText.LeftCenter;
					button.Margin = new Padding(5);
					button.MinimumSize = new Size(0, 30);
					button.Name = "_add_" + itemType;
					button.AutoSizeMode = LabelAutoSizeMode.Default;
					button.Tag = itemType;
					button.Text = itemType.ToString();
					button.Size = button.CalcBestSize();
					button.ScaleToContainer(this);
					button.ApplyControlStyle();
					
					garvanexFlowLayoutPanel1.Controls.Add(button);

					button.MouseDown += label_MouseDown;
					button.GiveFeedback += label_GiveFeedback;

					Items.Add(itemType, button);
				}
			}

			_topPanel.Visible = Items.Any();
		}

		/// <summary>
		/// Labels must exist before cursors, since cursors are built from GetAllowedItemTypes over
		/// Items; the controller must exist before the manager that takes it.
		/// </summary>
		private void DataOverlayView_ViewModelBinding(object sender, EventArgs e)
		{
			CreateButtons();

			foreach (VideoOverlayItemType itemType in GetAllowedItemTypes())
			{
				Bitmap iconBitmap = GetBitmapForItem(itemType);
				if (iconBitmap != null)
				{
					var icon = new BitmapIcon(iconBitmap);
					ControlBindings.Register(icon);
					// The icon and cursor are registered with ControlBindings alongside the
					// explicit dispose in unbinding.
					var cursor = new Cursor(icon.Icon.Handle);
					ControlBindings.Register(cursor);
					_cursors[itemType] = cursor;
				}
			}

			ControlBindings.AddBinding<GarvanexViewHeaderControl, string, DataOverlayDialogViewModel, string>(
				_header,
				x => x.Text,
				(DataOverlayDialogViewModel)ViewModel,
				x => x.Caption,
				DataSourceUpdateMode.OnPropertyChanged);

			ControlBindings.AddCommandBinding(_ok, ((DataOverlayDialogViewModel)ViewModel).OkCommand);
			ControlBindings.AddCommandBinding(_cancel, ((DataOverlayDialogViewModel)ViewModel).CancelCommand);
			ControlBindings.AddCommandBinding(_apply, ((DataOverlayDialogViewModel)ViewModel).ApplyCommand);

			Controller = new VideoOverlayController(new WfUiEventSource(_video));
			_videoHostManager = new VideoOverlayManager(_video, DataOverlayViewModel.VideoSource, Controller);
			_videoHostManager.Initialize();
			
			DataOverlayViewModel.PropertyChanged += DataOverlayViewModel_PropertyChanged;

			// The initial aspect setting is applied before _aspect_CheckedChanged is attached.
			_videoHostManager.MaintainAspectRatio = _aspect.Checked;
			Controller.SetData(DataOverlayViewModel.VideoOverlayData);

            Controller.Updated += Controller_Updated;

			// Setup the aspect ratio check box
			_aspect.CheckedChanged += _aspect_CheckedChanged;
			// The checkbox shows only when the view model allows the change and the video source
			// has a channel.
			_aspect.Visible = DataOverlayViewModel.AllowMaintanAspectRatioChange &&
							   DataOverlayViewModel.VideoSource.Channel != null;

			// overlay controls
			_videoControls.Visible = _table.Controls.OfType<Control>().Any(x => x.Visible);
				
			_video.Click += _video_Click;

			// Setup Reset
			ControlBindings.AddCommandBinding(_resetToDefaults, DataOverlayViewModel.ResetToDefaultCommand);

			// Give the map aoutofocus so the user doesnt have to click on it
			_video.Select();
			Controller.EnsureSelection();
		}

		/// <summary>
		/// Reverses binding: event handlers are removed before the objects they reference are
		/// disposed.
		/// </summary>
		private void DataOverlayView_ViewModelUnbinding(object sender, EventArgs e)
		{
            DataOverlayViewModel.PropertyChanged -= DataOverlayViewModel_PropertyChanged;
			
			Controller.Updated -= Controller_Updated;

			if (_uiProperties != null)
			{
				foreach (var twinProps in _uiProperties)
					twinProps.Updated -= UiPropertiesUpdated;
				_uiProperties = null;
			}

			foreach (var cursor in _cursors)
			{
				cursor.Value.Dispose();
			}
			_cursors.Clear();

			ClearButtons();

			_videoHostManager.Dispose();

			Controller.Dispose();
		}

		private void DataOverlayViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// New data (reset to defaults) replaces what the editor shows; the old selection goes
			// with it.
			if (e.PropertyName != "VideoOverlayData")
				return;

			// The selection is cleared under the lock so no old item stays selected against the
			// new data.
			using (Controller.Lock())
			{
				Controller.SelectedItems.Clear();
				Controller.SetData(DataOverlayViewModel.VideoOverlayData);
			}
		}

		/// <summary>
		/// Only Portal has an icon; other types get null, so no cursor and no image.
		/// </summary>
		private Bitmap GetBitmapForItem(VideoOverlayItemType itemType)
		{
			switch (itemType)
			{
                case VideoOverlayItemType.Portal:
					return Images.icon_16_devices;				
				default:
					return null;
				
			}
		}

		/// <summary>
		/// Types without a cached cursor keep the default drag cursors.
		/// </summary>
		private void label_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			var label = (LabelControl)sender;
			var itemType = (VideoOverlayItemType)label.Tag;
			Cursor cursor;
			if (_cursors.TryGetValue(itemType, out cursor))
			{
				Cursor.Current = cursor;
                e.UseDefaultCursors = false;
			}
		}

		/// <summary>
		/// The drag payload is the item type's name as plain text.
		/// </summary>
		private void label_MouseDown(object sender, MouseEventArgs e)
		{
			var label = (LabelControl)sender;
			label.DoDragDrop(label.Tag.ToString(), DragDropEffects.Copy);
		}

		/// <summary>
		/// Takes the first ViewAttribute on the view model's class; with none, or a null ViewType,
		/// DefaultPropertiesView is used. The cached control is rebound by assigning its ViewModel.
		/// </summary>
		private void PlaceHolderViewPlaceHolderViewModelBinding (object sender, EventArgs e)
		{
			if (!(sender is PlaceHolderView))
                return;

			var placeHolder = sender as PlaceHolderView;
			var attribute = placeHolder.ViewModel.GetClassAttributes<ViewAttribute>(false).Get(x=>x.FirstOrDefault());
			var viewType = attribute == null || (attribute.ViewType == null) ? typeof(DefaultPropertiesView) : attribute.ViewType;

			if (!_cache.ContainsKey(viewType))
				_cache[viewType] = (Control) Activator.CreateInstance(viewType);

			var control = _cache[viewType];
			control.Dock = DockStyle.Fill;

            var view = control as IView;
			if (view != null) view.ViewModel = placeHolder.ViewModel;
			
			placeHolder.Control = control;
		}

		/// <summary>
		/// Clears the editor's view model before detaching it, so the cached control holds no
		/// reference to the old selection.
		/// </summary>
		private void PlaceHolderViewPlaceHolderViewModelUnbinding(object sender, EventArgs e)
        {
            if (!(sender is PlaceHolderView))
                return;

			var placeHolder = sender as PlaceHolderView;

            var view = placeHolder.Control as IView;
			if (view != null) view.ViewModel = null;

			placeHolder.Control = null;
		}

		/// <summary>
		/// Enum.IsDefined with a string matches names exactly: "Portal" parses, "portal" or "1"
		/// does not. On failure the out value is Unknown.
		/// </summary>
		private bool TryGetMapItemType(IDataObject dataObject, out VideoOverlayItemType mapItemType)
		{
			if (dataObject.GetDataPresent(DataFormats.Text))
			{
				var itemTypeName = (string)dataObject.GetData(DataFormats.Text);
				if (Enum.IsDefined(typeof(VideoOverlayItemType), itemTypeName))
				{
					mapItemType = (VideoOverlayItemType)Enum.Parse(typeof(VideoOverlayItemType), itemTypeName);
					return true;
				}
			}
			mapItemType = VideoOverlayItemType.Unknown;
			return false;
		}

		/// <summary>
		/// Property edits ask the controller to redraw under its lock; the change flag is set only
		/// when the monitor was not busy, because the early return skips it.
		/// </summary>
		private void UiPropertiesUpdated(object sender, EventArgs args)
		{
			if (_updateMonitor.IsBusy) return;
			using (_updateMonitor.Use())
			{
				using (Controller.Lock())
				{
					Controller.RequestUpdate();
				}
			}
            DataOverlayViewModel.SetIsChanged(true);
		}

		#endregion

        #region Overrided Methods

	    IDialogViewModel IDialogView.DialogViewModel
	    {
	        get { return (IDialogViewModel)ViewModel; }
	    }

	    /// <summary>
	    /// Both default buttons are null; OK and Cancel act through their command bindings.
	    /// </summary>
	    IButtonControl IDialogView.AcceptButton
	    {
	        get { return null; }
	    }

	    IButtonControl IDialogView.CancelButton
	    {
	        get { return null; }
	    }

		#endregion
	}
}
