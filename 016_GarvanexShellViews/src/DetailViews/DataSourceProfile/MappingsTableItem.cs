/*
 * Grid row that wraps a RuleEditor, plus a settable IsNew flag.
 */
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class MappingsTableItem : ValidatableViewModel
    {

        public RuleEditor RuleEditor { get; private set; }


        public MappingsTableItem(RuleEditor ruleEditor)
        {
            RuleEditor = ruleEditor;
        }

        public bool IsNew { get; set; }

        /// <summary>
        /// Columns read values through RuleEditor, so this notification lets them refresh after the
        /// editor's values change in place.
        /// </summary>
        public void RaiseChanged()
        {
            RaisePropertyChanged(ReflectionHelpers.GetPropertyName<MappingsTableItem, RuleEditor>(x => x.RuleEditor));
        }
    }
}
