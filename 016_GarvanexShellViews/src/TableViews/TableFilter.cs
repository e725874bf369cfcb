/*
 * Filters items in a table view. An item is shown when either predicate accepts it, but only
 * GetIsVisible decides whether it is counted, and a predicate left unset counts as rejecting.
 * IsActive, IsEnabled and Text are stored through SetProperty, and IsEnabled starts as true.
 */
using Garvanex.Infrastructure.Bindings;
using System;
using System.ComponentModel;

namespace Garvanex.Shell.Views.TableViews
{
    [Localizable(false)]
    public class TableFilter<T> : ViewModel, IFilter where T: ITableItem
    {
        bool _isActive, _isEnabled = true;
        public Func<T, bool> GetIsVisible { get; set; }
        public Func<T, bool> GetIsVisibleNoCount { get; set; }

        public bool GetIsItemVisible(T item)
        {
            // && binds tighter than ||, so this reads (GetIsVisible accepts) or
            // (GetIsVisibleNoCount accepts); with both null the item is hidden.
            return GetIsVisible != null && GetIsVisible(item) || GetIsVisibleNoCount != null && GetIsVisibleNoCount(item);
        }

        public bool GetIsItemCounted(T item)
        {
            return GetIsVisible != null && GetIsVisible(item);
        }

        public Func<int, string> ComposeText { get; set; }


		public bool IsActive
		{
			get { return _isActive; }
            set { SetProperty(ref _isActive, value); }
		}

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        string _text;

        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }
    }
}
