/*
 * Groups Windows Forms helpers: recursive localisation of control text, and a folder picker that
 * chooses between the common-file-dialog folder picker and the older FolderBrowserDialog. It also
 * holds extension methods that wrap strings in the inline HTML-like markup used by DevExpress
 * controls, and a settings base class that tracks whether user settings still need upgrading from
 * an earlier version.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Infrastructure.Tools
{
    public static class Tools
    {
#region Control Helpers
        /// <summary>
        /// Localises the Text of this control and of every child, depending on how deep it is
        /// nested. GarvanexXtraView children are skipped together with all of their descendants.
        /// </summary>
        public static void ParseControl(this Control control)
        {
            // Failures from translating or assigning the text are swallowed, so one bad control
            // does not stop its children from being processed.
            try
            {
                if(!string.IsNullOrWhiteSpace(control.Text))
                {
                    var ui = Controls.UiGlobals.ToUi(control.Text);
                    // Text is assigned only when the translation differs from the current text.
                    if(ui != control.Text)
                        control.Text = ui;
                }
            }
            // ReSharper disable EmptyGeneralCatchClause
            catch(Exception)
            {
            }
            // ReSharper restore EmptyGeneralCatchClause

            foreach(Control c in control.Controls)
            {
                // Only children are tested for GarvanexXtraView; the control that ParseControl was
                // called on is processed even if it is one.
                if(!(c is Controls.Controls.GarvanexXtraView))
                    c.ParseControl();
            }
        }
#endregion

#region Folder browser
        private static bool BrowseForFolderVista(ref string path, IWin32Window owner = null)
        {
            // Browse Vista-style
            var d = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
            {
                IsFolderPicker = true,
                InitialDirectory = path,
                Multiselect = false,
            };

            // Without an owner, the dialog is shown unparented.
            var handle = owner != null ? owner.Handle : IntPtr.Zero;

            var res = handle == IntPtr.Zero
                ? d.ShowDialog()
                : d.ShowDialog ( handle );

            // On cancel, path is left unchanged and false is returned; only OK overwrites it with
            // the chosen folder.
            if(res != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                return false;

            path = d.FileName;
            return true;
        }

        private static bool BrowseForFolderXp(ref string path, IWin32Window owner = null)
        {
            // Browse XP-way
            var dlg = new FolderBrowserDialog {SelectedPath = path, ShowNewFolderButton = true};
            if(dlg.ShowDialog(owner) != DialogResult.OK)
                return false;
            path = dlg.SelectedPath;
            return true;
        }

        /// <summary>
        /// path is both the starting folder and, on success, the result. The newer picker is used
        /// whenever the platform supports it.
        /// </summary>
        public static bool BrowseForFolder(ref string path, IWin32Window owner = null)
        {
            // Pick the platform's way of browsing
            if(!Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog.IsPlatformSupported)
                return BrowseForFolderXp(ref path, owner);
            return BrowseForFolderVista(ref path, owner);
        }
#endregion
    }

    public static class DxHtmlTools
    {
        // http://documentation.devexpress.com/WindowsForms/clsDevExpressXtraRichEditDocumentModelTextRun_ToHtmltopic.aspx
        public enum ImageVerticalAlignment
        {
            Center,
            Top,
            Bottom,
        }

        public static string EscapeHtmlTags(this string source)
        {
            // Each '<' is doubled, so "a<b" becomes "a<<b"; '>' is left alone.
            return source.Replace("<", "<<");
        }

        public static string Italize(this string value)
        {
            return "<i>" + value + "</i>";
        }

        public static string Bold(this string value)
        {
            return "<b>" + value + "</b>";
        }

        public static string Underline(this string value)
        {
            return "<u>" + value + "</u>";
        }

        public static string Link(this string link, string display = null)
        {
            // Without display text the link itself is shown: Link("x") gives <href="x">x</href>.
            return string.Format("<href=\"{0}\">{1}</href>", link, display ?? link);
        }

        public static string AppendImageTag(this string value, string image, ImageVerticalAlignment align=ImageVerticalAlignment.Bottom)
        {
            // A null value is treated as empty, and the alignment is written in lower case, so
            // Bottom becomes "bottom".
            return (value??"")+string.Format ( "<image={0};align={1}>", image, align.ToString().ToLowerInvariant() );
        }

        public static string AppendImageTag(this string value, ImageType imageType, ImageVerticalAlignment align = ImageVerticalAlignment.Bottom)
        {
            return (value ?? "") + string.Format("<image={0};align={1}>", Formatters.ImageTypeToHtmlStringFormatter.GetBuiltInImageTag(imageType), align.ToString().ToLowerInvariant());
        }

        public enum SizeKind
        {
            Absolute,
            Relative,
        }

        public static string Size(this string text, int size, SizeKind sizeKind=SizeKind.Absolute)
        {
            string sign;
            int value;
            switch (sizeKind)
            {
                case SizeKind.Absolute:
                    sign = null;
                    value = size;
                    break;
                case SizeKind.Relative:
                    // Relative sizes carry an explicit sign: 3 gives "<size=+3>" and -3 gives
                    // "<size=-3>", while zero gives "+0". Absolute leaves sign null, which
                    // string.Format prints as nothing.
                    sign = size >= 0 ? "+" : "-";
                    value = Math.Abs(size);
                    break;
                default:
                    // Reached only for values outside the two defined kinds.
                    throw new ArgumentOutOfRangeException("sizeKind", sizeKind, null);
            }

            return string.Format ( "<size={0}{1}>{2}</size>", sign, value, text );

        }
    }

    public abstract class UpgradableSettings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// User-scoped flag that defaults to true, so fresh settings report that an upgrade is
        /// needed until Upgrade runs.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Configuration.DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get
            {
                return ((bool)(this["UpgradeRequired"]));
            }
            set
            {
                this["UpgradeRequired"] = value;
            }
        }

        public void Reset(bool upgradeRequired)
        {
            // base.Reset restores the defaults, which would make UpgradeRequired true again, so
            // the caller's value is applied afterwards.
            base.Reset ( );
            this.UpgradeRequired = upgradeRequired;
        }

        public override void Upgrade()
        {
            // Pulls in values from the earlier settings version first, then clears the flag.
            base.Upgrade();
            this.UpgradeRequired = false; // ensures that upgrade is done only once
        }
    }
}
