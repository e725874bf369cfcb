/*
 * Cancelable event arguments that also carry an integer Index.
 */
using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings
{
	public class RemovingEventHandlerArgs : CancelEventArgs
	{
		public int Index { get; set; }
	}
}
