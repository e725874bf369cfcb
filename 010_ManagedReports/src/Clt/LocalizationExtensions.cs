using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Clt.Localization
{
	public static class LocalizationExtensions
	{
		/// <summary>
		/// The localized name from the member's Display attribute; a member without one shows its
		/// own name.
		/// </summary>
		public static string GetDisplayName(this Enum value)
		{
			var field = value.GetType().GetField(value.ToString());
			var display = field == null ? null : field.GetCustomAttributes(typeof(DisplayAttribute), false).OfType<DisplayAttribute>().FirstOrDefault();
			return display != null ? display.GetName() : value.ToString();
		}
	}
}
