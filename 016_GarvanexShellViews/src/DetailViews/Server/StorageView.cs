/*
 * Shows the server's storage page as a single auto-sized button at the top. Clicking it runs the
 * StorageViewModel's command that opens the storage properties.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// The server's Storage page: opens the storage dialog (directories, quotas, retention).
    /// </summary>
    public class StorageView : DetailPageView
    {
        private GarvanexTableLayoutPanel _table;
        private GarvanexSimpleButton _openProperties;

        public StorageView()
        {
            InitializeComponent();
        }

        protected override void OnBindViewModel()
        {
            var vm = (StorageViewModel)ViewModel;
            ControlBindings.AddCommandBinding(_openProperties, vm.OpenStoragePropertiesCommand);
        }

        /// <summary>
        /// Layout stays suspended while the table and button are set up and resumes at the end, so
        /// the page is laid out only once.
        /// </summary>
        private void InitializeComponent()
        {
            _table = new GarvanexTableLayoutPanel();
            _openProperties = new GarvanexSimpleButton();
            _table.SuspendLayout();
            SuspendLayout();

            _table.ColumnCount = 1;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.RowCount = 1;
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _table.Controls.Add(_openProperties, 0, 0);
            _table.Dock = DockStyle.Top;
            _table.AutoSize = true;
            _table.Name = "_table";

            _openProperties.Name = "_openProperties";
            _openProperties.Text = Resources.StorageView_OpenStorageProperties_Text;
            _openProperties.AutoSize = true;

            Panel.Controls.Add(_table);
            Name = "StorageView";
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
