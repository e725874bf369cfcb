/*
 * A lookup entry holding a key object, display text and a description, with no behaviour of its
 * own.
 */
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Controls.UserControls
{
    public class RadioListItem : ILookupEntryWithDescription
    {
        public object Key { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
