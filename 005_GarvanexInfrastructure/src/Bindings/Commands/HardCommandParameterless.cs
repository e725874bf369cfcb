using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public partial class HardCommand
    {
        /// <summary>A command whose action and condition take no parameter.</summary>
        public HardCommand(Action execute, Func<bool> canExecute = null)
            : this(execute == null ? (Action<object>)null : x => execute(), canExecute == null ? (Func<object, bool>)null : x => canExecute())
        {
        }
    }
}
