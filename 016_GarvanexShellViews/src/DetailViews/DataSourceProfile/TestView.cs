/*
 * Shows test output lines in a read-only, single-selection grid inside a closable dialog. The
 * constructor binds five columns to LineGridItem members and ties the view to TestViewModel, whose
 * items fill the grid. Closing goes through a surrogate cancel button whose Clicked event closes
 * the dialog model with false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Grids;
using Garvanex.Views.Grids;
using static Garvanex.Controls.UiGlobals;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using Garvanex.Infrastructure.Bindings;
using CentralServer;
using Garvanex.Controls.Grids.Heplers;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public partial class TestView : TableView, IDialogView
    {
        readonly IDialogViewModel _dialogViewModel = new DialogViewModel() { CanClose = true, Caption = "Test", IconBitmap = Images.icon_16_data_source_profile };

        public TestView()
        {
            InitializeComponent();
            ViewModelType = typeof(TestViewModel);
            // Flags is shown as text and sorted by its string form, while Text and Variables use
            // natural ordering.
            GridViewBinder.AddColumn(c => c.NewColumn<LineGridItem, int>(GridColumnType.Number, "Line", 50, x => x.Index))
                          .AddColumn(c => c.NewTextColumn<LineGridItem, string>("Data Id", 50, x => x.DataId).CompareWith(Comparers.DefaultStringComparer))
                          .AddColumn(c => c.NewTextColumn<LineGridItem, PosConfigRuleFlags>("Flags", 100, x => x.Flags).CompareWith(Comparers.DefaultStringComparer))
                          .AddColumn(c => c.NewColumn<LineGridItem, string>(GridColumnType.Text, "Text", 400, x => x.Text).CompareWith(Comparers.NaturalStringComparer))
                          .AddColumn(c => c.NewColumn<LineGridItem, string>(GridColumnType.Text, "Variables", 400, x => x.Variables).CompareWith(Comparers.NaturalStringComparer));
            _gridView.Readonly().MultiSelect(false).CapitalizeColumnCaptions();
            _buttonControlSurrogate = new ButtonControlSurrogate();
            // The surrogate is exposed as CancelButton, so the dialog's cancel action reaches this
            // handler.
            _buttonControlSurrogate.Clicked += new EventHandler(_buttonControlSurrogate_Clicked);
        }

        void _buttonControlSurrogate_Clicked(object sender, EventArgs e)
        {
            _dialogViewModel.Close(false);
        }

        public IDialogViewModel DialogViewModel
        {
            get { return _dialogViewModel; }
        }

        #region IModalWindow Members

        ButtonControlSurrogate _buttonControlSurrogate;

        /// <summary>
        /// Returning null leaves the dialog with no accept button.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get { return _buttonControlSurrogate; }
        }

        #endregion
    }
}
