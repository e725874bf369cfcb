/*
 * Supplies an audit event filter with event classes, a bindable list of event types and a flag for
 * showing the classes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CentralServer.Audit;

namespace Garvanex.Shell.Views.DetailViews.Shared.Audit
{
	public interface IEventFilterViewModel
	{
		IList<EventClass> Classes { get; }
		BindingList<EventType> Events { get; }
		bool ShowClasses { get; }
	}
}
