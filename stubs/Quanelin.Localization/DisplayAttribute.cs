// Stand-in for the maker's localization library Quanelin.Localization: the display-name attribute
// of enum members.
using System;

namespace Quanelin.Localization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false)]
    public sealed class DisplayAttribute : Attribute
    {
        public DisplayAttribute()
        {
        }

        public DisplayAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
