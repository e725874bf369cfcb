/*
 * Loads migration sources from a standalone configuration. EntitySet must be assigned before Fill
 * is called. Fill records the first source server, then adds clones of the device models already
 * in server data. It then adds clones of every entity of each registered migration definition's
 * type, in definition order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Migration.SourceDataProviders.Db
{
    public class StandaloneConfigurationDataProvider :  ISourceDataProvider
    {
        private readonly MigrationContext _migrationContext;

        public StandaloneConfigurationDataProvider(MigrationContext migrationContext)
        {
            _migrationContext = migrationContext;
        }


        public EntitySet EntitySet { get; set; }

        public void Fill()
        {
            // ToList runs the lazy cloning query; with no servers, SourceServer becomes null.
            var servers = GetSourceObjects<Server>().ToList();
            _migrationContext.MigrationData.SourceServer = servers.FirstOrDefault();
            
            //Справочник по моделям устройств
            foreach (ICSObject item in _migrationContext.ServerData[typeof(DeviceModelWrapper)].Values)
            {
                _migrationContext.AddSource((ICSObject)item.Clone());
            } 
            foreach (Migrations.Migration.MigrationDefinition migrationDefinition in Migrations.Migration.MigrationDefinitions)
            {
                foreach (ICSObject item in this.EntitySet[migrationDefinition.ObjectType].Values)
                {
                    _migrationContext.AddSource((ICSObject) item.Clone());
                }
            }
        }

        private IEnumerable<T> GetSourceObjects<T>()
            where T : ICSObject
        {
            return EntitySet.GetEntityMap<T>()
                .Select(keyValuePair => (T)keyValuePair.Value.Clone());
        }
    }
}
