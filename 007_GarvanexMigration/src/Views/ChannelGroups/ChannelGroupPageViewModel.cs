/*
 * Builds the channel group page from a migration context: a table of channel group migrations, a
 * detail pane and a members table. When the table's current row changes, the detail model gets the
 * same item, and the members list is refilled with the relation migrations whose source parent id
 * equals the selected group's source id.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using CentralServer;
using Garvanex.Migration.Migrations;
using Garvanex.Views;

namespace Garvanex.Migration.Views.ChannelGroups
{
    [View(typeof(ChannelGroupPageView))]
    public class ChannelGroupPageViewModel : PageViewModel
    {
        private readonly UiBindingList<RelationMigration> _relations;
        private readonly MigrationContext           _context;

        public ChannelGroupPageViewModel(MigrationContext context)
        {
            this._context    = context;
            this._relations  = new UiBindingList<RelationMigration>();

            // ToList copies the migrations at construction time, so the table shows that snapshot.
            this.TableViewModel       = new ChannelGroupTableViewModel(new BindingList<ChannelGroupMigration>(context.MigrationData.GetMigrations<ChannelGroupMigration>().ToList()));
            this.DetailViewModel      = new ChannelGroupDetailViewModel();
            this.MembersTableViewModel = new RelationTableViewModel(this._relations);
            this.TableViewModel.CurrentChanged += this.TableViewModel_CurrentChanged;
        }

        private void TableViewModel_CurrentChanged(object sender, EventArgs e)
        {
            var current = this.TableViewModel.Current;
            this.DetailViewModel.Current = this.TableViewModel.Current;

            // With no selection the members list becomes empty; for a group whose Source.Id is 5,
            // every relation with Source.ParentId 5 is listed.
            var members = current == null
                           ? Enumerable.Empty<RelationMigration>()
                           : this._context.MigrationData.GetMigrations<RelationMigration>()
                                .Where(x => x.Source.ParentId == current.Source.Id);
            // Reset refills the same list instance that MembersTableViewModel was given, so the
            // members table stays bound to it.
            this._relations.Reset(members);
        }

        public ChannelGroupTableViewModel TableViewModel { get; private set; }
        public ChannelGroupDetailViewModel DetailViewModel { get; private set; }
        public RelationTableViewModel MembersTableViewModel { get; private set; }
    }
}
