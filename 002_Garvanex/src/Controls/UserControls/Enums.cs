namespace Garvanex.Controls.UserControls
{
    using System;

    /// <summary>
    /// Represents the borders that are displayed.
    /// </summary>
    [Flags]
    public enum Borders
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0, 
        
        /// <summary>
        /// Left border
        /// </summary>
        Left = 1, 
        
        /// <summary>
        /// Right border
        /// </summary>
        Right = 2, 

        /// <summary>
        /// The optional top border.
        /// </summary>
        Top = 4, 
        
        /// <summary>
        /// The optional bottom border.
        /// </summary>
        Bottom = 8, 
        
        /// <summary>
        /// All the borders are displayed.
        /// </summary>
        All = Left | Right | Top | Bottom
    }

    /// <summary>
    /// Warning selects the alert look of the stripe.
    /// </summary>
    public enum StripeKind
    {
        Default, 
        Warning
    }
}
