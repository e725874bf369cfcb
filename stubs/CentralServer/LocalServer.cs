// Stand-in for the central server's client API: the in-process server that stores the configuration
// objects in one file and answers the client.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CentralServer.Audit;

namespace CentralServer
{
    /// <summary>
    /// The server this client talks to. It keeps every configuration object, the removals and the
    /// audit journal in one file, <see cref="StorePath"/>: under the user's local application data,
    /// or where the environment variable <see cref="StoreEnvironmentVariable"/> points. Programs
    /// started one after another therefore see one configuration.
    /// </summary>
    public sealed class LocalServer
    {
        /// <summary>The environment variable that may name the store file.</summary>
        public const string StoreEnvironmentVariable = "GARVANEX_SERVER_STORE";

        private static readonly object InstanceLock = new object();
        private static LocalServer _instance;

        private readonly object _lock = new object();
        private readonly string _path;
        private readonly List<SessionState> _sessions = new List<SessionState>();
        private Store _store;
        private DateTime _storeTime;
        private long _storeLength;
        private License _license = new License { Type = LicenseTypes.Free, FeatureFlags = LicenseFeatures.None, ChannelCount = License.FreeChannelCount };
        private long _nextSessionId = 1;

        private LocalServer(string path)
        {
            _path = path;
        }

        internal static LocalServer Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    var path = GetStorePath();
                    if (_instance == null || !string.Equals(_instance._path, path, StringComparison.Ordinal))
                        _instance = new LocalServer(path);
                    return _instance;
                }
            }
        }

        /// <summary>The file that holds the server's objects.</summary>
        public static string StorePath
        {
            get { return GetStorePath(); }
        }

        private static string GetStorePath()
        {
            var path = Environment.GetEnvironmentVariable(StoreEnvironmentVariable);
            if (!string.IsNullOrEmpty(path))
                return Path.GetFullPath(path);
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(folder))
                folder = Path.GetTempPath();
            return Path.Combine(folder, "Garvanex", "CentralServer.store");
        }

        /// <summary>
        /// Sets the licence this process's server answers with. The server starts with the licence
        /// of a server nobody activated (<see cref="LicenseTypes.Free"/>, no features,
        /// <see cref="License.FreeChannelCount"/> channels); nothing but this call changes it, and it
        /// is not stored.
        /// </summary>
        public static void SetLicense(LicenseTypes type, LicenseFeatures features, int channelCount = License.FreeChannelCount)
        {
            var server = Instance;
            lock (server._lock)
            {
                server._license = new License { Type = type, FeatureFlags = features, ChannelCount = channelCount };
            }
        }

        internal License GetLicense()
        {
            lock (_lock)
            {
                return new License { Type = _license.Type, FeatureFlags = _license.FeatureFlags, ChannelCount = _license.ChannelCount };
            }
        }

        #region Store

        [Serializable]
        internal class Entry
        {
            public CSObject Object;
            public int Version;
        }

        [Serializable]
        internal class RemovedEntry
        {
            public CSObjectTypes Type;
            public int Id;
            public int Version;
            public bool IsResource;
        }

        [Serializable]
        internal class Store
        {
            public int Version;
            public int NextId = 1000;
            public long NextAuditId = 1;
            public Dictionary<CSObjectTypes, Dictionary<int, Entry>> Objects = new Dictionary<CSObjectTypes, Dictionary<int, Entry>>();
            public List<RemovedEntry> Removed = new List<RemovedEntry>();
            public List<AuditRecord> Audit = new List<AuditRecord>();
            public Dictionary<string, object> Settings = new Dictionary<string, object>();

            public Dictionary<int, Entry> Kind(CSObjectTypes type)
            {
                Dictionary<int, Entry> result;
                if (!Objects.TryGetValue(type, out result))
                {
                    result = new Dictionary<int, Entry>();
                    Objects.Add(type, result);
                }
                return result;
            }
        }

        /// <summary>Reads the file when it changed since it was last read or written here.</summary>
        private Store Data
        {
            get
            {
                var info = new FileInfo(_path);
                if (_store == null || (info.Exists && (info.LastWriteTimeUtc != _storeTime || info.Length != _storeLength)))
                {
                    _store = info.Exists ? Load(info) : null;
                    if (_store == null)
                    {
                        _store = CreateFreshStore();
                        AddAudit(_store, EventType.CentralServerStartup, EventClass.Info, 0, null, null, null, 0);
                        Save();
                    }
                }
                return _store;
            }
        }

        private Store Load(FileInfo info)
        {
            try
            {
                using (var stream = File.OpenRead(info.FullName))
                {
                    var result = (Store)new BinaryFormatter().Deserialize(stream);
                    _storeTime = info.LastWriteTimeUtc;
                    _storeLength = info.Length;
                    return result;
                }
            }
            catch (SerializationException)
            {
                // A file this server cannot read is kept aside, and a fresh server starts.
                File.Copy(info.FullName, info.FullName + ".unreadable", true);
                return null;
            }
        }

        private void Save()
        {
            var directory = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            var temporary = _path + ".tmp";
            using (var stream = File.Create(temporary))
            {
                new BinaryFormatter().Serialize(stream, _store);
            }
            if (File.Exists(_path))
                File.Delete(_path);
            File.Move(temporary, _path);
            var info = new FileInfo(_path);
            _storeTime = info.LastWriteTimeUtc;
            _storeLength = info.Length;
        }

        internal static byte[] Serialize(Store store)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, store);
                return stream.ToArray();
            }
        }

        #endregion

        #region Fresh server

        private static void Put(Store store, CSObject obj)
        {
            store.Version++;
            store.Kind(obj.ObjectType)[obj.Id] = new Entry { Object = obj, Version = store.Version };
        }

        /// <summary>What a server holds when it has just been installed.</summary>
        private static Store CreateFreshStore()
        {
            var store = new Store();
            var machine = Environment.MachineName;

            Put(store, new Server
            {
                Id = BuiltIn.CentralServerId,
                Title = machine,
                Host = machine,
                Roles = ServerRoles.CentralServer,
                ServerGuid = Guid.NewGuid()
            });

            Put(store, new User { Id = BuiltIn.AdministratorAccount, Title = "admin", FullName = "Administrator", Password = string.Empty, Enabled = true });
            Put(store, new User { Id = BuiltIn.AnonymousAccount, Title = "anonymous", FullName = "Anonymous", Password = string.Empty, Enabled = false });
            Put(store, new UserGroup { Id = BuiltIn.AdministratorsGroup, Title = "Administrators" });
            Put(store, new Relation { Id = 1, ParentId = BuiltIn.AdministratorsGroup, ChildId = BuiltIn.AdministratorAccount });

            Put(store, new RecordingProfile { Id = 21, Title = "No recording" });
            Put(store, new RecordingProfile { Id = 22, Title = "Continuous recording" });
            Put(store, new RecordingProfile { Id = 23, Title = "Recording by motion" });
            Put(store, new RecordingConfig { Id = 31, Title = "No recording", RecordingProfileId = 21 });
            Put(store, new RecordingConfig { Id = 32, Title = "Continuous recording", RecordingProfileId = 22 });
            Put(store, new RecordingConfig { Id = 33, Title = "Recording by motion", RecordingProfileId = 23 });

            Put(store, new Event { Id = 40, Title = "Video lost", ServerId = BuiltIn.CentralServerId });
            Put(store, new Event { Id = 41, Title = "Video restored", ServerId = BuiltIn.CentralServerId });
            Put(store, new Event { Id = 42, Title = "Global event", ServerId = BuiltIn.CentralServerId });
            Put(store, new Action { Id = 43, Title = "Send global event", ServerId = BuiltIn.CentralServerId });
            Put(store, new Action { Id = 44, Title = "Set condition", ServerId = BuiltIn.CentralServerId });
            Put(store, new Action { Id = 45, Title = "Unset condition", ServerId = BuiltIn.CentralServerId });
            Put(store, new Action { Id = 46, Title = "Generate alert", ServerId = BuiltIn.CentralServerId });
            Put(store, new Event { Id = 47, Title = "Recording error", ServerId = BuiltIn.CentralServerId });
            Put(store, new Event { Id = 48, Title = "Disk excluded", ServerId = BuiltIn.CentralServerId });
            Put(store, new Event { Id = 49, Title = "Central server connected", ServerId = BuiltIn.CentralServerId });
            Put(store, new Event { Id = 50, Title = "Central server disconnected", ServerId = BuiltIn.CentralServerId });
            Put(store, new Event { Id = 51, Title = "User button clicked", ServerId = BuiltIn.CentralServerId });

            Put(store, new ServerStorage { Id = 0, Title = "Default", ServerId = BuiltIn.CentralServerId });
            Put(store, new ServerStorage { Id = 1, Title = "Fallback", ServerId = BuiltIn.CentralServerId });
            Put(store, new ServerStorage { Id = 2, Title = "Read-only", ServerId = BuiltIn.CentralServerId });
            Put(store, new ServerStorage { Id = 3, Title = "Disabled", ServerId = BuiltIn.CentralServerId });

            Put(store, new Policies { Id = 1 });
            return store;
        }

        #endregion

        #region Sessions

        /// <summary>One client's login.</summary>
        internal class SessionState
        {
            public long Id;
            public int UserId;
            public string UserName;
            public string Host;
            public DateTime LoginTime;
            public bool PasswordChangeOnly;
            public bool Closed;

            public void CheckOpen()
            {
                if (Closed)
                    throw new CSException(ErrorCodes.NotConnected);
            }

            public void CheckFull()
            {
                CheckOpen();
                if (PasswordChangeOnly)
                    throw new CSException(ErrorCodes.PasswordChangeRequired);
            }
        }

        /// <summary>True when the host names this machine.</summary>
        internal static bool IsThisMachine(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
                return false;
            host = host.Trim();
            if (host.StartsWith("[", StringComparison.Ordinal))
            {
                var end = host.IndexOf(']');
                if (end > 0)
                    host = host.Substring(1, end - 1);
            }
            else if (host.Count(x => x == ':') == 1)
            {
                host = host.Substring(0, host.IndexOf(':'));
            }
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || host == "127.0.0.1" || host == "::1"
                || string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;
            try
            {
                var hostName = Dns.GetHostName();
                return string.Equals(host, hostName, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal SessionState Login(string host, string userName, string password, out int errorCode)
        {
            lock (_lock)
            {
                if (!IsThisMachine(host))
                {
                    errorCode = ErrorCodes.HostUnreachable;
                    return null;
                }
                var store = Data;
                var user = FindUser(store, userName);
                if (user == null || !string.Equals(user.Password ?? string.Empty, password ?? string.Empty, StringComparison.Ordinal))
                {
                    errorCode = ErrorCodes.WrongUserOrPassword;
                    AddAudit(store, EventType.UserLoginFailed, EventClass.User, user == null ? 0 : user.Id, userName, host, null, errorCode);
                    Save();
                    return null;
                }
                if (!user.Enabled)
                {
                    errorCode = ErrorCodes.UserDisabled;
                    AddAudit(store, EventType.UserLoginFailed, EventClass.User, user.Id, user.Title, host, null, errorCode);
                    Save();
                    return null;
                }
                var session = new SessionState
                {
                    Id = _nextSessionId++,
                    UserId = user.Id,
                    UserName = user.Title,
                    Host = host,
                    LoginTime = DateTime.Now,
                    PasswordChangeOnly = IsPasswordChangeRequired(store, user)
                };
                errorCode = session.PasswordChangeOnly ? ErrorCodes.PasswordChangeRequired : ErrorCodes.Ok;
                _sessions.Add(session);
                AddAudit(store, EventType.UserLogin, EventClass.User, user.Id, user.Title, host, null, errorCode);
                Save();
                return session;
            }
        }

        internal void Logout(SessionState session)
        {
            lock (_lock)
            {
                if (session == null || session.Closed)
                    return;
                session.Closed = true;
                _sessions.Remove(session);
                AddAudit(Data, EventType.UserLogout, EventClass.User, session.UserId, session.UserName, session.Host, null, 0);
                Save();
            }
        }

        internal List<SessionState> GetSessions()
        {
            lock (_lock)
            {
                return _sessions.ToList();
            }
        }

        private static User FindUser(Store store, string userName)
        {
            if (userName == null)
                return null;
            return store.Kind(CSObjectTypes.User).Values.Select(x => (User)x.Object)
                .FirstOrDefault(x => string.Equals(x.Title, userName.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsPasswordChangeRequired(Store store, User user)
        {
            return user.Flags.HasFlag(UserFlags.ChangePasswordAtLogon);
        }

        /// <summary>Changes the password of the session's user when the old one is right.</summary>
        internal int ChangePassword(SessionState session, string oldPassword, string newPassword)
        {
            lock (_lock)
            {
                session.CheckOpen();
                var store = Data;
                var entry = store.Kind(CSObjectTypes.User).Values.FirstOrDefault(x => x.Object.Id == session.UserId);
                if (entry == null)
                    return ErrorCodes.ObjectNotFound;
                var user = (User)entry.Object;
                if (user.Flags.HasFlag(UserFlags.CannotChangePassword))
                    return ErrorCodes.PasswordChangeNotAllowed;
                if (!string.Equals(user.Password ?? string.Empty, oldPassword ?? string.Empty, StringComparison.Ordinal))
                    return ErrorCodes.WrongUserOrPassword;
                if (!MeetsPasswordPolicy(store, user, newPassword))
                    return ErrorCodes.PasswordPolicyNotMet;
                RememberPassword(store, user.Id, user.Password);
                user.Password = newPassword ?? string.Empty;
                user.Flags &= ~UserFlags.ChangePasswordAtLogon;
                store.Version++;
                entry.Version = store.Version;
                session.PasswordChangeOnly = false;
                AddAudit(store, EventType.UserUpdated, EventClass.User, user.Id, user.Title, session.Host, user, 0);
                Save();
                return ErrorCodes.Ok;
            }
        }

        /// <summary>
        /// Whether a new password has the length and the digits, letters and symbols the stored user policy asks for,
        /// and is none of the user's remembered passwords (the current one and the earlier ones, as many as the policy remembers).
        /// </summary>
        private static bool MeetsPasswordPolicy(Store store, User user, string password)
        {
            var entry = store.Kind(CSObjectTypes.Policies).Values.FirstOrDefault();
            if (entry == null)
                return true;
            var policy = ((Policies)entry.Object).GetUserPolicies();
            password = password ?? string.Empty;
            if (user != null && policy.NumberPreviousPasswordsToRemember > 0)
            {
                object earlier;
                store.Settings.TryGetValue(PasswordHistoryKey + user.Id, out earlier);
                var remembered = new[] { user.Password ?? string.Empty }.Concat((earlier as List<string>) ?? new List<string>());
                if (remembered.Take(policy.NumberPreviousPasswordsToRemember).Contains(password))
                    return false;
            }
            return password.Length >= policy.MinPasswordLength
                && password.Count(char.IsDigit) >= policy.MinDigitsInPassword
                && password.Count(char.IsLower) >= policy.MinLowercaseLettersInPassword
                && password.Count(char.IsUpper) >= policy.MinUppercaseLettersInPassword
                && password.Count(x => !char.IsLetterOrDigit(x) && !char.IsWhiteSpace(x)) >= policy.MinSymbolsInPassword;
        }

        private const string PasswordHistoryKey = "PasswordHistory.";

        /// <summary>Keeps a user's replaced password, newest first, as many as a policy can ask to remember (5).</summary>
        private static void RememberPassword(Store store, int userId, string oldPassword)
        {
            object earlier;
            store.Settings.TryGetValue(PasswordHistoryKey + userId, out earlier);
            var history = (earlier as List<string>) ?? new List<string>();
            history.Insert(0, oldPassword ?? string.Empty);
            store.Settings[PasswordHistoryKey + userId] = history.Take(5).ToList();
        }

        /// <summary>Makes the user change the password at the next login (or not); the setting is stored.</summary>
        public static void SetPasswordChangeRequired(int userId, bool required)
        {
            var server = Instance;
            lock (server._lock)
            {
                var store = server.Data;
                Entry entry;
                if (!store.Kind(CSObjectTypes.User).TryGetValue(userId, out entry))
                    throw new CSException(ErrorCodes.ObjectNotFound);
                var user = (User)entry.Object;
                if (required)
                    user.Flags |= UserFlags.ChangePasswordAtLogon;
                else
                    user.Flags &= ~UserFlags.ChangePasswordAtLogon;
                store.Version++;
                entry.Version = store.Version;
                server.Save();
            }
        }

        #endregion

        #region Objects

        internal static CSObject CopyForClient(CSObject obj)
        {
            var copy = ObjectCopier.DeepCopy(obj);
            var user = copy as User;
            if (user != null)
                user.Password = null;
            return copy;
        }

        internal static Resource ToResource(CSObject obj)
        {
            var resource = (IResource)obj;
            return new Resource(obj.ObjectType)
            {
                Id = obj.Id,
                Title = resource.Title,
                OrganizationId = resource.OrganizationId,
                ResourceVersion = resource.ResourceVersion
            };
        }

        private static IList NewList(CSObjectTypes type)
        {
            var itemType = ObjectClasses.GetClass(type) ?? typeof(CSObject);
            return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
        }

        private static bool InOrganization(CSObject obj, int organizationId)
        {
            if (organizationId == 0)
                return true;
            var resource = obj as IResource;
            return resource == null || resource.OrganizationId == organizationId;
        }

        internal ObjectResult GetObjects(ObjectRequest request)
        {
            lock (_lock)
            {
                var store = Data;
                var result = new ObjectResult { Version = store.Version };
                foreach (var pair in request.Types)
                {
                    var type = pair.Key;
                    var since = pair.Value;
                    if (type == CSObjectTypes.Resource)
                    {
                        var list = NewList(type);
                        // The built-in storages' ids (0-3) repeat those of users and groups; a resource id
                        // names one object, so a storage whose id another resource holds is not listed.
                        var otherIds = new HashSet<int>(store.Objects.Where(x => ObjectClasses.IsResource(x.Key) && x.Key != CSObjectTypes.ServerStorage).SelectMany(x => x.Value.Keys));
                        foreach (var kind in store.Objects.Where(x => ObjectClasses.IsResource(x.Key)))
                            foreach (var entry in kind.Value.Values.Where(x => x.Version > since && InOrganization(x.Object, request.OrganizationId)).OrderBy(x => x.Object.Id))
                                if (kind.Key != CSObjectTypes.ServerStorage || !otherIds.Contains(entry.Object.Id))
                                    list.Add(ToResource(entry.Object));
                        result.ListDictionary[type] = list;
                        foreach (var removed in store.Removed.Where(x => x.Version > since && x.IsResource))
                            result.RemovedObjects.Add(new RemovedObject(CSObjectTypes.Resource, removed.Id));
                    }
                    else if (ObjectClasses.GetClass(type) != null)
                    {
                        var list = NewList(type);
                        foreach (var entry in store.Kind(type).Values.Where(x => x.Version > since && InOrganization(x.Object, request.OrganizationId)).OrderBy(x => x.Object.Id))
                            list.Add(CopyForClient(entry.Object));
                        result.ListDictionary[type] = list;
                        foreach (var removed in store.Removed.Where(x => x.Version > since && x.Type == type))
                            result.RemovedObjects.Add(new RemovedObject(type, removed.Id));
                    }
                }
                return result;
            }
        }

        internal ObjectResult GetObjects(ObjectRequestEx request)
        {
            lock (_lock)
            {
                var store = Data;
                var result = new ObjectResult { Version = store.Version };
                var asked = new HashSet<int>(request.Resources.Where(x => x != null).Select(x => x.Id));
                foreach (var type in request.ObjectTypes.Distinct())
                {
                    if (type == CSObjectTypes.ResourceRelations)
                    {
                        var parents = new HashSet<int>(request.Resources.Where(x => x != null).Select(x => x.Id));
                        var relations = NewList(CSObjectTypes.Relation);
                        foreach (var entry in store.Kind(CSObjectTypes.Relation).Values.Where(x => parents.Contains(((Relation)x.Object).ParentId)).OrderBy(x => x.Object.Id))
                            relations.Add(CopyForClient(entry.Object));
                        result.ListDictionary[CSObjectTypes.Relation] = relations;
                        continue;
                    }
                    var single = new ObjectRequest { OrganizationId = request.OrganizationId };
                    single.Add(type, 0);
                    var part = GetObjects(single);
                    // With resources named, a kind is answered for them: the objects that are one of
                    // them or name one of them (kinds that name no resource, as policies, come whole).
                    foreach (var pair in part.ListDictionary)
                        result.ListDictionary[pair.Key] = asked.Count == 0 ? pair.Value
                            : Filter(pair.Key, (IList)pair.Value, x => asked.Contains(x.Id) || !LinkIds(x).Any() || LinkIds(x).Any(asked.Contains));
                }
                foreach (var resource in request.Resources.Where(x => x != null))
                {
                    var type = (CSObjectTypes)resource.Type;
                    if (type == CSObjectTypes.Resource || ObjectClasses.GetClass(type) == null)
                        type = resource.ObjectType;
                    Entry entry;
                    if (!store.Kind(type).TryGetValue(resource.Id, out entry))
                    {
                        result.RemovedObjects.Add(new RemovedObject(type, resource.Id));
                        continue;
                    }
                    Add(result, type, entry.Object);
                }
                // The records of a resource (a server's connection, a schedule's week items: objects
                // that name it as their ResourceId) go with it, however it is asked for.
                foreach (var kind in store.Objects.Where(x => !ObjectClasses.IsResource(x.Key)))
                    foreach (var entry in kind.Value.Values.Where(x => asked.Contains(IntProperty(x.Object, "ResourceId") ?? int.MinValue)).OrderBy(x => x.Object.Id))
                        Add(result, kind.Key, entry.Object);
                if (request.RequestType == ObjectRequestEx.Type.ByResources)
                {
                    AddDependents(store, result, asked);
                    // Asked by resources, the answer also holds what belongs to them and goes with
                    // them: objects that name one of them as their resource, parent, child or recipient.
                    foreach (var kind in store.Objects)
                        foreach (var entry in kind.Value.Values.Where(x => !asked.Contains(x.Object.Id) && OwnerIds(x.Object).Any(asked.Contains)).OrderBy(x => x.Object.Id))
                            Add(result, kind.Key, entry.Object);
                }
                return result;
            }
        }

        /// <summary>Adds a copy of the object to the answer's list of its kind, unless the list holds it; true if added.</summary>
        private static bool Add(ObjectResult result, CSObjectTypes kind, CSObject obj)
        {
            object listObject;
            if (!result.ListDictionary.TryGetValue(kind, out listObject))
                result.ListDictionary[kind] = listObject = NewList(kind);
            var list = (IList)listObject;
            if (list.Cast<ICSObject>().Any(x => x.Id == obj.Id))
                return false;
            list.Add(CopyForClient(obj));
            return true;
        }

        /// <summary>The value of the object's int property of that name, or null where it has none.</summary>
        private static int? IntProperty(CSObject obj, string name)
        {
            var property = obj.GetType().GetProperty(name);
            return property != null && property.PropertyType == typeof(int) ? (int)property.GetValue(obj) : (int?)null;
        }

        /// <summary>The resources an object names: its owners and its server.</summary>
        private static IEnumerable<int> LinkIds(CSObject obj)
        {
            return OwnerIds(obj).Concat(new[] { IntProperty(obj, "ServerId") }.Where(x => x.HasValue).Select(x => x.Value));
        }

        /// <summary>A new list of the kind holding the list's objects that match.</summary>
        private static IList Filter(CSObjectTypes kind, IList list, Func<CSObject, bool> match)
        {
            var result = NewList(kind);
            foreach (var obj in list.Cast<CSObject>().Where(match))
                result.Add(obj);
            return result;
        }

        private static IEnumerable<int> OwnerIds(CSObject obj)
        {
            return new[] { "ResourceId", "ParentId", "ChildId", "RecipientId" }.Select(x => IntProperty(obj, x)).Where(x => x.HasValue).Select(x => x.Value);
        }

        /// <summary>The objects that belong to the given resources (their ParentId names one), which go when they go.</summary>
        private void AddDependents(Store store, ObjectResult result, HashSet<int> parents)
        {
            var children = new HashSet<int>();
            foreach (var kind in store.Objects.Where(x => ObjectClasses.IsResource(x.Key)))
                foreach (var entry in kind.Value.Values.Where(x => parents.Contains(IntProperty(x.Object, "ParentId") ?? int.MinValue)).OrderBy(x => x.Object.Id))
                    if (Add(result, kind.Key, entry.Object))
                        children.Add(entry.Object.Id);
            if (children.Count > 0)
                AddDependents(store, result, children);
        }

        internal IList<CSObject> GetAll(CSObjectTypes type)
        {
            lock (_lock)
            {
                return Data.Kind(type).Values.OrderBy(x => x.Object.Id).Select(x => CopyForClient(x.Object)).ToList();
            }
        }

        internal T Find<T>(CSObjectTypes type, int id) where T : CSObject
        {
            lock (_lock)
            {
                Entry entry;
                return Data.Kind(type).TryGetValue(id, out entry) ? (T)CopyForClient(entry.Object) : null;
            }
        }

        /// <summary>Applies all changes of a request, or none of them when one is not possible.</summary>
        internal UpdateResult UpdateObjects(SessionState session, UpdateRequest request)
        {
            lock (_lock)
            {
                var store = Data;
                var result = new UpdateResult();
                var operations = new List<KeyValuePair<RequestOperationType, CSObject>>();

                foreach (var requestObject in request.UpdateRequestObjects)
                {
                    if (requestObject == null || requestObject.CSObject == null)
                        continue;
                    var obj = ObjectCopier.ToServerObject(requestObject.CSObject);
                    result.Cookie = requestObject.Cookie;
                    if (obj == null)
                    {
                        result.ErrorCode = ErrorCodes.UnknownObjectType;
                        return result;
                    }
                    var exists = store.Kind(obj.ObjectType).ContainsKey(obj.Id);
                    // A user's new password (a null one keeps the stored password) must meet the policy.
                    var newUser = obj as User;
                    if (newUser != null && newUser.Password != null && requestObject.OperationType != RequestOperationType.Delete
                        && !MeetsPasswordPolicy(store, exists ? (User)store.Kind(CSObjectTypes.User)[obj.Id].Object : null, newUser.Password))
                    {
                        result.ErrorCode = ErrorCodes.PasswordPolicyNotMet;
                        return result;
                    }
                    switch (requestObject.OperationType)
                    {
                        case RequestOperationType.Create:
                            // A new object sent without an id gets one of its own.
                            if (obj.Id == 0)
                                obj.Id = store.NextId++;
                            else if (obj.Id < 0)
                            {
                                if (!result.Map.ContainsKey(obj.Id))
                                    result.Map.Add(obj.Id, store.NextId++);
                            }
                            else if (exists)
                            {
                                result.ErrorCode = ErrorCodes.DuplicateName;
                                return result;
                            }
                            break;
                        case RequestOperationType.Update:
                            if (!exists && obj.Id >= 0 && !(obj is Permission))
                            {
                                result.ErrorCode = ErrorCodes.ObjectNotFound;
                                return result;
                            }
                            if (obj.Id < 0 && !result.Map.ContainsKey(obj.Id))
                                result.Map.Add(obj.Id, store.NextId++);
                            break;
                        case RequestOperationType.Delete:
                            if (obj.Id >= 0 && obj.Id <= CSObject.LastSystemObjectId && exists)
                            {
                                result.ErrorCode = ErrorCodes.SystemObjectCannotBeDeleted;
                                return result;
                            }
                            break;
                    }
                    operations.Add(new KeyValuePair<RequestOperationType, CSObject>(requestObject.OperationType, obj));
                }

                var deleted = new HashSet<KeyValuePair<CSObjectTypes, int>>(operations.Where(x => x.Key == RequestOperationType.Delete)
                    .Select(x => new KeyValuePair<CSObjectTypes, int>(x.Value.ObjectType, x.Value.Id)));
                // A new device whose channels come in the same request gets those, not its model's.
                var devicesWithChannels = new HashSet<int>(operations.Select(x => x.Value).OfType<DeviceChannel>()
                    .Select(x => result.Map.ContainsKey(x.ParentId) ? result.Map[x.ParentId] : x.ParentId));
                var enabledChannels = EnabledChannelCount(store);
                foreach (var operation in operations)
                {
                    var obj = operation.Value;
                    MapIds(obj, result.Map);
                    var kind = store.Kind(obj.ObjectType);
                    Entry old;
                    kind.TryGetValue(obj.Id, out old);
                    if (operation.Key == RequestOperationType.Delete)
                    {
                        if (old != null)
                            Remove(store, session, old.Object);
                        continue;
                    }
                    // An object that the same request deletes is not written again.
                    if (deleted.Contains(new KeyValuePair<CSObjectTypes, int>(obj.ObjectType, obj.Id)))
                        continue;
                    var permission = obj as Permission;
                    if (permission != null)
                    {
                        // A permission for a recipient and resource that already have one changes that one.
                        if (old == null)
                        {
                            old = kind.Values.FirstOrDefault(x => ((Permission)x.Object).RecipientId == permission.RecipientId
                                                                  && ((Permission)x.Object).ResourceId == permission.ResourceId);
                            if (old != null)
                            {
                                PointMap(result, permission.Id, old.Object.Id);
                                permission.Id = old.Object.Id;
                            }
                            else if (permission.Id == 0)
                                permission.Id = store.NextId++;
                        }
                        var flags = old != null ? ((Permission)old.Object).Flags : permission.Flags;
                        permission.Flags = (flags | permission.AddedFlags) & ~permission.RemovedFlags;
                        permission.AddedFlags = 0;
                        permission.RemovedFlags = 0;
                        if (permission.Flags == 0)
                        {
                            if (old != null)
                                Remove(store, session, old.Object);
                            continue;
                        }
                    }
                    // A relation between a parent and a child that already have one is that one.
                    var relation = obj as Relation;
                    var same = relation == null || old != null ? null : kind.Values.Select(x => (Relation)x.Object)
                        .FirstOrDefault(x => x.ParentId == relation.ParentId && x.ChildId == relation.ChildId);
                    if (same != null)
                    {
                        PointMap(result, relation.Id, same.Id);
                        continue;
                    }
                    var user = obj as User;
                    if (user != null && user.Password == null)
                        user.Password = old != null ? ((User)old.Object).Password : string.Empty;
                    else if (user != null && old != null)
                        RememberPassword(store, user.Id, ((User)old.Object).Password);
                    var resource = obj as Resource;
                    if (resource != null)
                        resource.ResourceVersion = old != null ? ((Resource)old.Object).ResourceVersion + 1 : 1;
                    store.Version++;
                    kind[obj.Id] = new Entry { Object = obj, Version = store.Version };
                    store.Removed.RemoveAll(x => x.Type == obj.ObjectType && x.Id == obj.Id);
                    AddChangeAudit(store, session, obj, old == null ? ChangeKind.Created : ChangeKind.Updated);
                    var device = obj as Device;
                    if (device != null && old == null && !devicesWithChannels.Contains(device.Id))
                        AddDeviceChannels(store, session, device);
                    // A device's channels are served by the server the device is assigned to.
                    if (device != null && old != null)
                        foreach (var entry in store.Kind(CSObjectTypes.DeviceChannel).Values.Where(x => ((DeviceChannel)x.Object).ParentId == device.Id && ((DeviceChannel)x.Object).ServerId != device.ParentId))
                        {
                            ((DeviceChannel)entry.Object).ServerId = device.ParentId;
                            entry.Version = ++store.Version;
                        }
                }

                // The licence counts the enabled channels: an update that enables more than it allows
                // is refused, and its changes, not yet saved, are dropped by reading the file again.
                if (EnabledChannelCount(store) > Math.Max(enabledChannels, _license.ChannelCount))
                {
                    _store = null;
                    return new UpdateResult { ErrorCode = ErrorCodes.LicenseChannelLimitExceeded, Cookie = result.Cookie };
                }
                result.Cookie = 0;
                Save();
                return result;
            }
        }

        /// <summary>A new object that is an existing one: the new id the request was given points at the existing id.</summary>
        private static void PointMap(UpdateResult result, int newId, int existingId)
        {
            foreach (var key in result.Map.Where(x => x.Value == newId).Select(x => x.Key).ToList())
                result.Map[key] = existingId;
        }

        private static int EnabledChannelCount(Store store)
        {
            return store.Kind(CSObjectTypes.DeviceChannel).Values.Count(x => ((DeviceChannel)x.Object).Enabled);
        }

        /// <summary>A new device gets the channels of its model, as the recording server reports them.</summary>
        private void AddDeviceChannels(Store store, SessionState session, Device device)
        {
            var model = DeviceModels.All.FirstOrDefault(x => x.Id == device.ModelId);
            if (model == null)
                return;
            var channels = store.Kind(CSObjectTypes.DeviceChannel);
            for (var index = 0; index < model.ChannelCount; index++)
            {
                if (channels.Values.Any(x => ((DeviceChannel)x.Object).ParentId == device.Id && ((DeviceChannel)x.Object).Index == index))
                    continue;
                var channel = new DeviceChannel
                {
                    Id = store.NextId++,
                    ParentId = device.Id,
                    Index = index,
                    Title = model.ChannelCount == 1 ? device.Title : device.Title + " " + (index + 1),
                    Enabled = true,
                    OrganizationId = device.OrganizationId,
                    ServerId = device.ParentId,
                    SourceGuid = Guid.NewGuid(),
                };
                channel.ResourceVersion = 1;
                store.Version++;
                channels[channel.Id] = new Entry { Object = channel, Version = store.Version };
                AddChangeAudit(store, session, channel, ChangeKind.Created);
            }
        }

        /// <summary>Replaces temporary ids of new objects in the id properties of an object.</summary>
        private static void MapIds(CSObject obj, Dictionary<int, int> map)
        {
            if (map.Count == 0)
                return;
            int newId;
            if (map.TryGetValue(obj.Id, out newId))
                obj.Id = newId;
            foreach (var property in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length != 0 || property.Name == "Id")
                    continue;
                if (property.PropertyType == typeof(int))
                {
                    var value = (int)property.GetValue(obj, null);
                    if (value < 0 && map.TryGetValue(value, out newId))
                        property.SetValue(obj, newId, null);
                }
                else if (typeof(IList<int>).IsAssignableFrom(property.PropertyType))
                {
                    var list = (IList<int>)property.GetValue(obj, null);
                    if (list == null || list.IsReadOnly && !(list is int[]))
                        continue;
                    for (var i = 0; i < list.Count; i++)
                        if (list[i] < 0 && map.TryGetValue(list[i], out newId))
                            list[i] = newId;
                }
            }
        }

        /// <summary>Removes an object with the relations and permissions that refer to it and the map items it owns.</summary>
        private void Remove(Store store, SessionState session, CSObject obj)
        {
            var kind = store.Kind(obj.ObjectType);
            if (!kind.Remove(obj.Id))
                return;
            store.Version++;
            var isResource = obj is IResource;
            store.Removed.Add(new RemovedEntry { Type = obj.ObjectType, Id = obj.Id, Version = store.Version, IsResource = isResource });
            AddChangeAudit(store, session, obj, ChangeKind.Deleted);
            if (!isResource)
                return;
            foreach (var relation in store.Kind(CSObjectTypes.Relation).Values.Select(x => (Relation)x.Object)
                         .Where(x => x.ParentId == obj.Id || x.ChildId == obj.Id).ToList())
                Remove(store, session, relation);
            foreach (var permission in store.Kind(CSObjectTypes.Permission).Values.Select(x => (Permission)x.Object)
                         .Where(x => x.ResourceId == obj.Id || x.RecipientId == obj.Id).ToList())
                Remove(store, session, permission);
            foreach (var item in store.Kind(CSObjectTypes.MapItem).Values.Select(x => (MapItem)x.Object)
                         .Where(x => x.ResourceId == obj.Id).ToList())
                Remove(store, session, item);
        }

        #endregion

        #region Audit

        internal enum ChangeKind
        {
            Created,
            Updated,
            Deleted
        }

        private static readonly Dictionary<CSObjectTypes, EventType[]> ChangeEvents = new Dictionary<CSObjectTypes, EventType[]>
        {
            { CSObjectTypes.Server, new[] { EventType.RecordingServerCreated, EventType.RecordingServerUpdated, EventType.RecordingServerDeleted } },
            { CSObjectTypes.User, new[] { EventType.UserCreated, EventType.UserUpdated, EventType.UserDeleted } },
            { CSObjectTypes.UserGroup, new[] { EventType.UserGroupCreated, EventType.UserGroupUpdated, EventType.UserGroupDeleted } },
            { CSObjectTypes.UserGroupLdap, new[] { EventType.UserGroupCreated, EventType.UserGroupUpdated, EventType.UserGroupDeleted } },
            { CSObjectTypes.Device, new[] { EventType.DeviceCreated, EventType.DeviceUpdated, EventType.DeviceDeleted } },
            { CSObjectTypes.DeviceChannel, new[] { EventType.ChannelCreated, EventType.ChannelUpdated, EventType.ChannelDeleted } },
            { CSObjectTypes.SharedChannel, new[] { EventType.ChannelCreated, EventType.ChannelUpdated, EventType.ChannelDeleted } },
            { CSObjectTypes.DeviceChannelGroup, new[] { EventType.ChannelGroupCreated, EventType.ChannelGroupUpdated, EventType.ChannelGroupDeleted } },
            { CSObjectTypes.Layout, new[] { EventType.LayoutCreated, EventType.LayoutUpdated, EventType.LayoutDeleted } },
            { CSObjectTypes.LayoutTemplate, new[] { EventType.TemplateCreated, EventType.TemplateUpdated, EventType.TemplateDeleted } },
            { CSObjectTypes.Map, new[] { EventType.MapCreated, EventType.MapUpdated, EventType.MapDeleted } },
            { CSObjectTypes.GeoMap, new[] { EventType.MapCreated, EventType.MapUpdated, EventType.MapDeleted } },
            { CSObjectTypes.MapItem, new[] { EventType.MapUpdated, EventType.MapUpdated, EventType.MapUpdated } },
            { CSObjectTypes.VideoWall, new[] { EventType.VideoWallCreated, EventType.VideoWallUpdated, EventType.VideoWallDeleted } },
            { CSObjectTypes.MailServer, new[] { EventType.EmailServerCreated, EventType.EmailServerUpdated, EventType.EmailServerDeleted } },
            { CSObjectTypes.FailoverCluster, new[] { EventType.FailoverClusterCreated, EventType.FailoverClusterUpdated, EventType.FailoverClusterDeleted } },
            { CSObjectTypes.RecordingSchedule, new[] { EventType.ScheduleCreated, EventType.ScheduleUpdated, EventType.ScheduleDeleted } },
            { CSObjectTypes.EventSchedule, new[] { EventType.ScheduleCreated, EventType.ScheduleUpdated, EventType.ScheduleDeleted } },
            { CSObjectTypes.RecordingScheduleItem, new[] { EventType.ScheduleUpdated, EventType.ScheduleUpdated, EventType.ScheduleUpdated } },
            { CSObjectTypes.EventScheduleItem, new[] { EventType.ScheduleUpdated, EventType.ScheduleUpdated, EventType.ScheduleUpdated } },
            { CSObjectTypes.Event, new[] { EventType.EventRuleCreated, EventType.EventRuleUpdated, EventType.EventRuleDeleted } },
            { CSObjectTypes.EventActionRule, new[] { EventType.EventRuleCreated, EventType.EventRuleUpdated, EventType.EventRuleDeleted } },
            { CSObjectTypes.EventCondition, new[] { EventType.EventRuleCreated, EventType.EventRuleUpdated, EventType.EventRuleDeleted } },
            { CSObjectTypes.GlobalEvent, new[] { EventType.EventRuleCreated, EventType.EventRuleUpdated, EventType.EventRuleDeleted } },
            { CSObjectTypes.Action, new[] { EventType.ActionCreated, EventType.ActionUpdated, EventType.ActionDeleted } },
            { CSObjectTypes.UserProfile, new[] { EventType.UserProfileCreated, EventType.UserProfileUpdated, EventType.UserProfileDeleted } },
            { CSObjectTypes.ReportConfig, new[] { EventType.ReportCreated, EventType.ReportUpdated, EventType.ReportDeleted } },
            { CSObjectTypes.HttpsCertificate, new[] { EventType.CertificateCreated, EventType.CertificateUpdated, EventType.CertificateDeleted } },
            { CSObjectTypes.StorageDirectory, new[] { EventType.StorageDirectoryCreated, EventType.StorageDirectoryUpdated, EventType.StorageDirectoryDeleted } },
            { CSObjectTypes.ServerStorage, new[] { EventType.StorageCreated, EventType.StorageUpdated, EventType.StorageDeleted } },
            { CSObjectTypes.AccessControlConfig, new[] { EventType.AccessControlCreated, EventType.AccessControlUpdated, EventType.AccessControlDeleted } },
            { CSObjectTypes.DoorConfig, new[] { EventType.AccessControlCreated, EventType.AccessControlUpdated, EventType.AccessControlDeleted } },
            { CSObjectTypes.BolidOrionConfig, new[] { EventType.AccessControlCreated, EventType.AccessControlUpdated, EventType.AccessControlDeleted } },
            { CSObjectTypes.Organization, new[] { EventType.SiteCreated, EventType.SiteUpdated, EventType.SiteDeleted } },
            { CSObjectTypes.Network, new[] { EventType.RegionCreated, EventType.RegionUpdated, EventType.RegionDeleted } },
            { CSObjectTypes.Connection, new[] { EventType.RemoteServerCreated, EventType.RemoteServerUpdated, EventType.RemoteServerDeleted } },
            { CSObjectTypes.Relation, new[] { EventType.LinkCreated, EventType.LinkUpdated, EventType.LinkDeleted } },
            { CSObjectTypes.Permission, new[] { EventType.PermissionsGranted, EventType.PermissionsGranted, EventType.PermissionsRevoked } },
            { CSObjectTypes.DataSource, new[] { EventType.InputCreated, EventType.InputUpdated, EventType.InputDeleted } },
            { CSObjectTypes.DataSourceProfile, new[] { EventType.InputCreated, EventType.InputUpdated, EventType.InputDeleted } },
            { CSObjectTypes.OpcClientConfig, new[] { EventType.InputCreated, EventType.InputUpdated, EventType.InputDeleted } },
            { CSObjectTypes.SoftwareCounter, new[] { EventType.SensorCreated, EventType.SensorUpdated, EventType.SensorDeleted } },
            { CSObjectTypes.ExternalService, new[] { EventType.PluginCreated, EventType.PluginUpdated, EventType.PluginDeleted } },
            { CSObjectTypes.UserButton, new[] { EventType.ScriptCreated, EventType.ScriptUpdated, EventType.ScriptDeleted } },
            { CSObjectTypes.BinaryData, new[] { EventType.EvidenceCreated, EventType.EvidenceUpdated, EventType.EvidenceDeleted } },
            { CSObjectTypes.RecordingProfile, new[] { EventType.PtzProfileCreated, EventType.PtzProfileUpdated, EventType.PtzProfileDeleted } },
            { CSObjectTypes.RecordingConfig, new[] { EventType.PtzProfileCreated, EventType.PtzProfileUpdated, EventType.PtzProfileDeleted } },
            { CSObjectTypes.Policies, new[] { EventType.RecordingServerUpdated, EventType.RecordingServerUpdated, EventType.RecordingServerUpdated } }
        };

        /// <summary>The categories of the change events above that the console's audit event groups name as a user's.</summary>
        private static readonly HashSet<string> UserChangeCategories = new HashSet<string>
        {
            "AccessControl", "Action", "Channel", "Device", "FailoverCluster", "Layout", "Map", "Permissions", "User", "UserGroup", "VideoWall"
        };

        private void AddChangeAudit(Store store, SessionState session, CSObject obj, ChangeKind change)
        {
            EventType[] events;
            EventType eventType;
            if (ChangeEvents.TryGetValue(obj.ObjectType, out events))
                eventType = events[(int)change];
            else
                eventType = change == ChangeKind.Created ? EventType.FolderCreated
                    : change == ChangeKind.Updated ? EventType.FolderUpdated : EventType.FolderDeleted;
            // The console counts an event as a user's when its category (the name without its last
            // word) is one of its user event groups; it lists those under User, the others under ServerEvents.
            var name = eventType.ToString();
            var category = name.Substring(0, name.LastIndexOf(name.Last(char.IsUpper)));
            var record = AddAudit(store, eventType, UserChangeCategories.Contains(category) ? EventClass.User : EventClass.ServerEvents,
                session == null ? 0 : session.UserId, session == null ? null : session.UserName, session == null ? null : session.Host, obj as IResource, 0);
            record.Text2 = obj.ObjectType.ToString();
            record.Number1 = obj.Id;
        }

        internal AuditRecord AddAudit(Store store, EventType eventType, EventClass eventClass, int userId, string userName,
            string remoteAddress, IResource resource, int result)
        {
            var record = new AuditRecord
            {
                Id = store.NextAuditId++,
                Time = DateTime.Now,
                Event = eventType,
                EventClass = eventClass,
                UserId = userId,
                UserName = userName,
                RemoteAddress = remoteAddress,
                Result = result,
                ServerId = BuiltIn.CentralServerId
            };
            if (resource != null)
            {
                record.ResourceId1 = resource.Id;
                record.ResourceTitle1 = resource.Title;
                record.Text1 = resource.Title;
            }
            store.Audit.Add(record);
            return record;
        }

        internal void AddAudit(SessionState session, EventType eventType, string text)
        {
            lock (_lock)
            {
                var record = AddAudit(Data, eventType, EventClass.ConsoleEvents, session == null ? 0 : session.UserId,
                    session == null ? null : session.UserName, session == null ? null : session.Host, null, 0);
                record.Text1 = text;
                Save();
            }
        }

        internal IList<AuditRecord> GetAuditRecords(AuditJournalFilter filter, out bool isLimitExceeded)
        {
            lock (_lock)
            {
                var matching = Data.Audit.Where(filter.Matches).OrderBy(x => x.Time).ThenBy(x => x.Id).ToList();
                isLimitExceeded = filter.Limit > 0 && matching.Count > filter.Limit;
                if (isLimitExceeded)
                    matching = matching.Take(filter.Limit).ToList();
                return matching.Select(ObjectCopier.DeepCopy).ToList();
            }
        }

        #endregion

        #region Settings and backup

        internal T GetSetting<T>(string name, T defaultValue)
        {
            lock (_lock)
            {
                object value;
                return Data.Settings.TryGetValue(name, out value) && value is T ? ObjectCopier.DeepCopy((T)value) : defaultValue;
            }
        }

        internal void SetSetting<T>(string name, T value)
        {
            lock (_lock)
            {
                Data.Settings[name] = ObjectCopier.DeepCopy(value);
                Save();
            }
        }

        /// <summary>The format of the backup files this server writes.</summary>
        internal const string BackupFormatVersion = "1.0";

        [Serializable]
        internal class BackupFile
        {
            public BackupResultData Header;
            public Store Store;
        }

        /// <summary>Writes the chosen parts of the server's data to a backup file.</summary>
        internal BackupResultData Backup(string fileName, string description, BackupFileGroup groups, SessionState session)
        {
            lock (_lock)
            {
                var store = ObjectCopier.DeepCopy(Data);
                var header = new BackupResultData
                {
                    Path = fileName,
                    Description = description,
                    Timestamp = DateTime.UtcNow,
                    Version = BackupFormatVersion,
                    Succeeded = true
                };
                if (groups.HasFlag(BackupFileGroup.Configuration))
                    header.Files.Add(new BackupFileData { Group = BackupFileGroup.Configuration, Name = "Configuration" });
                else
                    store.Objects.Clear();
                if (groups.HasFlag(BackupFileGroup.Audit))
                    header.Files.Add(new BackupFileData { Group = BackupFileGroup.Audit, Name = "Audit" });
                else
                    store.Audit.Clear();
                var directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
                if (!string.IsNullOrEmpty(directory))
                    Directory.CreateDirectory(directory);
                using (var stream = File.Create(fileName))
                {
                    new BinaryFormatter().Serialize(stream, new BackupFile { Header = header, Store = store });
                }
                var record = AddAudit(Data, EventType.ConfigurationBackup, EventClass.ConsoleEvents, session == null ? 0 : session.UserId,
                    session == null ? null : session.UserName, session == null ? null : session.Host, null, 0);
                record.Text1 = fileName;
                Save();
                return header;
            }
        }

        /// <summary>Reads a backup file written by <see cref="Backup"/>.</summary>
        internal static BackupFile ReadBackupFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new CSException(ErrorCodes.FileNotFound);
            try
            {
                using (var stream = File.OpenRead(fileName))
                {
                    var result = (BackupFile)new BinaryFormatter().Deserialize(stream);
                    result.Header.Path = fileName;
                    return result;
                }
            }
            catch (Exception exception) when (exception is SerializationException || exception is InvalidCastException
                                              || exception is EndOfStreamException || exception is ArgumentException)
            {
                throw new CSException(ErrorCodes.InvalidFile);
            }
        }

        internal static Store ReadBackup(string fileName)
        {
            return ReadBackupFile(fileName).Store;
        }

        /// <summary>Replaces the stored configuration by the one in a backup file.</summary>
        internal void Restore(string fileName, BackupFileGroup groups, SessionState session)
        {
            var backup = ReadBackupFile(fileName);
            var restored = backup.Store;
            lock (_lock)
            {
                var current = Data;
                if (!groups.HasFlag(BackupFileGroup.Configuration) || !backup.Header.Files.Any(x => x.Group == BackupFileGroup.Configuration))
                {
                    restored.Objects = ObjectCopier.DeepCopy(current.Objects);
                    restored.Removed = current.Removed;
                    restored.Version = current.Version;
                }
                if (groups.HasFlag(BackupFileGroup.Audit) && backup.Header.Files.Any(x => x.Group == BackupFileGroup.Audit))
                {
                    current.Audit = current.Audit.Concat(restored.Audit.Where(x => current.Audit.All(y => y.Time != x.Time || y.Event != x.Event)))
                        .OrderBy(x => x.Time).ToList();
                }
                // Clients hold objects of the old configuration: everything they hold is reported
                // removed, and everything restored is newer than anything they hold.
                var version = Math.Max(current.Version, restored.Version) + 1;
                foreach (var kind in current.Objects)
                    foreach (var entry in kind.Value.Values)
                        restored.Removed.Add(new RemovedEntry { Type = kind.Key, Id = entry.Object.Id, Version = version, IsResource = entry.Object is IResource });
                foreach (var kind in restored.Objects)
                    foreach (var entry in kind.Value.Values)
                    {
                        restored.Removed.RemoveAll(x => x.Type == kind.Key && x.Id == entry.Object.Id);
                        entry.Version = version + 1;
                    }
                restored.Version = version + 1;
                restored.Settings = current.Settings;
                restored.NextId = Math.Max(restored.NextId, current.NextId);
                restored.Audit = current.Audit;
                restored.NextAuditId = current.NextAuditId;
                _store = restored;
                AddAudit(_store, EventType.ConfigurationRestore, EventClass.ConsoleEvents, session == null ? 0 : session.UserId,
                    session == null ? null : session.UserName, session == null ? null : session.Host, null, 0).Text1 = fileName;
                Save();
            }
        }

        #endregion
    }

    /// <summary>Ids of the objects a fresh server holds.</summary>
    internal static class BuiltIn
    {
        public const int AdministratorAccount = 1;
        public const int AdministratorsGroup = 3;
        public const int AnonymousAccount = 4;
        public const int CentralServerId = 101;
    }
}
