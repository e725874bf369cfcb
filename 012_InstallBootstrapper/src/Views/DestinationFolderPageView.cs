/*
 * Shows the wizard's install folder, two language choices and the disk space needed, and writes
 * the user's edits back to the wizard view model. The base class calls RefreshContent on every
 * wizard change. While that runs, IsRefreshing is true and the handlers below skip writing, so
 * copying values into the controls does not echo them back. Both combo boxes are filled from the
 * same Locales list and differ only in the view model property they read and write.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Garvanex.Infrastructure.Utililities;

using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.Views
{
    /// <summary>The install folder, the languages of setup and of the product, and the space needed.</summary>
    public class DestinationFolderPageView : SetupPageView
    {
        private readonly TextBox _folder;
        private readonly ComboBox _installLocale;
        private readonly ComboBox _locale;
        private readonly Label _space;

        public DestinationFolderPageView()
        {
            // Captions size to their text and the second column takes the rest; row 3 holds the
            // space text spanning both columns.
            var table = new TableLayoutPanel {Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5};
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

            _folder = new TextBox {Name = "_folder", Dock = DockStyle.Fill};
            // DropDownList stops free typing, so the user can only pick one of the added entries,
            // each shown by its Text.
            _installLocale = new ComboBox {Name = "_installLocale", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Text"};
            _locale = new ComboBox {Name = "_locale", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Text"};
            _space = new Label {Name = "_space", AutoSize = true};

            table.Controls.Add(new Label {Text = Resources.SetupWizardPage_DestinationFolder_Folder, AutoSize = true, Anchor = AnchorStyles.Left}, 0, 0);
            table.Controls.Add(_folder, 1, 0);
            table.Controls.Add(new Label {Text = Resources.SetupWizardPage_DestinationFolder_InstallLanguage, AutoSize = true, Anchor = AnchorStyles.Left}, 0, 1);
            table.Controls.Add(_installLocale, 1, 1);
            table.Controls.Add(new Label {Text = Resources.SetupWizardPage_DestinationFolder_ProductLanguage, AutoSize = true, Anchor = AnchorStyles.Left}, 0, 2);
            table.Controls.Add(_locale, 1, 2);
            table.Controls.Add(_space, 0, 3);
            table.SetColumnSpan(_space, 2);
            Content.Controls.Add(table);

            _folder.TextChanged += (s, e) =>
                {
                    if (!IsRefreshing && ViewModel != null)
                        SetupWizardViewModel.InstallFolder = _folder.Text;
                };
            _installLocale.SelectedIndexChanged += (s, e) =>
                {
                    // The as-cast gives null when nothing is selected, and the null check then
                    // skips the write.
                    var entry = _installLocale.SelectedItem as ILookupEntry;
                    if (!IsRefreshing && ViewModel != null && entry != null)
                        SetupWizardViewModel.InstallLocale = (int)entry.Key;
                };
            _locale.SelectedIndexChanged += (s, e) =>
                {
                    var entry = _locale.SelectedItem as ILookupEntry;
                    if (!IsRefreshing && ViewModel != null && entry != null)
                        SetupWizardViewModel.Locale = (int)entry.Key;
                };
        }

        protected override void RefreshContent()
        {
            // Text is set only when it differs, so an unchanged folder leaves the box and the
            // user's caret in it as they are.
            if (_folder.Text != SetupWizardViewModel.InstallFolder)
                _folder.Text = SetupWizardViewModel.InstallFolder;

            RefreshLocales(_installLocale, SetupWizardViewModel.InstallLocale);
            RefreshLocales(_locale, SetupWizardViewModel.Locale);
            // Both counts are divided by 1024 before formatting, so the format receives kilobytes:
            // 2,097,152 bytes becomes 2048.
            _space.Text = string.Format(Resources.SetupWizardPage_DestinationFolder_SpaceRequired_Format, SetupWizardViewModel.BytesRequired / 1024, SetupWizardViewModel.MinimumBytesRequired / 1024);
        }

        /// <summary>
        /// Refills the box only when its items differ from the wizard's Locales, compared in order,
        /// then selects the entry whose Key equals lcid.
        /// </summary>
        private void RefreshLocales(ComboBox comboBox, int lcid)
        {
            if (!comboBox.Items.Cast<ILookupEntry>().SequenceEqual(SetupWizardViewModel.Locales))
            {
                comboBox.Items.Clear();
                foreach (ILookupEntry entry in SetupWizardViewModel.Locales)
                    comboBox.Items.Add(entry);
            }
            // When no entry matches, FirstOrDefault gives null and the box shows no selection.
            comboBox.SelectedItem = comboBox.Items.Cast<ILookupEntry>().FirstOrDefault(x => Equals(x.Key, lcid));
        }
    }
}
