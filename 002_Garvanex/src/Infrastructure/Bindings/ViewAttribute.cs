/*
 * Attribute tying a class, enum, property or field to a view Type, applicable several times to one
 * target.
 */
using System;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Bindings
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field, 
        AllowMultiple = true)]
    public class ViewAttribute : Attribute
    {
        public ViewAttribute(Type viewType)
        {
            ViewType = viewType;
        }

        [UsedImplicitly]
        public Type ViewType { get; private set; }

        [UsedImplicitly]
        public bool Cache { get; set; }
    }
}
