// Stand-in for the central server's client API: requests for objects and changes, and their results.
using System;
using System.Collections.Generic;

namespace CentralServer
{
    /// <summary>Asks for the objects of some kinds that changed after the versions the client holds.</summary>
    [Serializable]
    public class ObjectRequest
    {
        public ObjectRequest()
        {
            Types = new Dictionary<CSObjectTypes, int>();
        }

        /// <summary>The kinds asked for, each with the version the client already holds (0 for none).</summary>
        public Dictionary<CSObjectTypes, int> Types { get; private set; }

        /// <summary>When not 0, only the resources of this organization (and objects that are not resources).</summary>
        public int OrganizationId { get; set; }

        public void Add(CSObjectTypes type, int version)
        {
            Types[type] = version;
        }
    }

    /// <summary>Asks for given resources, and for the objects of given kinds that belong to them (every object of the kinds when it names no resource).</summary>
    [Serializable]
    public class ObjectRequestEx
    {
        public ObjectRequestEx()
        {
            Resources = new List<IResource>();
            ObjectTypes = new List<CSObjectTypes>();
        }

        public List<IResource> Resources { get; private set; }

        public IList<CSObjectTypes> ObjectTypes { get; private set; }

        public enum Type
        {
            ByTypes = 0,
            ByResources = 1
        }

        /// <summary>What the request asks for; both lists are answered either way.</summary>
        public Type RequestType { get; set; }

        public int OrganizationId { get; set; }
    }

    /// <summary>An object that was removed, reported to clients that still hold it.</summary>
    [Serializable]
    public class RemovedObject
    {
        public RemovedObject()
        {
        }

        public RemovedObject(CSObjectTypes type, int id)
        {
            Type = type;
            Id = id;
        }

        public CSObjectTypes Type { get; set; }

        public int Id { get; set; }
    }

    [Serializable]
    public class ObjectResult
    {
        public ObjectResult()
        {
            ListDictionary = new Dictionary<CSObjectTypes, object>();
            RemovedObjects = new List<RemovedObject>();
        }

        /// <summary>For each kind, a list of its objects (a <c>List&lt;T&gt;</c> of the kind's class).</summary>
        public Dictionary<CSObjectTypes, object> ListDictionary { get; private set; }

        public List<RemovedObject> RemovedObjects { get; private set; }

        /// <summary>The server's version when the answer was made; the client sends it back next time.</summary>
        public int Version { get; set; }
    }

    [Serializable]
    public class UpdateRequestObject
    {
        private static int _lastCookie;

        public UpdateRequestObject()
        {
            Cookie = System.Threading.Interlocked.Increment(ref _lastCookie);
        }

        public UpdateRequestObject(RequestOperationType operationType, ICSObject csObject)
            : this()
        {
            OperationType = operationType;
            CSObject = csObject;
        }

        /// <summary>Names this change; a failed update reports the cookie of the change that failed.</summary>
        public int Cookie { get; set; }

        public RequestOperationType OperationType { get; set; }

        public ICSObject CSObject { get; set; }
    }

    [Serializable]
    public class UpdateRequest
    {
        public UpdateRequest()
        {
            UpdateRequestObjects = new List<UpdateRequestObject>();
        }

        public List<UpdateRequestObject> UpdateRequestObjects { get; private set; }

        public void Add(UpdateRequestObject requestObject)
        {
            UpdateRequestObjects.Add(requestObject);
        }
    }

    [Serializable]
    public class UpdateResult
    {
        public UpdateResult()
        {
            Map = new Dictionary<int, int>();
        }

        /// <summary>0 on success, otherwise the server's error code; nothing was changed then.</summary>
        public int ErrorCode { get; set; }

        /// <summary>For each new object, its temporary (negative) id and the id the server gave it.</summary>
        public Dictionary<int, int> Map { get; private set; }

        /// <summary>On failure, the <see cref="UpdateRequestObject.Cookie"/> of the change that failed.</summary>
        public int Cookie { get; set; }
    }
}
