/*
 * Edits a GeneralSettignsPageViewModel in a two-column table. The language look-up is filled from
 * Locales and bound to Lcid, and the two check boxes are bound to their flags; each pushes changes
 * to the model as they happen. A button runs the model's reset command, and unbinding clears all
 * of these.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;

namespace Garvanex.Shell.Views.MainView.Settings
{
    /// <summary>
    /// The general console settings: the language, whether restricted features and object ids are
    /// shown, and the button that makes the "never show again" prompts show again.
    /// </summary>
    public class GeneralSettignsPageView : DetailPageView
    {
        private TableLayoutPanel _layout;
        private LookUpEdit _language;
        private CheckEdit _showRestrictedFeatures;
        private CheckEdit _showIds;
        private GarvanexSimpleButton _resetNeverShowAgain;

        public GeneralSettignsPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(GeneralSettignsPageViewModel);
        }

        private GeneralSettignsPageViewModel PageViewModel
        {
            get { return (GeneralSettignsPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            var viewModel = PageViewModel;
            _language.Properties.BindLookupEditSource(viewModel.Locales);
            ControlBindings.AddBinding(_language, x => x.EditValue, viewModel, x => x.Lcid, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_showRestrictedFeatures, x => x.Checked, viewModel, x => x.ShowRestrictedFeatures, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_showIds, x => x.Checked, viewModel, x => x.ShowIds, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_resetNeverShowAgain, viewModel.ResetNeverShowAgainCommand);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        /// <summary>
        /// The table has four rows of 30 pixels inside its 130-pixel height. Only the language row
        /// has a caption; the two check boxes and the button sit in column 1 beneath it.
        /// </summary>
        private void InitializeComponent()
        {
            _layout = new TableLayoutPanel { Name = "_layout", Dock = DockStyle.Top, Height = 130, ColumnCount = 2, RowCount = 4 };
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int i = 0; i < 4; i++)
            {
                _layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            }
            _language = new LookUpEdit { Name = "_language", Dock = DockStyle.Fill };
            _showRestrictedFeatures = new CheckEdit { Name = "_showRestrictedFeatures", Text = "Show restricted features", Dock = DockStyle.Fill };
            _showIds = new CheckEdit { Name = "_showIds", Text = "Show object ids", Dock = DockStyle.Fill };
            _resetNeverShowAgain = new GarvanexSimpleButton { Name = "_resetNeverShowAgain", Text = "Show all messages again", Width = 180 };
            _layout.Controls.Add(new Label { Text = "Language", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            _layout.Controls.Add(_language, 1, 0);
            _layout.Controls.Add(_showRestrictedFeatures, 1, 1);
            _layout.Controls.Add(_showIds, 1, 2);
            _layout.Controls.Add(_resetNeverShowAgain, 1, 3);
            Panel.Controls.Add(_layout);
            Name = "GeneralSettignsPageView";
            Size = new Size(480, 200);
        }
    }
}
