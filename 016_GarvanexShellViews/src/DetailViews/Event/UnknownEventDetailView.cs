using System.Windows.Forms;
using CentralServer;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    /// <summary>The page of an event whose type has no page of its own: its title only.</summary>
    public class UnknownEventDetailViewModel : EventDetailViewModel
    {
        public UnknownEventDetailViewModel() : base(EventTypes.None, UseOption.None)
        {
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            // The stored type is kept: this page has no type of its own.
            var eventType = ((CentralServer.Event)resource).EventType;
            base.Save(resource, request);
            ((CentralServer.Event)resource).EventType = eventType;
        }
    }

    public class UnknownEventDetailView : GarvanexXtraView
    {
        private readonly TextEdit _title;

        public UnknownEventDetailView()
        {
            _title = new TextEdit { Name = "_title", Dock = DockStyle.Top };
            Controls.Add(_title);
            Controls.Add(new LabelControl { Text = Properties.Resources.ActionsTableView_TitleColumn_Caption, Dock = DockStyle.Top });
        }

        protected override void BindViewModel()
        {
            ControlBindings.AddBinding(_title, new Binding("EditValue", ViewModel, "Title", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }
    }
}
