/*
 * A `UiCommand` whose `CanExecute` first requires every restriction in the mutable `Restrictions`
 * list to grant access, then defers to the wrapped command. Adding or removing a restriction
 * raises no `CanExecuteChanged` by itself.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public class UiRestrictedCommand :
        UiCommand
    {
        private readonly IList<IRestriction> _restrictions = new List<IRestriction>();

        public UiRestrictedCommand(ICommand command) : base(command)
        {
        }

        public IList<IRestriction> Restrictions
        {
            get { return this._restrictions; }
        }

        public override bool CanExecute(object parameter)
        {
            if (this._restrictions != null)
            {
                // An empty list passes, leaving the decision to the wrapped command.
                if (!this._restrictions.All(x => x.CheckAccess()))
                {
                    return false;
                }
            }

            return base.CanExecute(parameter);
        }
    }
}
