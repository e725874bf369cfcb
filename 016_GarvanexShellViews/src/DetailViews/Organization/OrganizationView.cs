using System.Windows.Forms;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Organization
{
    /// <summary>
    /// The dialog of an organization: its Details page edits the title.
    /// </summary>
    public class OrganizationView : CsObjectView
    {
        public OrganizationView()
        {
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Resources.DataSourceView_Details,
                Image = ImageHelper.GetImage16(ImageType.File),
                Activator = () => new ViewWrapper { View = new OrganizationDetailView { ViewModel = new OrganizationDetailViewModel() }, Caption = Resources.DataSourceView_Details }
            });

            ViewModel = new OrganizationViewModel();
        }
    }

    /// <summary>
    /// The organization's Details page: its title.
    /// </summary>
    public class OrganizationDetailView : DetailPageView
    {
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _title;

        public OrganizationDetailView()
        {
            InitializeComponent();
        }

        protected override void OnBindViewModel()
        {
            var vm = (OrganizationDetailViewModel)ViewModel;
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
            Name = "OrganizationDetailView";
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
