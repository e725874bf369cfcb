/*
 * Lays out one captioned text box at the top of the page and binds its text two-way to the view
 * model's Title.
 */
using System.Windows.Forms;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// A details page that edits only the object's title (the view model's Title).
    /// </summary>
    public class TitleDetailPageView : DetailPageView
    {
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _title;

        protected TitleDetailPageView(string name)
        {
            InitializeComponent(name);
        }

        protected override void OnBindViewModel()
        {
            // The view model must implement ITitleProvider; any other type throws
            // InvalidCastException.
            var vm = (ITitleProvider)ViewModel;
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title);
        }

        private void InitializeComponent(string name)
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
            Shared.SimpleDetailPageView.HideDescription(_title);

            Panel.Controls.Add(_table);
            Name = name;
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
