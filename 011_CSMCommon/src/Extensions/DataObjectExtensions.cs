/*
 * Reads clipboard or drag data by taking whatever the first listed format holds, with typed and
 * type-check variants built on that read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CSM.Common.Extensions
{
    public static class DataObjectExtensions
    {
        public static object GetData(this IDataObject obj)
        {
            var formats = obj.GetFormats();
            if (formats == null || formats.Length == 0)
                return null;
            return obj.GetData(formats[0]);
        }

        public static T GetData<T>(this IDataObject obj) where T : class
        {
            return GetData(obj) as T;
        }

        public static bool HasAnyData(this IDataObject obj, IEnumerable<Type> dataTypes)
        {
            var data = obj.GetData();
            if (data == null)
                return false;
            // Matches exact runtime types only, so data of a subclass of a listed type gives
            // false.
            return dataTypes.Any(type => data.GetType() == type);
        }
    }
}
