/*
 * Contract taking a DataObject: one method updates it, one answers whether it can be checked.
 */
using Garvanex.Data;

namespace Garvanex.ArchiveBackupWizard
{
    public interface IUpdate
    {
        void Update (DataObject o);
        bool CanCheck (DataObject o);
    }
}
