/*
 * Builds two lookup tables that link CSObjectTypes values to CsObjectInfo records, one keyed by
 * enum value and one by CLR type. Most other helpers rely on them. EntitySets are created from
 * those tables. Server ObjectResults are applied to their maps by removing objects, adding or
 * updating objects, then stamping the response version. Further helpers turn objects into create,
 * update or delete requests, resolve image types, read result codes and edit permission flags with
 * a read-modify-write pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data
{
    /// <summary>
    /// Only fields can carry this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ImageTypeAttribute : Attribute
    {
        #region ctor
        public ImageTypeAttribute(ImageType imageType)
        {
            ImageType = imageType;
        }
        #endregion

        #region properties
        public ImageType ImageType { get; private set; }
        #endregion
    }

    public static class ServerDataExtensions
    {
        /// <summary>
        /// IsExternalSource compares a model id against this constant.
        /// </summary>
        private const Int32 ExternalSourceModelId = 4263;

        #region dictionaries
        public static readonly IDictionary<CSObjectTypes, CsObjectInfo> CsObjectInfoMapByCsObjectTypes = new SortedDictionary<CSObjectTypes, CsObjectInfo>();
        /// <summary>
        /// SortedDictionary needs an ordering, and Type does not implement IComparable, so
        /// TypeComparer supplies one.
        /// </summary>
        public static readonly IDictionary<Type, CsObjectInfo> CsObjectInfoMapByType = new SortedDictionary<Type, CsObjectInfo>(TypeComparer.Default);

        /// <summary>
        /// Walks every enum value once when the type is first used. Values for which CreateInfo
        /// returns null are skipped. Both Add calls throw on a duplicate key, so two values that
        /// produce infos of the same Type make the type initializer fail.
        /// </summary>
        static ServerDataExtensions()
        {
            foreach (CSObjectTypes csObjectType in Enum.GetValues(typeof(CSObjectTypes)))
            {
                var info = CsObjectInfo.CreateInfo(csObjectType);
                if (info != null)
                {
                    CsObjectInfoMapByCsObjectTypes.Add(csObjectType, info);
                    CsObjectInfoMapByType.Add(info.Type, info);
                }
            }
        }

        public static IEnumerable<CsObjectInfo> GetInfos()
        {
            return CsObjectInfoMapByType.Values;
        }

        /// <summary>
        /// Iterates the registered infos rather than the argument. Requested types with no info are
        /// ignored, and duplicates in the argument add nothing twice.
        /// </summary>
        public static EntitySet CreateEntitySet(IEnumerable<CSObjectTypes> objectTypeses)
        {
            var result = new EntitySet();
            foreach (var info in CsObjectInfoMapByCsObjectTypes.Values.Where(x => objectTypeses.Contains(x.CsObjectType)))
            {
                result.Add(info.Type, info.CreateEntityMap());
            }
            return result;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns an empty array instead of null when the result has no entry for the type.
        /// </summary>
        public static IEnumerable<ICSObject> GetCsObjects(this ObjectResult result, CSObjectTypes objectType)
        {
            IEnumerable<ICSObject> csObjects;
            return result.TryGetCsObjects(objectType, out csObjects) ? csObjects : new ICSObject[0];
        }

        public static bool TryGetCsObjects(this ObjectResult result, CSObjectTypes objectType, out IEnumerable<ICSObject> csObjects)
        {
            object o;

            if (!result.ListDictionary.TryGetValue(objectType, out o))
            {
                csObjects = null;
                return false;
            }

            // Throws InvalidCastException if the stored entry is not a sequence of ICSObject.
            csObjects = (IEnumerable<ICSObject>)o;

            return true;
        }

        public static IEnumerable<T> GetCsObjects<T>(this ObjectResult result)
        {
            // Throws KeyNotFoundException when T has no registered info.
            var objectType = CsObjectInfoMapByType[typeof (T)].CsObjectType;
            object values;

            return result.ListDictionary.TryGetValue(objectType, out values) ? (IEnumerable<T>)values : Enumerable.Empty<T>();
        }

        public static void RequestObjectType(this ObjectRequestEx request, CSObjectTypes objectType)
        {
            // Each type is kept at most once in the request.
            if (request.ObjectTypes.Contains(objectType))
            {
                return;
            }

            request.ObjectTypes.Add(objectType);
        }

        public static void Update(this IEntityMap map, CSObjectTypes csObjectTypes, ObjectResult response)
        {
            // Only the removals of this object type are applied to this map.
            map.Update(response.GetCsObjects(csObjectTypes), response.RemovedObjects.Where(x => x.Type == csObjectTypes), response.Version);
        }

        public static void Synchronize(this EntitySet set, ObjectResult response)
        {
            foreach (var objectType in set.Keys)
            {
                var csType = CsObjectInfoMapByType[objectType].CsObjectType;
                IEnumerable<ICSObject> elements;

                // A type that is absent from the response leaves its map and that map's version
                // untouched.
                if (!response.TryGetCsObjects(csType, out elements))
                {
                    continue;
                }

                // Locks on the map itself, so other code that locks the same map cannot interleave
                // with this update.
                lock (set[objectType])
                {
                    set[objectType].Update(elements, response.RemovedObjects.Where(x => x.Type == csType), response.Version);
                }
                

            }
        }

        public static void Synchronize(this EntitySet set, ObjectResult response, bool addResources)
        {
            foreach (var objectType in set.Keys)
            {
                var csType = CsObjectInfoMapByType[objectType].CsObjectType;
                IEnumerable<ICSObject> elements;

                if (!response.TryGetCsObjects(csType, out elements))
                {
                    continue;
                }

                // The elements are materialized once so the same list can feed both this map and
                // the Resource map.
                var elementsList = elements.ToList();

                lock (set[objectType])
                {
                    set[objectType].Update(elementsList, response.RemovedObjects.Where(x => x.Type == csType), response.Version);
                }

                // For resource types other than Resource itself, lightweight Resource copies that
                // keep only Id and Title also go into the Resource map. That map gets this type's
                // removals and the response version. The projection runs inside Update while the
                // lock is held, and it throws InvalidCastException if an element is not an
                // IResource.
                if (addResources && objectType != typeof(Resource) && CsObjectInfoMapByType[objectType].IsResource)
                {
                    lock (set[typeof(Resource)])
                    {
                        set[typeof(Resource)].Update(elementsList.Select(x =>
                        {
                            var resource = new Resource(csType)
                                { Id = x.Id ,
                                    Title = ((IResource)x).Title};
                            return resource;
                        }), response.RemovedObjects.Where(x => x.Type == csType), response.Version);
                    }
                }                
            }
        }

        public static void Update(this IEntityMap map, IEnumerable<ICSObject> updated, IEnumerable<RemovedObject> removed = null, Int32 version = 0)
        {
            // Removals run before additions, so an id that is both removed and updated ends up
            // present with the updated object.
            if (removed != null)
            {
                foreach (var r in removed)
                {
                    map.RemoveObject(r.Id);
                }
            }

            if (updated != null)
            {
                foreach (var o in updated)
                {
                    map.AddOrUpdateObject(o.Id, o);
                }
            }

            // The version is written even when both sequences are null. It defaults to 0 when none
            // is given.
            map.Version = version;
        }

        public static string GetDisplayTitle(this DeviceModelWrapper model)
        {
            // A null model gets the localized unknown text instead of the vendor and title format.
            if (model != null)
            {
                return String.Format(Properties.Resources.ServerDataExtensions_GetDisplayTitle_Format, model.Vendor, model.Title);
            }
            else
            {
                return Properties.Resources.ServerDataExtensions_GetDisplayTitle_Unknown;
            }
        }

        public static CSObjectTypes GetCsObjectType<T>() where T : ICSObject
        {
            return CsObjectInfoMapByType[typeof(T)].CsObjectType;
        }

        public static CSObjectTypes GetCsObjectType(Type type)
        {
            return CsObjectInfoMapByType[type].CsObjectType;
        }

        public static Type GetObjectType(this CSObjectTypes type)
        {
            return CsObjectInfoMapByCsObjectTypes[type].Type;
        }

        public static CsObjectInfo GetCsObjectInfo(this CSObjectTypes types)
        {
            return CsObjectInfoMapByCsObjectTypes[types];
        }

        public static CsObjectInfo GetCsObjectInfo(this Type type)
        {
            return CsObjectInfoMapByType[type];
        }

        public static bool IsNew(this ICSObject @object)
        {
            // A negative id marks an object the server has not stored yet.
            return @object.Id < 0;
        }

        public static UpdateRequestObject ToUpdateRequestObject(this ICSObject @object)
        {
            // Chooses Create for a new object with a negative id, and Update otherwise.
            return new UpdateRequestObject(@object.IsNew() ? RequestOperationType.Create : RequestOperationType.Update, @object);
        }

        public static UpdateRequestObject ToDeleteRequestObject(this ICSObject @object)
        {
            return new UpdateRequestObject(RequestOperationType.Delete, @object);
        }

        public static EntitySet CreateEntitySet()
        {
            var result = new EntitySet();
            // Unlike the filtered overload, this creates a map for every registered type.
            foreach (var info in CsObjectInfoMapByCsObjectTypes.Values)
            {
                result.Add(info.Type, info.CreateEntityMap());
            }

            return result;
        }

        /// <summary>
        /// Seeds the four built-in storages; only the default storage is flagged as default. Add
        /// throws if any of these ids is already present, so call this once on a fresh set.
        /// </summary>
        public static void Initialize(this EntitySet set)
        {
            var storages = set.GetEntityMap<ServerStorage>();
            // Each storage's map key equals its Id.
            storages.Add(SystemId.DefaultStorageId, new DefaultServerStorage() { Id = SystemId.DefaultStorageId, Title = Properties.Resources.ServerStorage_Default, IsDefault = true});
            storages.Add(SystemId.DisabledStorageId, new DefaultServerStorage() { Id = SystemId.DisabledStorageId, Title = Properties.Resources.ServerStorage_Disabled, IsDefault = false });
            storages.Add(SystemId.FallbackStorageId, new DefaultServerStorage() { Id = SystemId.FallbackStorageId, Title = Properties.Resources.ServerStorage_Fallback, IsDefault = false });
            storages.Add(SystemId.ReadonlyStorageId, new DefaultServerStorage() { Id = SystemId.ReadonlyStorageId, Title = Properties.Resources.ServerStorage_Readonly, IsDefault = false });
        }

        public static CSObjectTypes ToCSObjectTypes(this ResourceType resourceType)
        {
            // A plain numeric cast, so it is correct only where each ResourceType value has the
            // same number as the matching CSObjectTypes value.
            return (CSObjectTypes)resourceType;
        }

        public static ImageType GetImageType(this ICSObject csObject)
        {
            // A null object yields no image.
            if (csObject == null)
            {
                return ImageType.None;
            }

            if (csObject.ObjectType == CSObjectTypes.Resource)
            {
                // Uses as rather than a cast, so an object of type Resource that is not a Resource
                // class instance becomes null and yields no image.
                IResource resource = csObject as Resource;
                return resource.GetImageType();
            }

            // Other objects take the ImageType of their type's info. An unregistered type throws
            // KeyNotFoundException.
            return GetCsObjectInfo(csObject.ObjectType).ImageType;
        }

        public static ImageType GetImageType(this IResource resource)
        {
            if (resource == null)
            {
                return ImageType.None;
            }

            // The resource's own Type chooses the info, not its ObjectType.
            return GetCsObjectInfo(resource.Type.ToCSObjectTypes()).ImageType;
        }
        
        public static ImageType GetImageType(this ResourceType resourceType)
        {
            return GetCsObjectInfo(resourceType.ToCSObjectTypes()).ImageType;
        }

        public static Boolean IsExternalSource(this DeviceModelWrapper model)
        {
            // Throws NullReferenceException for a null model, unlike GetDisplayTitle.
            return model.Id == ExternalSourceModelId;
        }

        /// <summary>
        /// Only 0 counts as success.
        /// </summary>
        public static bool IsSuccess(this Int32 result)
        {
            return result == 0;
        }

        public static bool IsError(this Int32 result)
        {
            // The codes 0, 1 and -1 are not errors, so 1 and -1 are neither success nor error. For
            // example, 2 is an error and -1 is not.
            return result != 0 && result != 1 && result != -1;
        }

        public static Int32 GetDefaultActionParameterId(this EventActionRule rule, EntitySet entitySet)
        {
            // An ActionId of 0 returns 0 before any map lookup.
            if (rule.ActionId == 0)
            {
                return 0;
            }

            var action = entitySet.GetEntityMap<CentralServer.Action>()[rule.ActionId];
            var eventSource = entitySet.GetEntityMap<Resource>()[rule.SourceId];

            // Only these four action types with a Device source return the source id. Every other
            // combination returns 0.
            switch (action.ActionType)
            {
                case ActionTypes.STARTRECORDING:
                case ActionTypes.ADDRECORDINGMARKER:
                case ActionTypes.ADDLIVEMARKER:
                case ActionTypes.SENDALERT:
                    if (eventSource.Type == ResourceType.Device)
                    {
                        return eventSource.Id;
                    }
                    return 0;
            }

            return 0;
        }

        public static IEnumerable<UserPermissions> GetUserPermissions(this Permission permission)
        {
            Flags<UserPermissions> flag = permission.GetFlags();
            // Returns every UserPermissions value whose flag is set on the permission.
            return ((UserPermissions[])Enum.GetValues(typeof(UserPermissions))).Where(flag.IsFlagSet);
        }

        /// <summary>
        /// Reads the flags, lets updateAction change them, then writes them back through setFlag.
        /// Without that last step, a change made to a copy returned by getFlags would be lost.
        /// </summary>
        public static void UpdateFlag<TObject, TFlag>(this TObject @object, Func<TObject, Flags<TFlag>> getFlags, Action<TObject, Flags<TFlag>> setFlag, Action<Flags<TFlag>> updateAction)
        {
            Flags<TFlag> flag = getFlags(@object);
            updateAction(flag);
            setFlag(@object, flag);
        }

        public static void SetRemovedFlag(this Permission permission, UserPermissions flag)
        {
            // Sets the flag in the permission's removed set. The added set is left as is.
            permission.UpdateFlag(x => x.GetRemovedFlags(), (x, f) => x.SetRemovedFlags(f), x => x.SetFlag(flag));
        }

        public static void SetAddedFlag(this Permission permission, UserPermissions flag)
        {
            permission.UpdateFlag(x => x.GetAddedFlags(), (x, f) => x.SetAddedFlags(f), x => x.SetFlag(flag));
        }

        public static void RemoveAddedFlag(this Permission permission, UserPermissions flag)
        {
            // Clears the flag from the added set only, without recording it as removed.
            permission.UpdateFlag(x => x.GetAddedFlags(), (x, f) => x.SetAddedFlags(f), x => x.RemoveFlag(flag));
        }
        #endregion

        public static string GetIndexName<TTable, TKey>(Expression<Func<TTable, TKey>> propertyLambda)
        {
            // Joins the table type name and the lambda's property name with a dot. If
            // GetPropertyName returns Id for x => x.Id on Resource, the result is Resource.Id.
            var result = String.Format("{0}.{1}", typeof(TTable).Name, ReflectionHelpers.GetPropertyName(propertyLambda));
            return result;
        }

    }
}
