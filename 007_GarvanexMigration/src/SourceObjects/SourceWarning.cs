/*
 * Carries the text of one warning raised by a source data provider.
 */
using CentralServer;

namespace Garvanex.Migration.SourceObjects
{
    public class SourceWarning
    {
        public string Text { get; set; }
    }
}
