/*
 * Lists units for a storage date interval, with Days at zero. Each member's shown name is read
 * from the resource string named in its Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
	public enum DateInterval
	{
		/// <summary>
		/// Renaming a member does not change its shown text, because that text comes from the
		/// resource key.
		/// </summary>
		[Display(ResourceType = typeof(Properties.Resources), Name = "DateInterval_Days")]
		Days = 0,
		[Display(ResourceType = typeof(Properties.Resources), Name = "DateInterval_Hours")]
		Hours,
		[Display(ResourceType = typeof(Properties.Resources), Name = "DateInterval_Minutes")]
		Minutes,
	}
}
