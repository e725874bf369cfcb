/*
 * An attribute that carries an `IRestriction`, set by derived attributes; it may be applied to any
 * target, several times.
 */
using Garvanex.Infrastructure.Bindings.Commands;
using System;

namespace Garvanex.Infrastructure.Bindings
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class RestrictionAttribute :
        Attribute
    {
        public IRestriction Restriction { get; protected set; }
    }
}
