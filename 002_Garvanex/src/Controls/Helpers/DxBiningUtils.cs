using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Helpers
{
	/// <summary>
	/// Holds one extension method on Control that takes a DxPropertyErrorManager.
	/// </summary>
	internal static class DxBiningUtils
	{
		public static void SetupErrorProvider(this Control control, DxPropertyErrorManager manager)
		{
		}
	}
}
