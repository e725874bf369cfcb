/*
 * Answers every access check with the same value fixed at construction, so a restriction always
 * grants or always denies.
 */
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.TableViews
{
    public class FixedRestriction : IRestriction
    {
        private readonly bool _allow;

        public FixedRestriction(bool allow)
        {
            _allow = allow;
        }

        public bool CheckAccess()
        {
            return _allow;
        }
    }
}
