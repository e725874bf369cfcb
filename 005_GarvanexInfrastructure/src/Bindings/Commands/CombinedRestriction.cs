/*
 * Grants access only when every wrapped restriction grants it, and an empty set grants access. The
 * passed restrictions are copied into a read-only list, so later changes to the caller's
 * collection do not affect this one.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public class CombinedRestriction :
        IRestriction
    {
        private readonly IReadOnlyCollection<IRestriction> _restrictions;

        public CombinedRestriction(IEnumerable<IRestriction> restrictions)
        {
            this._restrictions = new List<IRestriction>(restrictions).AsReadOnly();
        }

        public CombinedRestriction(params IRestriction[] restrictions)
        {
            this._restrictions = new List<IRestriction>(restrictions).AsReadOnly();
        }

        public bool CheckAccess()
        {
            if (this._restrictions != null)
            {
                // `All` stops at the first restriction that denies access.
                return this._restrictions.All(x => x.CheckAccess());
            }

            return true;
        }
    }
}
