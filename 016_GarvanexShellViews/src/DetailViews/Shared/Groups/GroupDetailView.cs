using CentralServer;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Shared.Groups
{
    /// <summary>
    /// The Details page of a group of T: its title. The page makes its own view model.
    /// </summary>
    public class GroupDetailView<T> : SimpleDetailPageView where T : IResource
    {
        private readonly GarvanexTextBox _title;
        private IcsObjectGroupDetailPageViewModel<T> _viewModel = new IcsObjectGroupDetailPageViewModel<T>();

        public GroupDetailView()
        {
            _title = AddTextBox(Resources.TableView_TitleColumn_Caption);
        }

        public override object ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = (IcsObjectGroupDetailPageViewModel<T>)value; }
        }

        protected override void OnBindViewModel()
        {
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, _viewModel, x => x.Title);
        }
    }
}
