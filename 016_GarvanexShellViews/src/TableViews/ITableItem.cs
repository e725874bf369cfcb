/*
 * Makes table rows comparable and gives them settable visibility and selection flags.
 */
using System;

namespace Garvanex.Shell.Views.TableViews
{
	public interface ITableItem : IComparable
	{
		bool IsVisible { get; set; }
		bool IsSelected { get; set; }
	}
}
