/*
 * Supplies ICSObject test objects whose id and object type are fixed at construction. The base
 * class gives IsSystemObject a rule based on the id and leaves IsDefault and ShowIcon to
 * subclasses. MoqResource adds the resource fields and sets its resource type once.
 * DefaultResource fixes IsDefault to true and ShowIcon to false.
 */
using CentralServer;
using System;

namespace Garvanex.Data
{
    public abstract class MoqCsObject : ICSObject, ICloneable, ICsObjectSurrogate
    {
        #region ctor
        protected MoqCsObject(CSObjectTypes csObjectTypes, Int32 id)
        {
            ObjectType = csObjectTypes;
            Id = id;
        }
        #endregion

        #region functions
        public Object Clone()
        {
            // MemberwiseClone makes a shallow copy, so a clone shares any reference-typed state
            // with the source object.
            return MemberwiseClone();
        }

        public void AccessToData(IObjectDataAccessor dataAccessor)
        {
        }
        #endregion

        #region properties
        #region ICSObject Members
        /// <summary>
        /// An id at or below CSObject.LastSystemObjectId counts as a system object.
        /// </summary>
        public Boolean IsSystemObject { get { return Id <= CSObject.LastSystemObjectId; } }

        public abstract Boolean IsDefault { get; }
        public abstract Boolean ShowIcon { get; }
        public Int32 Id { get; set; }
        public CSObjectTypes ObjectType { get; protected set; }
        #endregion
        #endregion
    }

    public abstract class MoqResource : MoqCsObject, IResource
    {
        #region ctor
        protected MoqResource(CSObjectTypes csObjectTypes, ResourceType resourceType, Int32 id) : base(csObjectTypes, id)
        {
            // The ObjectType passed to the base and this ResourceType are set separately, and
            // nothing here checks that they match.
            Type = resourceType;
        }
        #endregion

        #region functions
        public void AccessToData(IResourceDataAccessor dataAccessor)
        {
        }
        #endregion

        #region properties
        #region IResource Members

        public Int32 OrganizationId { get; set; }
        public ResourceType Type { get; protected set; }
        public Int32 ResourceVersion { get; set; }

        public String Title { get; set; }

        public Boolean IsSystemResource { get; set; }
        #endregion
        #endregion
    }

    public class DefaultResource : MoqResource
    {
        #region ctor
        /// <summary>
        /// With no title or id given, the title is an empty string and the id is 0.
        /// </summary>
        public DefaultResource(CSObjectTypes csObjectType, ResourceType resourceType, String title = "", Int32 id = 0)
            : base(csObjectType, resourceType, id)
        {
            Title = title;
        }
        #endregion

        #region functions
        #endregion

        #region properties
        public override Boolean IsDefault
        {
            get { return true; }
        }

        public override Boolean ShowIcon
        {
            get { return false; }
        }
        #endregion
    }
}
