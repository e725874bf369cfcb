namespace Garvanex.Infrastructure.Validation
{
    /// <summary>How an action's target or an event's source is used by its page.</summary>
    public enum UseOption
    {
        /// <summary>The page has no target or source.</summary>
        None,

        /// <summary>A target or source may be picked.</summary>
        Optional,

        /// <summary>A target or source must be picked.</summary>
        Required
    }
}
