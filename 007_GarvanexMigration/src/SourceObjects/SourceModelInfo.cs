/*
 * Holds the source-side description of a device model, and pairs a device with that description.
 */
using CentralServer;

namespace Garvanex.Migration.SourceObjects
{
    public class SourceModelInfo
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Vendor { get; set; }

        public string Driver { get; set; }
    }

    public class SourceDevice
    {
        public Device Device { get; set; }
        public SourceModelInfo SourceModelInfo { get; set; }
    } 
}
