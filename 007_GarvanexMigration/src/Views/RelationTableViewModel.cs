/*
 * Table view model for relation migrations, handing its binding list of RelationMigration rows to
 * the generic base.
 */
using Garvanex.Controls;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using System.ComponentModel;

namespace Garvanex.Migration.Views
{
    public class RelationTableViewModel : MigrationTableViewModel<RelationMigration>
    {
        public RelationTableViewModel(BindingList<RelationMigration> itemsSource) : base(itemsSource) { }
    }
}
