/*
 * Tracks a set of registered controls and shows one popup at a time for whichever of them gains
 * focus; ShowingPopup handlers choose and place the popup. Focus, lost-focus and visibility events
 * are acted on through BeginInvoke, so each decision runs after the current focus change has
 * settled. While a popup is open, Owner and Popup are set and their focus and visibility events
 * are watched. Leave raises HidingPopup, then unhooks those handlers and clears both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Tools
{
	/// <summary>
	/// Менеджер всплывающих оконок
	/// </summary>
	public class PopupManager
	{
		/// <summary>
		/// A handler either sets Cancel or sets Popup, since Enter subscribes to the popup's
		/// LostFocus.
		/// </summary>
		public class PopupShowingEventArgs : CancelEventArgs
		{
			public PopupShowingEventArgs(Control owner)
			{
				Owner = owner;
			}

			public Control Owner { get; private set; }
			public Control Popup { get; set; }
		}

		public class PopupEventArgs : EventArgs
		{
			public PopupEventArgs(Control owner, Control popup)
			{
				Owner = owner;
				Popup = popup;
			}

			public Control Owner { get; private set; }
			public Control Popup { get; private set; }
		}
		public event EventHandler<PopupShowingEventArgs> ShowingPopup;
		public event EventHandler<PopupEventArgs> HidingPopup;
		public Control Owner { get; private set; }
		public Control Popup { get; private set; }
		public bool HideOnConteinerLostFocus { get; set; }

		private readonly ISet<Control> _controls = new HashSet<Control>();

		private void Control_GotFocus(object sender, EventArgs e)
		{
			var control = (Control)sender;
			control.BeginInvoke(new Action(() => Enter(control)));
		}

		/// <summary>
		/// Does nothing while a popup is open, so another focused control gets no popup until the
		/// current one is left.
		/// </summary>
		private void Enter(Control control)
		{
			if (Owner != null)
				return;

			var args = new PopupShowingEventArgs(control);

			OnShowingPopup(args);

			if (args.Cancel)
				return;

			Popup = args.Popup;

			Owner = args.Owner;

			Popup.LostFocus += LostFocus;
			Owner.LostFocus += LostFocus;
			Owner.VisibleChanged += VisibleChanged;
		}

		private void Leave(bool force)
		{
			if (Owner == null)
				return;

			var container = Owner.TopLevelControl as ContainerControl;

			// When focus has left the top-level form, or that form is not a ContainerControl,
			// HideOnConteinerLostFocus decides. Otherwise the popup hides once neither the owner
			// nor the popup is the form's active control.
			var none =
				(container == null ||
				 container.ContainsFocus == false)
					? HideOnConteinerLostFocus
					: (Owner != container.ActiveControl &&
					   Popup != container.ActiveControl);

			if (force || none)
			{
				var args = new PopupEventArgs(Owner, Popup);

				OnHidingPopup(args);

				Popup.LostFocus -= LostFocus;
				Owner.LostFocus -= LostFocus;
				Owner.VisibleChanged -= VisibleChanged;

				Popup = null;
				Owner = null;
			}
		}

		private void LostFocus(object sender, EventArgs e)
		{
			((Control)sender).BeginInvoke(new Action(() => Leave(false)));
		}

		/// <summary>
		/// Registering the same control twice attaches GotFocus only once.
		/// </summary>
		public void Register(Control control)
		{
			if (_controls.Contains(control))
				return;

			control.GotFocus += Control_GotFocus;
			_controls.Add(control);
		}

		private void VisibleChanged(object sender, EventArgs e)
		{
			if (!((Control)sender).Visible)
				((Control)sender).BeginInvoke(new Action(() => Leave(true)));
		}

		/// <summary>
		/// Controls that are not registered are ignored. If the control owns the open popup, the
		/// popup is hidden by force on a later message-loop pass.
		/// </summary>
		public void Unregister(Control control)
		{
			if (!_controls.Remove(control))
				return;

			if (Owner == control)
				Owner.BeginInvoke(new Action(() => Leave(true)));

			control.GotFocus -= Control_GotFocus;
		}

		protected virtual void OnShowingPopup(PopupShowingEventArgs e)
		{
			var handler = ShowingPopup;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnHidingPopup(PopupEventArgs e)
		{
			var handler = HidingPopup;
			if (handler != null) handler(this, e);
		}
	}
}
