using System.Collections.Generic;

namespace Garvanex.Migration
{
    using Garvanex.Migration.Migrations;

    /// <summary>
    /// Holds a structured list of migrations.
    /// </summary>
    public class MigrationData
    {
        #region Private Fields

        /// <summary>
        /// Keyed by concrete migration type, then by source id. A type must be registered here
        /// before Add accepts migrations of that type.
        /// </summary>
        private readonly IDictionary<System.Type, IDictionary<int, Migration>> _lists = new Dictionary<System.Type, IDictionary<int, Migration>>();

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes all internal data structures.
        /// </summary>
        public MigrationData()
        {
            MigrationResourceMap = new Dictionary<int, Migration>();

            // Populate Lists
            foreach (var def in Migration.DefinitionsByType)
            {
                // One empty bucket per registered migration type, so GetMigrations for any such
                // type yields nothing rather than failing on a missing key.
                _lists.Add(def.Value.MigrationType, new Dictionary<int, Migration>());
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Resources' Ids Key/Value pairs.
        /// </summary>
        public IDictionary<int, Migration> MigrationResourceMap
        {
            get; private set;
        }

        /// <summary>
        /// Gets the source server.
        /// </summary>
        /// <value>
        /// The source server.
        /// </value>
        public CentralServer.Server SourceServer
        {
            get; set;
        }

        #endregion

        /// <summary>
        /// Adds the specified migration to the lists.
        /// </summary>
        /// <param name="migration">The migration.</param>
        /// <returns></returns>
        public bool Add(Migration migration)
        {
            // Add to structured lists
            IDictionary<int, Migration> list;
            // The lookup uses the exact runtime type, so a subclass of a registered type is
            // rejected here and Add returns false.
            if (!_lists.TryGetValue(migration.GetType(), out list))
            {
                return false;
            }

            // Throws on a second migration with the same source id in the same type bucket;
            // duplicates are not silently replaced.
            list.Add(migration.Source.Id, migration);

            // If of type IResourceMigration
            // Add to resource migration map
            if (migration is IResourceMigration)
            {
                // This map spans all resource types, so two resource migrations of different types
                // sharing a source id make this throw after the per-type add has already
                // succeeded.
                MigrationResourceMap.Add(migration.Source.Id, migration);
            }

            return true;
        }

        /// <summary>
        /// Gets all migrations in the list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetMigrations<T>() where T : Migration
        {
            // Throws KeyNotFoundException if T is not an exact registered migration type.
            foreach (var kvp in _lists[typeof (T)])
            {
                yield return (T)kvp.Value;
            }
        }
        
        /// <summary>
        /// Gets the raw maps.
        /// </summary>
        /// <value>
        /// The maps.
        /// </value>
        public IDictionary<System.Type, IDictionary<int, Migration>> Maps
        {
            // Exposes the live dictionaries; changes made through them bypass Add and the resource
            // map.
            get { return _lists; }
        }

        /// <summary>
        /// Enumerates all migrations.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Migration> GetMigrations()
        {
            foreach (var type in _lists)
            {
                foreach (var kvp in type.Value)
                {
                    yield return kvp.Value;
                }
            }
        }

        /// <summary>
        /// Enumerates all migrations of the specified type.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Migration> GetMigrations(System.Type type)
        {
            foreach (var kvp in _lists[type])
            {
                yield return kvp.Value;
            }
        }
    }
}
