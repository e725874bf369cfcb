using System.Collections;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// A view model over a list of grid rows, as the rows' ListChanged sender.
    /// </summary>
    public interface IItemList
    {
        IList Items { get; }
    }
}
