namespace Garvanex.Data
{
    public partial class EntityMap<T>
    {
        /// <summary>
        /// A copy holding the same rows and version, with the same index definitions; its indexes
        /// are built from the copied rows when this map indexes.
        /// </summary>
        public EntityMap<T> Copy()
        {
            var copy = new EntityMap<T>(_indexInfos, false);
            foreach (var item in this)
            {
                copy.Add(item.Key, item.Value);
            }

            copy.Version = Version;
            if (_index)
                copy.CreateIndices();
            return copy;
        }
    }
}
