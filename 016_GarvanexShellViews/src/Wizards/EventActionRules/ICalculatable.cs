/*
 * Lets an event-action rule item compute its fields from an entity set.
 */
using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
	public interface ICalculatable
	{
		void CalculateFields(EntitySet entitySet);
	}
}
