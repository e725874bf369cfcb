/*
 * A grid view model whose rows are BaseTableItem wrappers.
 */
using Garvanex.Views.Grids;

namespace Garvanex.ArchiveBackupWizard
{
    public class ItemTable : GridViewModel<BaseTableItem>
    {
        public ItemTable() : base(null)
        {
        }
    }
}
