/*
 * A page view model bound to a navigation bar item, copying its own IsChanged onto that item
 * whenever it changes. Load and Save are empty virtual hooks.
 */
using System;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views
{
	public class PageViewModel : ChangeableViewModel
	{
		#region Properties

		private INavBarItem _navBarItem;
		public INavBarItem NavBarItem
		{
			get
			{
				return _navBarItem;
			}
			set
			{
				// The handler is unhooked before the item is replaced and hooked only for a
				// non-null item, so it runs at most once per change and never sees a null
				// NavBarItem.
				if (_navBarItem != null)
				{
					this.IsChangedChanged -= new EventHandler(PageViewModel_IsChangedChanged);
				}
				_navBarItem = value;
				if (_navBarItem != null)
				{
					this.IsChangedChanged += new EventHandler(PageViewModel_IsChangedChanged);
				}
			}
		}

		public virtual void Load() { }

		public virtual void Save() { }

		void PageViewModel_IsChangedChanged(object sender, EventArgs e)
		{
			this.NavBarItem.IsChanged = this.IsChanged;
		}

		#endregion
	}
}
