/*
 * Grid view model over the restore-point list; RestoreViewModel holds the same list and refills it
 * whenever a folder is read.
 */
using System.ComponentModel;
using Garvanex.Views.Grids;

namespace Garvanex.Wizards.BackupRestore
{
    public class RestorePointsViewModel : GridViewModel<RestorePointGridItem>
    {
        public RestorePointsViewModel(BindingList<RestorePointGridItem> items)
            : base(items)
        {
        }
    }
}
