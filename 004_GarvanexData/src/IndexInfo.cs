/*
 * Adapts a typed value getter and an index factory to the untyped IIndexInfo contract that
 * EntityMap uses to build and fill its indices.
 */
using System;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data
{
    public class IndexInfo<T,TValue> : IIndexInfo
    {
        public string Name { get; set; }

        public Func<T, TValue> ValueGetter { get; set; }

        public Func<IIndex> CreateIndex { get; set; }

        string IIndexInfo.Name { get { return Name; } }

        IIndex IIndexInfo.CreateIndex()
        {
            return CreateIndex();
        }

        object IIndexInfo.GetValue(object @object)
        {
            // Throws if the object is not a T.
            return ValueGetter((T)@object);
        }


    }
}
