using System;
using System.Collections.Generic;
using System.Linq;
using Quanelin.Localization;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using QuanelinDisplayAttribute = Quanelin.Localization.DisplayAttribute;
using DisplayAttribute = System.ComponentModel.DataAnnotations.DisplayAttribute;

namespace Garvanex.Data.Localization
{
    public static class Utils
    {
        /// <summary>
        /// A Quanelin display attribute takes precedence over the DataAnnotations one; a value
        /// carrying neither falls back to ToString.
        /// </summary>
        public static string GetDisplayName(this object value)
        {
            // Only the Quanelin branch casts to Enum, so that branch applies to enum values only.
            return
                value.GetEnumAttributes<QuanelinDisplayAttribute>().Get(x => x.FirstOrDefault()) is QuanelinDisplayAttribute
                    ? EnumExtensions.GetDisplayName((Enum)value)
                    : (value.GetEnumAttributes<DisplayAttribute>().Get(x => x.FirstOrDefault()) is DisplayAttribute
                           ? value.GetEnumAttributes<DisplayAttribute>().Get(x => x.FirstOrDefault()).GetName()
                           : value.ToString());
        }

        public static IEnumerable<LookupEntry<T>> ToLookupEntries<T>(this IEnumerable<T> values)
        {
            // Checked eagerly, before the lazy Select, so a wrong type fails at the call rather
            // than on enumeration.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException(String.Format("Type {0} is not Enum", typeof(T)), "values");
            }
            return values.Select(x => new LookupEntry<T>(x, x.GetDisplayName()));
        }

        public static IList<LookupEntry<T>> GetLookupEntries<T>()
        {
            // Lists every declared value, aliases included, each with its display name.
            return Enum.GetValues(typeof(T)).Cast<T>().Select(x => new LookupEntry<T>(x, x.GetDisplayName())).ToList();
        }
    }
}
