using System;

namespace Garvanex.Infrastructure.Annotations
{
    /// <summary>
    /// A fixed identifier of a class, e.g. the key under which a table remembers the answers of its
    /// "don't ask again" dialogs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class IdAttribute : Attribute
    {
        public IdAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }
}
