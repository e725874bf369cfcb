/*
 * Matches grid rows by their source and event pair only, so rules firing on the same event from
 * the same source count as equal whatever their action.
 */
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
	public class RuleGridItemEventComparer : IEqualityComparer<RuleGridItem>
	{
		#region IEqualityComparer<RuleGridItem> Members

		public bool Equals(RuleGridItem x, RuleGridItem y)
		{
			return x.Rule.EventId == y.Rule.EventId && x.Rule.SourceId == y.Rule.SourceId;
		}

		public int GetHashCode(RuleGridItem obj)
		{
			return HashHelper.GetHashCode(obj.Rule.SourceId, obj.Rule.EventId);
		}
		#endregion
	}
}
