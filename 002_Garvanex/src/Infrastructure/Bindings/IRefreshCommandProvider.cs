/*
 * Exposes a command that a caller can run to refresh data.
 */
namespace Garvanex.Infrastructure.Bindings
{
    using Garvanex.Infrastructure.Bindings.Commands;

    public interface IRefreshCommandProvider
    {
        ICommand RefreshCommand { get; }
    }
}
