// Stand-in for the Windows API Code Pack's common file dialogs (Microsoft.WindowsAPICodePack.Dialogs):
// the open dialog that picks a folder or a file, shown here through the WinForms FolderBrowserDialog
// and OpenFileDialog.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>How a common file dialog was closed.</summary>
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    /// <summary>The common part of the file dialogs: the starting folder and the chosen name.</summary>
    public abstract class CommonFileDialog : IDisposable
    {
        /// <summary>The WinForms dialogs that show these dialogs exist wherever WinForms runs.</summary>
        public static bool IsPlatformSupported
        {
            get { return true; }
        }

        public string InitialDirectory { get; set; }

        public string Title { get; set; }

        /// <summary>The chosen folder or file; set when the dialog closes with Ok.</summary>
        public string FileName { get; protected set; }

        public CommonFileDialogResult ShowDialog()
        {
            return Show(null);
        }

        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle)
        {
            return Show(ownerWindowHandle == IntPtr.Zero ? null : new OwnerWindow(ownerWindowHandle));
        }

        protected abstract CommonFileDialogResult Show(IWin32Window owner);

        public void Dispose()
        {
        }

        private sealed class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }

    /// <summary>The open dialog: picks one folder (IsFolderPicker) or one file.</summary>
    public class CommonOpenFileDialog : CommonFileDialog
    {
        public bool IsFolderPicker { get; set; }

        /// <summary>Only one item is chosen; more than one cannot be picked here.</summary>
        public bool Multiselect { get; set; }

        protected override CommonFileDialogResult Show(IWin32Window owner)
        {
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? string.Empty, ShowNewFolderButton = true })
                {
                    if (!string.IsNullOrEmpty(Title))
                        dialog.Description = Title;
                    if (dialog.ShowDialog(owner) != DialogResult.OK)
                        return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }

            using (var dialog = new OpenFileDialog { InitialDirectory = InitialDirectory ?? string.Empty, Multiselect = false })
            {
                if (!string.IsNullOrEmpty(Title))
                    dialog.Title = Title;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = dialog.FileName;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
