/*
 * Event data that carries the grid row which was double-clicked.
 */
using System;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
	public class RuleGridItemDoubleClickedEventArgs : EventArgs
	{
		public RuleGridItemDoubleClickedEventArgs(RuleGridItem ruleGridItem)
		{
			this.Item = ruleGridItem;
		}
		public RuleGridItem Item { get; private set; }
	}
}
