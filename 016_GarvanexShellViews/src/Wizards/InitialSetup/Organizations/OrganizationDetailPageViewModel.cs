using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Organizations
{
    /// <summary>
    /// The organizations of the configuration and those added in the wizard; Add makes a new
    /// organization of the typed title (its id comes from the object factory), Remove drops a new
    /// one again. Save puts the new ones into the wizard's data set.
    /// </summary>
    [View(typeof(OrganizationDetailPageView))]
    public class OrganizationDetailPageViewModel : PageViewModel
    {
        private string _newTitle;

        public OrganizationDetailPageViewModel(OrganizationWizardViewModel parent)
        {
            Parent = parent;
            Items = new BindingList<OrganizationTableItem>(parent.DataSet.Organizations
                .Select(x => x as OrganizationTableItem ?? new OrganizationTableItem(x.CsObject)).ToList());
            ListViewModel = new ListViewModel<OrganizationTableItem>(Items);
            ListViewModel.CurrentChanged += (sender, e) => NotifyCommands();

            var addCommand = new HardCommand(ExecuteAddCommand, () => !string.IsNullOrWhiteSpace(NewTitle));
            AddCommand = addCommand;
            RegisterCommand(addCommand);

            var removeCommand = new HardCommand(ExecuteRemoveCommand, () => ListViewModel.Current != null && ListViewModel.Current.CsObject.Id < 0);
            RemoveCommand = removeCommand;
            RegisterCommand(removeCommand);

            TrackChanges(() => AddedCount);
        }

        public OrganizationWizardViewModel Parent { get; private set; }

        public BindingList<OrganizationTableItem> Items { get; private set; }

        public ListViewModel<OrganizationTableItem> ListViewModel { get; private set; }

        public ICommand AddCommand { get; private set; }

        public ICommand RemoveCommand { get; private set; }

        public int AddedCount
        {
            get { return Items.Count(x => x.CsObject.Id < 0); }
        }

        public string NewTitle
        {
            get { return _newTitle; }
            set { SetProperty2(ref _newTitle, value, "NewTitle"); NotifyCommands(); }
        }

        private void ExecuteAddCommand()
        {
            var organization = new Organization { Id = Globals.CurrentSession.ObjectFactory.GetNextId(), Title = NewTitle.Trim() };
            Items.Add(new OrganizationTableItem(organization));
            NewTitle = string.Empty;
            OnPropertyChanged("AddedCount");
            UpdateState();
        }

        private void ExecuteRemoveCommand()
        {
            Items.Remove(ListViewModel.Current);
            OnPropertyChanged("AddedCount");
            UpdateState();
        }

        /// <summary>
        /// Adds the organizations made here to the data set; those already in it stay.
        /// </summary>
        public override void Save()
        {
            foreach (var item in Items.Where(x => x.CsObject.Id < 0))
            {
                if (!Parent.DataSet.Organizations.Any(x => x.CsObject.Id == item.CsObject.Id))
                {
                    Parent.DataSet.Organizations.Add(item);
                }
            }
        }
    }
}
