/*
 * MigrationContext holds the shared state of one migration run: server entity maps supplied by the
 * caller, local entity maps built from the migration definitions, the collection of migrations,
 * and naming and formatting helpers. Session must be set before Fill, which reloads server objects
 * and then calls the data provider's own Fill; AddSource wraps a source object in a migration that
 * points back to this context. Inititalize, SelectAll and ClearAll each end with a Refresh pass
 * followed by an Update pass over every migration. MigrateSimple and MigrateWithBinaryData then
 * send the migratable migrations to the server through UpdateObjects.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Tools.Formatters;
using static Garvanex.Infrastructure.Utililities.CollectionHelpers;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using CentralServer;
#endregion

namespace Garvanex.Migration
{
    using Migration = Garvanex.Migration.Migrations.Migration;

    /// <summary> Instance of migration </summary>
    public class MigrationContext
    {
        /// <summary> Map between source id and target id </summary>
        /// <remarks> If source id is mapped to <see cref="int.MinValue"/>, corresponding migration ti target will not be perforemed</remarks>
        public Dictionary<int, int> TargetServerMap { get; private set; }

        /// <summary> Constructor </summary>
        public MigrationContext(EntitySet serverData)
        {
            MigrationData = new MigrationData();
            TargetServerMap = new Dictionary<int, int>();
            ServerData = serverData;

            LocalData = new EntitySet();
            // LocalData gets one empty entity map for each CS object type that has a migration
            // definition, keyed by that type's Type; ToList takes a snapshot of the keys before
            // the loop runs.
            foreach (var csObjecType in Migration.DefinitionsByCsObjecfType.Keys.ToList())
            {
                LocalData.Add(csObjecType.GetCsObjectInfo().Type, csObjecType.GetCsObjectInfo().CreateEntityMap());
            }
            
            // Indices are created on every map of both sets here in the constructor, before any
            // fill or lookup runs.
            foreach (var entityMap in ServerData.Values)
            {
                entityMap.CreateIndices();
            }
            foreach (var entityMap in LocalData.Values)
            {
                entityMap.CreateIndices();
            }

            ResourceNamingStrategy = new ResourceNamingStrategy();
            // The same ResourceNamingStrategy instance is given to the manager, so the ServerName
            // assigned later in Fill is seen through both properties.
            ResourceUniqueStringsManager = new ResourceUniqueStringsManager()
            {
                ResourceTitleUniquenssStrategy = ResourceNamingStrategy
            };

            Formatters = new FormatterCollection();
        }

        /// <summary>
        /// Migration data
        /// </summary>
        public MigrationData MigrationData { get; private set; }

        /// <summary> Id generator </summary>
        public IdGenerator IdGenerator { get; set; }
        
        /// <summary>
        /// Session
        /// </summary>
        public Session Session { get; set; }
        /// <summary>
        /// Called with an UpdateRequest, it returns a result whose ErrorCode is 0 on success and
        /// whose Map is read in MigrateWithBinaryData; it must be assigned before either migrate
        /// method runs.
        /// </summary>
        public UpdateObjects UpdateObjects { get; set; }

        /// <summary> Server data</summary>
        public EntitySet ServerData { get; private set; }
        /// <summary> Local data </summary>
        public EntitySet LocalData { get; private set; }

        /// <summary>
        /// Date time formatters
        /// </summary>
        public IFormatterCollection Formatters { get; set; }

        /// <summary>
        /// Resource unique stings manager
        /// </summary>
        public ResourceUniqueStringsManager ResourceUniqueStringsManager { get; private set; }

        /// <summary>
        /// Resource naming strategy
        /// </summary>
        public ResourceNamingStrategy ResourceNamingStrategy { get; private set; }

        /// <summary>
        /// Raises when resource is initializing
        /// </summary>
        public event EventHandler<ResourceEventArgs> InitializingResource;

        /// <summary>
        /// Raises the initializing resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        public void RaiseInitializingResource(IResource resource)
        {
            // Builds the event arguments around the resource and passes them to the overridable
            // raiser.
            var e = new ResourceEventArgs(resource);
            OnInitializingResource(e);
        }

        /// <summary>
        /// Raises the <see cref="E:InitializingResource"/> event.
        /// </summary>
        /// <param name="e">The <see cref="ResourceEventArgs"/> instance containing the event data.</param>
        protected virtual void OnInitializingResource(ResourceEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null reference.
            var handler = InitializingResource;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary> Create migration for each source object which does not have corresponding one in database </summary>
        public void Fill(ISourceDataProvider dataProvider)
        {
            // Server data is loaded before the provider fills, so the server title is known to the
            // naming strategy by then; the chained Get calls pass null as the fallback at each
            // step.
            FillServerData();
            ResourceNamingStrategy.ServerName = MigrationData.Get(x => x.SourceServer, null).Get(x => x.Title, null);

            dataProvider.Fill();
        }

        private void FillServerData()
        {
            // The device model map is cleared and refilled from the session on every call, so a
            // repeated Fill mirrors the server's current list.
            var deviceModelEntityMap = ServerData.GetEntityMap<DeviceModelWrapper>();
            deviceModelEntityMap.Clear();
            foreach (var item in Session.DataManager.Do(x => x.GetDeviceModels()))
            {
                deviceModelEntityMap.Add(item.Id, new DeviceModelWrapper(item));
            }

            // One request gathers every config-db type together with the version currently held in
            // its server map, so a single GetObjects call serves all of them.
            var objectRequest = new ObjectRequest();
            foreach (var item in Migration.DefinitionsByCsObjecfType)
            {
                var csObjectInfo = item.Value.CsObjectType.GetCsObjectInfo();
                if (csObjectInfo.IsConfigDb)
                {
                    objectRequest.Add(csObjectInfo.CsObjectType, ServerData[csObjectInfo.Type].Version);
                }
            }

            ObjectResult objectResult = Session.DataManager.GetObjects(objectRequest);
            // The second pass applies the combined result to each config-db type's server map.
            foreach (var item in Migration.DefinitionsByCsObjecfType)
            {
                var csObjectInfo = item.Value.CsObjectType.GetCsObjectInfo();
                if (csObjectInfo.IsConfigDb)
                {
                    ServerData[csObjectInfo.Type].Update(csObjectInfo.CsObjectType, objectResult);
                }
            }
        }

        /// <summary> Initialize each migration </summary>
        /// <remarks> After initialization each migration will know its source and target object </remarks>
        public void Inititalize()
        {
            // All migrations are initialized before any reads its dependencies, so dependency
            // reading runs only after every migration has completed Initialize.
            foreach (var migration in MigrationData.GetMigrations())
            {
                migration.Initialize();
            }
            
            foreach (var migration in MigrationData.GetMigrations())
            {
                migration.ReadDependencies();
            }

            // Recalculates the migration actions and then updates each migration, the same closing
            // pair used by SelectAll and ClearAll.
            Refresh();
            Update();
        }

        /// <summary> Set <see cref="Migration.IsUserSelected"/> to true for all migrations </summary>
        public void SelectAll()
        {
            foreach (var migration in MigrationData.GetMigrations())
            {
                migration.IsUserSelected = true;
            }

            Refresh();
            Update();
        }

        /// <summary> Set <see cref="Migration.IsUserSelected"/> to false for all migrations </summary>
        public void ClearAll()
        {
            foreach (var migration in MigrationData.GetMigrations())
            {
                migration.IsUserSelected = false;
            }

            Refresh();
            Update();
        }

        /// <summary> Migrates all migratable migrations </summary>
        public bool MigrateSimple()
        {
            // Every migratable migration adds its update object to a single request, so the server
            // receives them in one call.
            var updateRequest = new UpdateRequest();
            foreach (var migration in MigrationData.GetMigrations().Where(x => x.IsMigratable))
            {
                updateRequest.UpdateRequestObjects.Add(migration.GetUpdateRequestObject());
            }

            try
            {
                var updateResult = UpdateObjects.Invoke(updateRequest);
                // Success means ErrorCode is exactly 0; any exception is reported only as false,
                // with no detail passed to the caller.
                return updateResult.ErrorCode == 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary> Migrates all migratable migrations </summary>
        public bool MigrateWithBinaryData()
        {
            var updateRequest = new UpdateRequest();
            foreach (var migration in MigrationData.GetMigrations().Where(x => x.IsMigratable))
            {
                updateRequest.UpdateRequestObjects.Add(migration.GetUpdateRequestObject());
            }

            // Unlike MigrateSimple, an exception from this first call is not caught and reaches
            // the caller.
            var updateResult = UpdateObjects.Invoke(updateRequest);
            if (updateResult.ErrorCode != 0)
            {
                return false;
            }

            // Second phase: each migratable binary data migration is processed on its own, and a
            // failure is recorded without stopping the loop.
            List<BinaryDataMigration> failedBinaryDataMigrations = new List<BinaryDataMigration>();
            foreach (var migration in MigrationData.GetMigrations<BinaryDataMigration>().Where(x => x.IsMigratable))
            {
                try
                {
                    // The resource id of the migration's target is translated through the update
                    // result map; if this lookup throws, the catch below records the migration as
                    // failed.
                    var targetResourceId = updateResult.Map[migration.Target.ResourceId];
                    var objectRequestEx = new ObjectRequestEx()
                    {
                        Resources = { new Resource() { Id = targetResourceId} }, 
                        ObjectTypes = {CSObjectTypes.BinaryData}
                    };
                    var  objectResult = Session.DataManager.GetObjects(objectRequestEx);
                    var targetBinaryDatas = objectResult.GetCsObjects<BinaryData>();

                    UpdateRequest updateRequest1 = new UpdateRequest();
                    // Only server binary data whose Name equals the stub's name is considered; its
                    // content is read as an XML ImportSource and compared with the migration's
                    // own.
                    foreach (var targetBinaryData in targetBinaryDatas)
                    {
                        if (targetBinaryData.Name != migration.TargetStub.Name)
                        {
                            continue;
                        }

                        ImportSource targetImportSource;
                        targetBinaryData.Data.GetString().TryDeserializeXml(out targetImportSource);

                        // On a match, the existing server object is deleted and the migration
                        // target, now pointed at the resource's id from the update result, is
                        // written in the same request.
                        if (migration.ImportSource.Equals(targetImportSource))
                        {
                            migration.Target.ResourceId = targetResourceId;
                            updateRequest1.UpdateRequestObjects.Add(targetBinaryData.ToDeleteRequestObject());
                            updateRequest1.UpdateRequestObjects.Add(migration.Target.ToUpdateRequestObject());
                        }
                    }

                    // This request is sent for each migration even when no binary data matched; a
                    // nonzero ErrorCode marks that migration as failed.
                    var updateResult1 = UpdateObjects.Invoke(updateRequest1);
                     if (updateResult1.ErrorCode != 0)
                     {
                         failedBinaryDataMigrations.Add(migration);
                     }
                }
                catch (Exception ex)
                {
                    failedBinaryDataMigrations.Add(migration);
                }
            }

            // True only when no binary data migration failed; the first phase has already been
            // committed either way.
            return failedBinaryDataMigrations.Count == 0;
        }

        /// <summary> Refresh all migrations </summary>
        /// <remarks> Re calculate migration action </remarks>
        public void Refresh()
        {
            // Each migration recalculates its action, and the Refreshed event is raised once after
            // all of them.
            foreach (var migration in MigrationData.GetMigrations())
            {
                migration.Refresh();
            }

            OnRefreshed();
        }

        /// <summary> raised after <see cref="Refresh"/> </summary>
        public event EventHandler Refreshed;

        /// <summary> Update each migration </summary>
        public void Update()
        {
            // Unlike Refresh, this pass raises no event.
            foreach (var migration in MigrationData.GetMigrations())
            {
                migration.Update();
            }
        }

       

        /// <summary>
        /// Gets the message.
        /// </summary>
        public IEnumerable<string> GetMessages()
        {
            // Lazy iterator that yields one message per definition type with at least one
            // migration; types with none are skipped by GetMessage.
            foreach (var item in Migration.DefinitionsByCsObjecfType)
        {
                string message;
                if (GetMessage(item.Key, MigrationData.GetMigrations(item.Value.MigrationType), out message))
                {
                    yield return message;
                }
            }
        }

        private bool GetMessage(CSObjectTypes csObjecType, IEnumerable<Migration> items, out string message)
        {
            string title = csObjecType.GetCsObjectInfo().TableName;
            // The sequence is materialized once so Any and the three counts below do not enumerate
            // it again.
            IList<Migration> list = items as IList<Migration> ?? items.ToList();
            if (!list.Any())
            {
                message = null;
                return false;
            }

            // Example: 5 migrations of which 2 are selected with Add and 1 selected with Merge
            // give the arguments (table name, 2, 1, 5); unselected ones count only in the total.
            message = string.Format(Properties.Resources.MigrationViewModel_GetMessage_Format, title,
                list.Count(x => x.IsSelected && x.MigrationAction == MigrationAction.Add),
                list.Count(x => x.IsSelected && x.MigrationAction == MigrationAction.Merge),
                list.Count);
            return true;
        }

        /// <summary> Adds source object to collection </summary>
        public bool AddSource(CentralServer.ICSObject source)
        {
            // CreateMigration may return null, in which case nothing is added and false is
            // returned.
            Migration migration = Migration.CreateMigration(source);
            if (migration == null)
            {
                return false;
            }

            // The context is attached before the migration is stored, and the result of
            // MigrationData.Add is returned as is.
            migration.Context = this;
            return MigrationData.Add(migration);
        }


        /// <summary>
        /// Raises the <see cref="E:Refreshed"/> event.
        /// </summary>
        protected virtual void OnRefreshed()
        {
            // The handler is copied to a local first, then invoked with empty event arguments.
            var handler = Refreshed;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }


    }
}
