/*
 * Keeps an observable list of views and shows at most one of them as a docked child control.
 * Collection changes remove and dispose the controls of removed or replaced views, and a reset
 * disposes those missing from the previous snapshot. ActivateView hides the old control, adds and
 * shows the new one, and records its index. If the active control is disposed, the view now at the
 * same index is shown. Each view is cast to Control, so every IView here must be a Control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views
{
	/// <summary>
	/// 활성컨트롤을 관리하는 컬랙션 컨트롤입니다.
	/// </summary>
	public partial class ViewCollection : Garvanex.Controls.Controls.GarvanexXtraUserControl
	{
		#region Fields

		private readonly ObservableCollection<IView> _views;
		private int _activeViewIndex;
		private Control _control;
		/// <summary>
		/// Refreshed after every collection change; a Reset carries no old items, so this snapshot
		/// is the only record of what was removed.
		/// </summary>
		private List<IView> _lastViews = new List<IView>();

		#endregion

		#region Constructors

		public ViewCollection()
		{
			this.InitializeComponent();
			_views = new ObservableCollection<IView>();
			_views.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_views_CollectionChanged);
			this.Disposed += new EventHandler(ViewCollection_Disposed);
		}

		#endregion

		#region Methods

		void ViewCollection_Disposed(object sender, EventArgs e)
		{
			// Views already disposed elsewhere are skipped so none is disposed twice.
			foreach (Control control in _views.Cast<Control>())
			{
				if (control.IsDisposed == false)
				{
					control.Dispose();
				}
			}
		}

		#endregion

		#region Properteis

		public Collection<IView> Views
		{
			get { return _views; }
		}

		public IView ActiveView
		{
			get
			{
				return _control as IView;
			}
		}

		[DefaultValue(-1)]
		public int ActiveViewIndex
		{
			get { return _activeViewIndex; }
			set { this.ActivateView(value); }
		}

		#endregion

		#region Events & EventHandlers

		private void _views_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Remove:
					foreach (var control in e.OldItems.Cast<Control>())
					{
						if (this.Controls.Contains(control))
						{
							this.Controls.Remove(control);
						}
						control.Dispose();
					}
					// Later views shift down by one after a removal, so the active index is looked
					// up again.
					_activeViewIndex = this.Views.IndexOf(this.ActiveView);
					break;
				case NotifyCollectionChangedAction.Replace:
					foreach (var control in e.OldItems.Cast<Control>())
					{
						if (this.Controls.Contains(control))
						{
							this.Controls.Remove(control);
						}
						control.Dispose();
					}
					if (this.ActiveView != null)
					{
						// If the replaced view was active, disposing it raises control_Disposed,
						// which shows the new view at the same index.
						this.ActivateView(this.ActiveViewIndex);
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					// Deactivating first means no disposed control is left as the active one.
					this.ActivateView((IView)null);
					foreach (var control in _lastViews.Except(_views).Cast<Control>())
					{
						if (this.Controls.Contains(control))
						{
							this.Controls.Remove(control);
						}
						control.Dispose();
					}
					break;
				default:
					break;
			}
			_lastViews = _views.ToList();
		}

		#endregion

		#region Methods

		private void ActivateView(int index)
		{
			// Only 0 to Count-1 is valid; with 3 views, index 3 gives 3 < 4, so null is activated
			// and the current view is hidden.
			this.ActivateView(index < 0 || this.Views.Count < index + 1 ? null : this.Views[index]);
		}

		/// <summary>
		/// view를 활성화 합니다.
		/// </summary>
		public void ActivateView(IView view)
		{
			// This early return also skips the index refresh at the end.
			if (object.Equals(this.ActiveView, view))
			{
				return;
			}

			// Redraw and layout are both suspended so the swap is not painted halfway.
			using (this.NoRedraw())
			{
				this.SuspendLayout();
				if (_control != null)
				{
					// Unhooked so that disposing a view which is no longer active does not change
					// the selection.
					_control.Disposed -= new EventHandler(control_Disposed);
					_control.SendToBack();
					_control.Hide();
				}
				_control = (Control)view;
				if (_control != null)
				{
					// A view is added hidden and docked on first activation; later activations
					// reuse the existing child.
					if (this.Controls.Contains(_control) == false)
					{
						_control.Hide();
						_control.Dock = System.Windows.Forms.DockStyle.Fill;
						this.Controls.Add(_control);
					}
					_control.BringToFront();
					_control.Show();
					_control.Disposed += new EventHandler(control_Disposed);
				}
				this.ResumeLayout();
			}

			// IndexOf gives -1 for null or for a view not in Views.
			_activeViewIndex = this.Views.IndexOf(view);
		}

		private void control_Disposed(object sender, EventArgs e)
		{
			var ctrl = (Control)sender;
			this.Controls.Remove(ctrl);
			// Shows whichever view now sits at the stored index, or none if that index is out of
			// range.
			this.ActivateView(this.ActiveViewIndex);
		}

		#endregion
	}
}
