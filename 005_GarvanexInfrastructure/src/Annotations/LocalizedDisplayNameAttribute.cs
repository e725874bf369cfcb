/*
 * Each read of DisplayName repeats the lookup, so the text follows what the resource class returns
 * at that moment, for example for the current UI culture through its ResourceManager.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Garvanex.Infrastructure.Annotations
{
    /// <summary>
    /// A display name read from a resource class: its static string property named by the key,
    /// or else its ResourceManager's string; the key itself when neither has it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _key;
        private readonly Type _resourceType;

        public LocalizedDisplayNameAttribute(string key, Type resourceType)
        {
            _key = key;
            _resourceType = resourceType;
        }

        public override string DisplayName
        {
            get
            {
                // Static members of either visibility are searched, so an internal resource
                // property is found as well as a public one.
                const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

                var property = _resourceType.GetProperty(_key, flags);
                // A property of another type is skipped rather than cast, and a null string falls
                // through to the ResourceManager.
                if (property != null && property.PropertyType == typeof(string))
                {
                    var text = (string)property.GetValue(null, null);
                    if (text != null) return text;
                }

                var managerProperty = _resourceType.GetProperty("ResourceManager", flags);
                var manager = managerProperty == null ? null : managerProperty.GetValue(null, null) as ResourceManager;
                if (manager != null)
                {
                    // GetString throws MissingManifestResourceException when no resource set is
                    // found for the culture or its fallbacks; that case ends in the key instead.
                    try
                    {
                        var text = manager.GetString(_key);
                        if (text != null) return text;
                    }
                    catch (MissingManifestResourceException)
                    {
                    }
                }

                return _key;
            }
        }
    }
}
