using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Migration.Views
{
    /// <summary>
    /// The detail view model of a migration page as the import action editor sees it: the actions
    /// offered for the current migration and the chosen one.
    /// </summary>
    public interface IMigrationDetailViewModel : ICommandViewModel
    {
        BindingList<ILookupEntry> MigrationActions { get; }

        MigrationAction MigrationAction { get; set; }
    }
}
