namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// A page of the archive backup wizard; the wizard dialog hands every page the wizard's view
    /// model.
    /// </summary>
    public class PageView : Garvanex.Infrastructure.Bindings.PageView
    {
        protected ArchiveBackupViewModel ArchiveBackupViewModel
        {
            get { return (ArchiveBackupViewModel)ViewModel; }
        }
    }
}
