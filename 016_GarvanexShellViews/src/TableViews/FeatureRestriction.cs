/*
 * Gives access only when every listed feature is present in Globals.Features. An empty list always
 * gives access.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;
using IRestriction = Garvanex.Infrastructure.Bindings.Commands.IRestriction;

namespace Garvanex.Shell.Views.TableViews
{
    public class FeatureRestriction : IRestriction
    {
        readonly IReadOnlyCollection<Feature> _features;

        public FeatureRestriction(IEnumerable<Feature> requiredFeatures)
        {
            // The features are copied into a new list, so changing the source sequence later has
            // no effect on the check; a null sequence throws ArgumentNullException.
            _features = new List<Feature>(requiredFeatures).AsReadOnly();
        }

        /// <summary>
        /// The cast to IEnumerable selects the other constructor, so this overload does not call
        /// itself.
        /// </summary>
        public FeatureRestriction(params Feature[] requiredObjectType) : this((IEnumerable<Feature>)requiredObjectType) { }

        public bool CheckAccess()
        {
            // All returns true for an empty collection, so a restriction built with no features
            // always gives access.
            if (_features != null)
                return _features.All(Globals.Features.Contains);
            return true;
        }
    }
}
