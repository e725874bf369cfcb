/*
 * Coordinates a set of page view models with the navigation bar groups and items that select them.
 * Load raises Loading, loads every page, then calls UpdateState, while Save saves every page in
 * list order. The change state is computed from the pages, validation runs every page and merges
 * their errors, and a validation error moves the navigation selection to the first invalid page.
 * ActivePageIndex finds the active page by matching each page's NavBarItem against the item at
 * ActiveItemIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Validation;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views
{
	public class MultiPageViewModel : ChangeableViewModel
	{
		#region Properties

		public MultiPageViewModel()
			: base()
		{
			this.Groups = new List<INavBarGroup>();
			this.Items = new List<INavBarItem>();
			this.Pages = new List<PageViewModel>();
			this.RegisterProperty<MultiPageViewModel, int>(x => x.ActivePageIndex, false);
			// Reports changed when any page is changed; with no pages Any returns false, so the
			// model counts as unchanged.
			this.RegisterGetIsChangedDelegate(() => { return this.Pages.Any(x => x.IsChanged); }, null, 0);
		}

		public IList<INavBarGroup> Groups
		{
			get;
			private set;
		}

		public IList<INavBarItem> Items
		{
			get;
			private set;
		}

		public IList<PageViewModel> Pages
		{
			get;
			private set;
		}

		private int _activeGroupIndex;
		public int ActiveGroupIndex
		{
			get { return _activeGroupIndex; }
			set { this.SetProperty2(ref _activeGroupIndex, value, "ActiveGroupIndex"); }
		}

		private int _activeItemIndex;
		public int ActiveItemIndex
		{
			get { return _activeItemIndex; }
			set { this.SetProperty2(ref _activeItemIndex, value, "ActiveItemIndex"); }
		}

		public int ActivePageIndex
		{
			get
			{
				// The indexer throws when Items is empty or _activeItemIndex is out of range; if
				// no page is bound to the active item, the loop ends and -1 is returned.
				var activeItem = this.Items[_activeItemIndex];
				for (int i = 0; i < this.Pages.Count; i++)
				{
					var page = this.Pages[i];
					if (page.NavBarItem == activeItem)
					{
						return i;
					}
				}
				return -1;
			}
		}

		#endregion

		#region Methods

		public virtual void Load()
		{
			// Handlers of Loading run before any page's Load, so they can still prepare or add
			// pages.
			this.OnLoading();
			foreach (var page in this.Pages)
			{
				page.Load();
			}
			this.UpdateState();
		}

		public virtual void Save()
		{
			foreach (var page in this.Pages)
			{
				page.Save();
			}
		}

		public virtual bool Closing(bool result)
		{
			return true;
		}

		public virtual void Cancel()
		{
		}

		public virtual bool Apply()
		{
			return true;
		}

		protected override ValidationResult OnValidate()
		{
			foreach (var page in this.Pages)
			{
				page.Validate();
			}
			// Validate is called on every page first so that IsValid and LastValidationResult are
			// current; with no pages All returns true and the error list is empty.
			return new ValidationResult(this.Pages.All(x => x.IsValid),this.Pages.SelectMany(x => x.LastValidationResult.ValidationErrors));
		}

		public override void RaiseValidationError()
		{
			base.RaiseValidationError();
			var invalidPage = this.Pages.FirstOrDefault(x => !x.IsValid);
			if (invalidPage != null)
			{
				// The group is selected before the item; IndexOf yields -1 when the page's group
				// or item is not in these lists.
				this.ActiveGroupIndex = this.Groups.IndexOf(invalidPage.NavBarItem.Group);
				this.ActiveItemIndex = this.Items.IndexOf(invalidPage.NavBarItem);
				invalidPage.RaiseValidationError();
			}
		}

		#region Event

		/// <summary>
		/// 페이지들을 Load하기 전에 발생합니다.
		/// </summary>
		public event EventHandler Loading;

		/// <summary>
		/// Loading 이벤트를 발생시킵니다.
		/// </summary>
		protected virtual void OnLoading()
		{
			if (this.Loading != null)
			{
				this.Loading(this, EventArgs.Empty);
			}
		}

		#endregion

		#endregion
	}
}
