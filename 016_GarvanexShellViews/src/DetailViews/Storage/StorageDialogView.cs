/*
 * Dialog view for storage settings that declares StorageDialogViewModel as its view model and sets
 * OK and Cancel captions from resources.
 */
namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public partial class StorageDialogView : MultiDetailPageView
    {
        public StorageDialogView()
        {
            InitializeComponent();
            ViewModelType = typeof(StorageDialogViewModel);
            _okButton.Text = Properties.Resources.StorageDialogView_OkButtonText;
            _cancelButton.Text = Properties.Resources.StorageDialogView_CancelButtonText;
        }
    }
}
