/*
 * Shows a caption above a list box whose rows come from the view model's ItemsSource, each row
 * shown by its Title property. The row chosen in the box is written back as the view model's
 * Current, if the view model implements ICurrent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    /// <summary>
    /// A captioned list of the items of a ListViewModel; the chosen item becomes the view model's
    /// current item.
    /// </summary>
    public class ListView : GarvanexXtraUserControl
    {
        private Label _caption;
        private ListBox _list;
        private IListViewModel _viewModel;

        public ListView()
        {
            _caption = new Label { Dock = DockStyle.Top, Height = 22, Name = "_caption" };
            _list = new ListBox { Dock = DockStyle.Fill, Name = "_list", DisplayMember = "Title", IntegralHeight = false };
            _list.SelectedIndexChanged += List_SelectedIndexChanged;
            Controls.Add(_list);
            // The caption is added last, so WinForms docks it first at the top, and the Fill list
            // takes the space that is left.
            Controls.Add(_caption);
            Size = new Size(300, 300);
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        public IListViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                _list.DataSource = value != null ? value.ItemsSource : null;
                if (value != null)
                {
                    // Pushes the box's selection into Current once, so Current is set right after
                    // binding even if assigning DataSource raised no selection change.
                    List_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null view model, or one without ICurrent, gives null here, so selection changes
            // are then ignored.
            var current = _viewModel as ICurrent;
            if (current != null)
            {
                current.Current = _list.SelectedItem;
            }
        }
    }
}
