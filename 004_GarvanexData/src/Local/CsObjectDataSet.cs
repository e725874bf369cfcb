/*
 * Holds the locally cached central-server objects as one row collection per object type, plus a
 * combined Resources collection that mirrors the resource-like types. The constructor creates
 * every collection and registers it in a type-keyed dictionary. It then wires change handlers so
 * that removing a resource also removes the relations, permissions, event-action rules and user
 * profiles that reference its Id. AddResourceCollection keeps the typed collections and Resources
 * in step, and it needs Resources to exist already. Callers find a collection by row type or by
 * CSObjectTypes value, and use GetNewRow to wrap raw objects in rows before adding them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CentralServer;
using Action = CentralServer.Action;

namespace Garvanex.Data.Local
{
    /// <summary>
    /// The row collections are public properties with private setters, assigned once in the
    /// constructor; AddHandler, inherited from DataSet, takes the handlers that tie them together.
    /// </summary>
    [Localizable(false)]
    public class CsObjectDataSet : DataSet
    {
        public CsObjectDataSet()
        {
            // Each property is assigned inside its own dictionary entry, so the typed properties
            // and the Collections map point to the same instances. The IResource collection is
            // keyed by typeof(Resource), so a lookup in Collections must use the concrete class
            // type, not the interface.
            Collections = new Dictionary<Type, IRowCollection>
            {
                { typeof(Resource), (IRowCollection)(Resources = new CsObjectRowCollection<ICsObjectRow<IResource>>()) },
                { typeof(Relation), (IRowCollection)(Relations = new CsObjectRowCollection<ICsObjectRow<Relation>>()) },
                { typeof(Permission), (IRowCollection)(Permissions = new CsObjectRowCollection<ICsObjectRow<Permission>>()) },
                { typeof(Organization), (IRowCollection)(Organizations = new CsObjectRowCollection<ICsObjectRow<Organization>>())},
                { typeof(Server), (IRowCollection)(Servers = new CsObjectRowCollection<ICsObjectRow<Server>>())},
                { typeof(DeviceChannel), (IRowCollection)(Channels = new CsObjectRowCollection<ICsObjectRow<DeviceChannel>>())},
                { typeof(UserGroup), (IRowCollection)(UserGroups = new CsObjectRowCollection<ICsObjectRow<UserGroup>>())},
                { typeof(User), (IRowCollection)(Users = new CsObjectRowCollection<ICsObjectRow<User>>())},
                { typeof(MailServer), (IRowCollection)(MailServers = new CsObjectRowCollection<ICsObjectRow<MailServer>>())},
                { typeof(Action), (IRowCollection)(Actions = new CsObjectRowCollection<ICsObjectRow<Action>>())},
                { typeof(Event), (IRowCollection)(Events = new CsObjectRowCollection<ICsObjectRow<Event>>())},
                { typeof(EventActionRule), (IRowCollection)(EventActionRules = new CsObjectRowCollection<ICsObjectRow<EventActionRule>>())},
                { typeof(UserProfile), (IRowCollection)(UserProfiles = new CsObjectRowCollection<ICsObjectRow<UserProfile>>())},
            };

            // When a resource row is removed from Resources, every relation in which it is the
            // parent or the child is dropped. ToList copies the matches first, so Relations is not
            // changed while the Where query is still enumerating it.
            AddHandler(new CsObjectRowCollectionHandler<ICsObjectRow<IResource>>(Resources, NotifyCollectionChangedAction.Remove, x =>
            {
                Relations
                    .Where(r => r.CsObject.ParentId == x.CsObject.Id || r.CsObject.ChildId == x.CsObject.Id)
                    .ToList()
                    .ForEach(r => Relations.Remove(r));
            }));

            // The same pattern applies to permissions: any permission that names the removed
            // resource as recipient or as the resource is removed.
            AddHandler(new CsObjectRowCollectionHandler<ICsObjectRow<IResource>>(Resources, NotifyCollectionChangedAction.Remove, x =>
            {
                Permissions
                    .Where(r => r.CsObject.RecipientId == x.CsObject.Id || r.CsObject.ResourceId == x.CsObject.Id)
                    .ToList()
                    .ForEach(r => Permissions.Remove(r));
            }));

            // An event-action rule goes if the removed Id appears in any of these seven fields;
            // for example, deleting a server removes every rule whose ServerId equals that
            // server's Id.
            AddHandler(new CsObjectRowCollectionHandler<ICsObjectRow<IResource>>(Resources, NotifyCollectionChangedAction.Remove, x =>
            {
                EventActionRules
                    .Where(r => r.CsObject.SourceId == x.CsObject.Id
                        || r.CsObject.TargetId == x.CsObject.Id
                        || r.CsObject.ActionId == x.CsObject.Id
                        || r.CsObject.EventId == x.CsObject.Id
                        || r.CsObject.ServerId == x.CsObject.Id
                        || r.CsObject.ScheduleId == x.CsObject.Id
                        || r.CsObject.ConditionId == x.CsObject.Id)
                    .ToList()
                    .ForEach(r => EventActionRules.Remove(r));
            }));

            AddHandler(new CsObjectRowCollectionHandler<ICsObjectRow<IResource>>(Resources, NotifyCollectionChangedAction.Remove, x =>
            {
                Relations
                    .Where(r => r.CsObject.ParentId == x.CsObject.Id || r.CsObject.ChildId == x.CsObject.Id)
                    .ToList()
                    .ForEach(r => Relations.Remove(r));
            }));

            // Profiles are linked to users and user groups by ResourceId. These two handlers
            // listen on Users and UserGroups directly rather than on Resources.
            AddHandler(new CsObjectRowCollectionHandler<ICsObjectRow<User>>(Users, NotifyCollectionChangedAction.Remove, x =>
            {
                UserProfiles
                    .Where(p => p.CsObject.ResourceId == x.CsObject.Id)
                    .ToList()
                    .ForEach(p => UserProfiles.Remove(p));
            }));

            AddHandler(new CsObjectRowCollectionHandler<ICsObjectRow<UserGroup>>(UserGroups, NotifyCollectionChangedAction.Remove, x =>
            {
                UserProfiles
                    .Where(p => p.CsObject.ResourceId == x.CsObject.Id)
                    .ToList()
                    .ForEach(p => UserProfiles.Remove(p));
            }));

            // These eight types are mirrored into Resources. UserProfiles, Relations, Permissions
            // and EventActionRules are not mirrored, so removing one of them runs none of the
            // Resources cascades above. The dictionary initializer has already assigned Resources,
            // which every call here uses.
            AddResourceCollection(Organizations);
            AddResourceCollection(Servers);
            AddResourceCollection(UserGroups);
            AddResourceCollection(Users);
            AddResourceCollection(Channels);
            AddResourceCollection(MailServers);
            AddResourceCollection(Actions);
            AddResourceCollection(Events);
        }

        /// <summary>
        /// Resources gathers the rows of the eight mirrored typed collections and is the collection
        /// the cascade handlers watch.
        /// </summary>
        public CsObjectRowCollection<ICsObjectRow<IResource>> Resources { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<Organization>> Organizations { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<Server>> Servers { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<UserGroup>> UserGroups { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<User>> Users { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<UserProfile>> UserProfiles { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<Action>> Actions { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<Event>> Events { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<DeviceChannel>> Channels { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<MailServer>> MailServers { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<Relation>> Relations { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<Permission>> Permissions { get; private set; }
        public CsObjectRowCollection<ICsObjectRow<EventActionRule>> EventActionRules { get; private set; }

        /// <summary>
        /// Filled only in the constructor and keyed by the CLR object type, for example
        /// typeof(User) maps to Users; a type that is not listed has no entry.
        /// </summary>
        public IDictionary<Type, IRowCollection> Collections { get; private set; }

        /// <summary>
        /// Links one typed collection with Resources in both directions by Id. Adding a row to the
        /// typed collection adds that same row object to Resources. The cast through object
        /// succeeds only if the row also implements ICsObjectRow&lt;IResource&gt;; otherwise the
        /// handler throws InvalidCastException. A removal on either side removes every row with the
        /// same Id on the other side. Deleting a User therefore also removes it from Resources, and
        /// through the Resources handlers, its relations, permissions and rules. No handler here
        /// copies rows added straight to Resources into the typed collection.
        /// </summary>
        private void AddResourceCollection<TRow>(CsObjectRowCollection<TRow> rowCollection) where TRow : ICsObjectRow<ICSObject>
        {
            AddHandler(new CsObjectRowCollectionHandler<TRow>(rowCollection, NotifyCollectionChangedAction.Add, x => Resources.Add((ICsObjectRow<IResource>)(object)x)));
            AddHandler(new CsObjectRowCollectionHandler<TRow>(rowCollection, NotifyCollectionChangedAction.Remove, x => Resources.Where(r => r.CsObject.Id == x.CsObject.Id).ToList().ForEach(r => Resources.Remove(r))));
            AddHandler(new CsObjectRowCollectionHandler<ICsObjectRow<IResource>>(Resources, NotifyCollectionChangedAction.Remove, x => rowCollection.Where(r => r.CsObject.Id == x.CsObject.Id).ToList().ForEach(r => rowCollection.Remove(r))));
        }

        /// <summary>
        /// Compares TRow exactly against the row interface types. For example,
        /// GetCollection&lt;ICsObjectRow&lt;User&gt;&gt;() returns Users, but
        /// GetCollection&lt;CsObjectRow&lt;User&gt;&gt;() falls through to null because the
        /// concrete row class is a different type. The list returned is the same instance as the
        /// property, so edits made through it fire the same handlers.
        /// </summary>
        public IList<TRow> GetCollection<TRow>() where TRow : ICsObjectRow<ICSObject>
        {
            if (typeof(TRow) == typeof(ICsObjectRow<IResource>))
                return (IList<TRow>)Resources;

            if (typeof(TRow) == typeof(ICsObjectRow<Organization>))
                return (IList<TRow>)Organizations;

            if (typeof(TRow) == typeof(ICsObjectRow<Server>))
                return (IList<TRow>)Servers;

            if (typeof(TRow) == typeof(ICsObjectRow<UserGroup>))
                return (IList<TRow>)UserGroups;

            if (typeof(TRow) == typeof(ICsObjectRow<User>))
                return (IList<TRow>)Users;

            if (typeof(TRow) == typeof(ICsObjectRow<Action>))
                return (IList<TRow>)Actions;

            if (typeof(TRow) == typeof(ICsObjectRow<Event>))
                return (IList<TRow>)Events;

            if (typeof(TRow) == typeof(ICsObjectRow<MailServer>))
                return (IList<TRow>)MailServers;

            if (typeof(TRow) == typeof(ICsObjectRow<Relation>))
                return (IList<TRow>)Relations;

            if (typeof(TRow) == typeof(ICsObjectRow<Permission>))
                return (IList<TRow>)Permissions;

            if (typeof(TRow) == typeof(ICsObjectRow<EventActionRule>))
                return (IList<TRow>)EventActionRules;

            if (typeof(TRow) == typeof(ICsObjectRow<DeviceChannel>))
                return (IList<TRow>)Channels;

            if (typeof(TRow) == typeof(ICsObjectRow<UserProfile>))
                return (IList<TRow>)UserProfiles;

            // Any row type not matched above yields null rather than an exception, so callers must
            // check the result.
            return null;
        }

        /// <summary>
        /// Looks up a collection by object-type enum and returns the same instances as the generic
        /// overload; a value with no case returns null.
        /// </summary>
        public IList GetCollection(CSObjectTypes csObjectType)
        {
            switch (csObjectType)
            {
                case CSObjectTypes.User: return Users;
                case CSObjectTypes.Organization: return Organizations;
                case CSObjectTypes.Server: return Servers;
                case CSObjectTypes.UserGroup: return UserGroups;
                case CSObjectTypes.DeviceChannel: return Channels;
                case CSObjectTypes.MailServer: return MailServers;
                case CSObjectTypes.Action: return Actions;
                case CSObjectTypes.Event: return Events;
                case CSObjectTypes.UserProfile: return UserProfiles;
                case CSObjectTypes.Resource: return Resources;
                case CSObjectTypes.Relation: return Relations;
                case CSObjectTypes.Permission: return Permissions;
                case CSObjectTypes.EventActionRule: return EventActionRules;
            }

            return null;
        }

        /// <summary>
        /// Wraps a raw object in the row type that matches its ObjectType. The cast throws
        /// InvalidCastException if the runtime type does not match ObjectType. A null csObject
        /// fails when ObjectType is read, and an unlisted type returns null. A Resource-typed
        /// object is wrapped as CsObjectRow&lt;IResource&gt;, which fits Resources rather than any
        /// typed collection.
        /// </summary>
        public ICsObjectRow GetNewRow(ICSObject csObject)
        {
            switch (csObject.ObjectType)
            {
                case CSObjectTypes.User: return new CsObjectRow<User>((User)csObject);
                case CSObjectTypes.Organization: return new CsObjectRow<Organization>((Organization)csObject);
                case CSObjectTypes.Server: return new CsObjectRow<Server>((Server)csObject);
                case CSObjectTypes.UserGroup: return new CsObjectRow<UserGroup>((UserGroup)csObject);
                case CSObjectTypes.DeviceChannel: return new CsObjectRow<DeviceChannel>((DeviceChannel)csObject);
                case CSObjectTypes.MailServer: return new CsObjectRow<MailServer>((MailServer)csObject);
                case CSObjectTypes.Action: return new CsObjectRow<Action>((Action)csObject);
                case CSObjectTypes.Event: return new CsObjectRow<Event>((Event)csObject);
                case CSObjectTypes.UserProfile: return new CsObjectRow<UserProfile>((UserProfile)csObject);
                case CSObjectTypes.Resource: return new CsObjectRow<IResource>((IResource)csObject);
                case CSObjectTypes.Relation: return new CsObjectRow<Relation>((Relation)csObject);
                case CSObjectTypes.Permission: return new CsObjectRow<Permission>((Permission)csObject);
                case CSObjectTypes.EventActionRule: return new CsObjectRow<EventActionRule>((EventActionRule)csObject);
            }

            return null;
        }
    }
}
