/*
 * Defines the three pages of the backup flow, plus PageLayout, which builds the table, labels and
 * check boxes every page uses. Each page lays its controls into a three-column table inside the
 * inherited panel. In BindViewModel each page first lets the base page bind the footer, then binds
 * its Exit button and its controls to the wizard's Backup view model. The options page binds
 * two-way, the progress page maps Percent onto its bar, and the completed page shows the file
 * name.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// First backup page: the file to write, its description and the groups of data it holds.
    /// </summary>
    public class BackupView : BackupRestorePageView
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these controls exist when the
        /// constructor lays them out.
        /// </summary>
        private readonly TableLayoutPanel _table = PageLayout.CreateTable();
        private readonly GarvanexLabel _caption = PageLayout.CreateLabel("Back up the server's data into a file.");
        private readonly TextBox _filename = new TextBox { Name = "_filename", Dock = DockStyle.Fill };
        private readonly GarvanexSimpleButton _browse = new GarvanexSimpleButton { Name = "_browse", Text = "Browse...", Size = new System.Drawing.Size(90, 24) };
        private readonly TextBox _description = new TextBox { Name = "_description", Dock = DockStyle.Fill };
        private readonly CheckBox _configuration = PageLayout.CreateCheckBox("_configuration", "Configuration");
        private readonly CheckBox _events = PageLayout.CreateCheckBox("_events", "Events");
        private readonly CheckBox _audit = PageLayout.CreateCheckBox("_audit", "Audit");
        private readonly CheckBox _vca = PageLayout.CreateCheckBox("_vca", "VCA data");

        public BackupView()
        {
            // The first backup page has nothing before it, so Back is hidden while Next and Cancel
            // stay.
            IsPreviousVisible = false;
            _header.Text = "Backup";

            _table.Controls.Add(_caption, 0, 0);
            // The caption spans all three columns; the description box spans the editor and button
            // columns because it has no Browse button.
            _table.SetColumnSpan(_caption, 3);
            _table.Controls.Add(PageLayout.CreateLabel("File:"), 0, 1);
            _table.Controls.Add(_filename, 1, 1);
            _table.Controls.Add(_browse, 2, 1);
            _table.Controls.Add(PageLayout.CreateLabel("Description:"), 0, 2);
            _table.Controls.Add(_description, 1, 2);
            _table.SetColumnSpan(_description, 2);
            // The check boxes sit in the editor column, under the text boxes.
            _table.Controls.Add(_configuration, 1, 3);
            _table.Controls.Add(_events, 1, 4);
            _table.Controls.Add(_audit, 1, 5);
            _table.Controls.Add(_vca, 1, 6);
            _panel.Controls.Add(_table);
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            var backup = BackupRestoreViewModel.Backup;
            // The base page leaves Exit unbound, so each page binds it here.
            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel, x => x.ExitCommand);
            ControlBindings.AddCommandBinding(_browse, backup.SelectFileCommand);
            // OnPropertyChanged writes to the view model on each change of the control's value,
            // not when focus leaves the control.
            ControlBindings.AddBinding(_filename, x => x.Text, backup, x => x.Filename, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_description, x => x.Text, backup, x => x.Description, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_configuration, x => x.Checked, backup, x => x.IncludeConfiguration, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_events, x => x.Checked, backup, x => x.IncludeEvents, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_audit, x => x.Checked, backup, x => x.IncludeAudit, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_vca, x => x.Checked, backup, x => x.IncludeVca, DataSourceUpdateMode.OnPropertyChanged);
            // Enabled flows only from the view model's AllowChange flags to the boxes, never back.
            ControlBindings.AddOneWayBinding(_configuration, x => x.Enabled, backup, x => x.AllowChangeConfiguration);
            ControlBindings.AddOneWayBinding(_events, x => x.Enabled, backup, x => x.AllowChangeEvents);
            ControlBindings.AddOneWayBinding(_audit, x => x.Enabled, backup, x => x.AllowChangeAudit);
            ControlBindings.AddOneWayBinding(_vca, x => x.Enabled, backup, x => x.AllowChangeVca);
        }
    }

    /// <summary>
    /// The backup running: its progress and Cancel.
    /// </summary>
    public class BackupProgressView : BackupRestorePageView
    {
        private readonly TableLayoutPanel _table = PageLayout.CreateTable();
        private readonly GarvanexLabel _caption = PageLayout.CreateLabel("Backing up the server's data...");
        private readonly ProgressBar _progress = new ProgressBar { Name = "_progress", Dock = DockStyle.Fill, Minimum = 0, Maximum = 100 };

        public BackupProgressView()
        {
            IsPreviousVisible = false;
            IsNextVisible = false;
            _header.Text = "Backup";

            _table.Controls.Add(_caption, 0, 0);
            _table.SetColumnSpan(_caption, 3);
            _table.Controls.Add(_progress, 0, 1);
            _table.SetColumnSpan(_progress, 3);
            _panel.Controls.Add(_table);
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel, x => x.ExitCommand);
            // The value is clamped to 0..100 because a ProgressBar throws when Value falls outside
            // Minimum and Maximum; a Percent of 130 shows 100, and -5 shows 0.
            ControlBindings.AddActionBinding(_progress, BackupRestoreViewModel.Backup, (control, model) => control.Value = Math.Max(0, Math.Min(100, model.Percent)));
        }
    }

    /// <summary>
    /// The backup is written.
    /// </summary>
    public class BackupCompletedView : BackupRestorePageView
    {
        private readonly TableLayoutPanel _table = PageLayout.CreateTable();
        private readonly GarvanexLabel _caption = PageLayout.CreateLabel("The backup was created successfully.");
        private readonly GarvanexLabel _file = PageLayout.CreateLabel(string.Empty);

        public BackupCompletedView()
        {
            IsPreviousVisible = false;
            IsNextVisible = false;
            // Only Exit remains on the completed page.
            IsCancelVisible = false;
            _header.Text = "Backup";

            _table.Controls.Add(_caption, 0, 0);
            _table.SetColumnSpan(_caption, 3);
            _table.Controls.Add(_file, 0, 1);
            _table.SetColumnSpan(_file, 3);
            _panel.Controls.Add(_table);
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel, x => x.ExitCommand);
            // The label starts empty and shows Backup.Filename through a one-way binding.
            ControlBindings.AddOneWayBinding(_file, x => x.Text, BackupRestoreViewModel.Backup, x => x.Filename);
        }
    }

    /// <summary>
    /// Builds the controls the pages of the wizard share.
    /// </summary>
    internal static class PageLayout
    {
        /// <summary>
        /// A table of label, editor and button columns; its rows take their controls' height, but
        /// <paramref name="fillRow"/> (or the space under the last row) takes what is left.
        /// </summary>
        public static TableLayoutPanel CreateTable(int fillRow = -1)
        {
            // In the three columns, the label and button columns size to their content and the
            // middle column takes all remaining width.
            var table = new TableLayoutPanel
            {
                Name = "_table",
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                ColumnCount = 3,
                AutoScroll = true
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // Eight rows are styled, and only fillRow stretches when it is 0 to 7; CreateTable(2)
            // makes the third row take the spare height.
            for (var row = 0; row < 8; row++)
                table.RowStyles.Add(row == fillRow ? new RowStyle(SizeType.Percent, 100F) : new RowStyle(SizeType.AutoSize));
            // With the default of -1 a ninth, stretching row style is appended. A fillRow of 8 or
            // more matches no row and adds none, so nothing stretches.
            if (fillRow < 0)
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            return table;
        }

        public static GarvanexLabel CreateLabel(string text)
        {
            // A label anchored only to the left stays at the left of its cell and is centred
            // vertically against a taller control beside it.
            return new GarvanexLabel { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
        }

        public static CheckBox CreateCheckBox(string name, string text)
        {
            return new CheckBox { Name = name, Text = text, AutoSize = true };
        }
    }
}
