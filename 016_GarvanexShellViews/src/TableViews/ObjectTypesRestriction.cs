/*
 * Access check that passes only when every object type given at construction is in
 * Globals.AllowedObjectTypes. An empty list passes, since All over no elements is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CentralServer;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.TableViews
{
    /// <summary>
    ///     Использует правила <see cref="Garvanex.Shell.Globals" /> для проверки разрешенных типов объектов.
    /// </summary>
    public class ObjectTypesRestriction : IRestriction
    {
        private readonly IReadOnlyCollection<CSObjectTypes> _objectTypes;

        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <param name="requiredObjectTypes">Предусловия.</param>
        public ObjectTypesRestriction(IEnumerable<CSObjectTypes> requiredObjectTypes)
        {
            // The input is copied into a new list, so later changes to the caller's sequence don't
            // change the check. A null sequence throws here.
            _objectTypes = new List<CSObjectTypes>(requiredObjectTypes).AsReadOnly();
        }

        public ObjectTypesRestriction(params CSObjectTypes[] requiredObjectType)
            : this((IEnumerable<CSObjectTypes>) requiredObjectType)
        {
        }

        public bool CheckAccess()
        {
            if (_objectTypes != null)
            {
                // Example: required {User, Resource} with allowed {User} gives false.
                return _objectTypes.All(Globals.AllowedObjectTypes.Contains);
            }

            return true;
        }
    }
}
