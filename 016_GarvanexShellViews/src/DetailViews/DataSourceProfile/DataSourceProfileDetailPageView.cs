using System.Windows.Forms;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    /// <summary>
    /// The data source profile's details page: its title.
    /// </summary>
    public class DataSourceProfileDetailPageView : DetailPageView
    {
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _title;

        public DataSourceProfileDetailPageView()
        {
            InitializeComponent();
        }

        protected override void OnBindViewModel()
        {
            var vm = (DataSourceProfileDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title);
        }

        private void InitializeComponent()
        {
            _table = new GarvanexTableLayoutPanel();
            _title = new GarvanexTextBox();
            _table.SuspendLayout();
            SuspendLayout();

            _table.ColumnCount = 1;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _table.RowCount = 1;
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _table.Controls.Add(_title, 0, 0);
            _table.Dock = DockStyle.Top;
            _table.AutoSize = true;
            _table.Name = "_table";

            _title.Dock = DockStyle.Fill;
            _title.Name = "_title";
            _title.Caption = Resources.TableView_TitleColumn_Caption;

            Panel.Controls.Add(_table);
            Name = "DataSourceProfileDetailPageView";
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
