/*
 * Lists table item statuses, with None at zero. Each member's shown name is a resource string read
 * through its Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Garvanex.Shell.Views.TableViews
{
	public enum TableItemStatus
	{
		/// <summary>
		/// Resource keys follow the TableItemStatus_ prefix, so a new member needs a matching key
		/// under that prefix for its text.
		/// </summary>
		[Display(ResourceType = typeof(Properties.Resources), Name = "TableItemStatus_None")]
		None = 0,
		[Display(ResourceType = typeof(Properties.Resources), Name = "TableItemStatus_Unknown")]
		Unknown,
		[Display(ResourceType = typeof(Properties.Resources), Name = "TableItemStatus_Success")]
		Success,
		[Display(ResourceType = typeof(Properties.Resources), Name = "TableItemStatus_Critical")]
		Critical,
		[Display(ResourceType = typeof(Properties.Resources), Name = "TableItemStatus_Disabled")]
		Disabled
	}
}
