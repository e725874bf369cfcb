/*
 * Drives a table view through a settable context, update and notification state, refresh and reset
 * calls, a path of strings and search text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.TableViews
{
	public interface ITableViewModel : IViewModel, INotifyPropertyChanged, ISearchable
	{
		TableViewContext Context { get; set; }
		bool IsUpdating { get; }
		string Notification { get; }
		bool SupportsNotification { get; }

		void Refresh();
		void Reset();

		IList<string> GetPath();
		/// <summary>
		/// The search text comes with a separate refresh flag, chosen at each call.
		/// </summary>
		void SetSearchString(string search, bool shouldRefresh);
	}
}
