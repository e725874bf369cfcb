/*
 * Wraps an OPC client config as a resource row. Its Enabled flag is exposed through getter and
 * setter lambdas, so views can read or toggle it generically.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Opc
{
    public class OpcTableItem : ResourceTableItem
    {
        public OpcTableItem(OpcClientConfig config) : base(config)
        {
            Enableable = new EnableableCsObject<OpcClientConfig>
            (
                config,
                x => x.Enabled,
                (x, b) => x.Enabled = b
            );
        }

        public IEnableableCsObject Enableable { get; private set; }
    }
}
