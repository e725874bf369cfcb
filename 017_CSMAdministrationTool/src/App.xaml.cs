/*
 * Sets the process exit code on application shutdown from a static value on FrameViewModel.
 */
using CSM.Shared;
using System.Windows;

namespace CSM.AdministrationTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnExit(ExitEventArgs e)
        {
            // Cast to int because ApplicationExitCode takes an integer.
            e.ApplicationExitCode = (int)FrameViewModel.ExitCode;
        }
    }
}
