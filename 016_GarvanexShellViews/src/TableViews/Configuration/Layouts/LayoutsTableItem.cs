/*
 * Wraps a single layout or layout group as a table row, relying on the shared resource-row base
 * for both.
 */
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.Layouts
{
	public class LayoutsTableItem: ResourceTableItem
	{
		public LayoutsTableItem(Layout layout)
			: base(layout)
		{
		}

		public LayoutsTableItem(LayoutGroup layoutGroup)
			: base(layoutGroup)
		{
		}
	}
}
