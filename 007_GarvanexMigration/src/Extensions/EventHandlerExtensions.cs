using System;

namespace Garvanex.Infrastructure.Extensions
{
    /// <summary>
    /// Raises an event through the handler field; a field with no subscribers is null and raises
    /// nothing.
    /// </summary>
    public static class EventHandlerExtensions
    {
        public static void Raise(this EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
