namespace Garvanex.Shell.Views.BulkEdit.Device
{
    /// <summary>
    /// The bulk edit dialog of the selected devices.
    /// </summary>
    public class DeviceView : MultiDetailPageView
    {
        public DeviceView()
        {
            ViewModelType = typeof(DevicesDialogViewModel);
        }
    }
}
