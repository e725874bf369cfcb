// Stand-in for the central server's client API: the base of every configuration object.
using System;
using System.Collections.Generic;

namespace CentralServer
{
    /// <summary>Reads or writes the fields of an object, one call per field.</summary>
    public interface IObjectDataAccessor
    {
        void Access(string name, ref object value);
    }

    /// <summary>Reads or writes the fields of a resource, one call per field.</summary>
    public interface IResourceDataAccessor : IObjectDataAccessor
    {
    }

    public interface ICSObject : ICloneable
    {
        int Id { get; set; }
        CSObjectTypes ObjectType { get; }
        bool IsSystemObject { get; }
        void AccessToData(IObjectDataAccessor dataAccessor);
    }

    public interface IResource : ICSObject
    {
        int OrganizationId { get; set; }
        ResourceType Type { get; }
        int ResourceVersion { get; set; }
        string Title { get; set; }
        bool IsSystemResource { get; }
        void AccessToData(IResourceDataAccessor dataAccessor);
    }

    /// <summary>A configuration object as the server stores and sends it.</summary>
    [Serializable]
    public abstract class CSObject : ICSObject, ICloneable, IDisposable
    {
        /// <summary>Objects with ids up to this one are created by the server itself.</summary>
        public const int LastSystemObjectId = 100;

        public int Id { get; set; }

        public abstract CSObjectTypes ObjectType { get; }

        public virtual bool IsSystemObject
        {
            get { return Id > 0 && Id <= LastSystemObjectId; }
        }

        /// <summary>Hands every public read-write property to the accessor, which may replace its value.</summary>
        public virtual void AccessToData(IObjectDataAccessor dataAccessor)
        {
            foreach (var property in GetType().GetProperties())
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length != 0)
                    continue;
                var value = property.GetValue(this, null);
                var old = value;
                dataAccessor.Access(property.Name, ref value);
                if (!Equals(old, value))
                    property.SetValue(this, value, null);
            }
        }

        /// <summary>A deep copy; a derived class that is not serializable gets a member-wise copy.</summary>
        public virtual object Clone()
        {
            return GetType().IsSerializable ? ObjectCopier.DeepCopy(this) : MemberwiseClone();
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", ObjectType, Id);
        }

        /// <summary>A received object holds no handle of its own: there is nothing to release.</summary>
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// A resource: an object with a title that permissions, relations and groups refer to. A plain
    /// <c>Resource</c> is the summary of any resource, its <see cref="Type"/> telling which.
    /// </summary>
    [Serializable]
    public class Resource : CSObject, IResource
    {
        public Resource()
            : this(CSObjectTypes.Resource)
        {
        }

        public Resource(CSObjectTypes type)
        {
            Type = (ResourceType)type;
        }

        public override CSObjectTypes ObjectType
        {
            get { return CSObjectTypes.Resource; }
        }

        public ResourceType Type { get; set; }

        public string Title { get; set; }

        public int OrganizationId { get; set; }

        public int ResourceVersion { get; set; }

        public bool IsSystemResource
        {
            get { return IsSystemObject; }
        }

        public void AccessToData(IResourceDataAccessor dataAccessor)
        {
            AccessToData((IObjectDataAccessor)dataAccessor);
        }

        public override string ToString()
        {
            return Title ?? base.ToString();
        }
    }

    /// <summary>A set of bits numbered by the members of <typeparamref name="T"/>.</summary>
    [Serializable]
    public class Flags<T>
    {
        public Flags()
        {
        }

        public Flags(long value)
        {
            Value = value;
        }

        public long Value { get; set; }

        private static long Bit(T flag)
        {
            var number = Convert.ToInt32(flag);
            if (number < 0 || number > 63)
                return 0;
            return 1L << number;
        }

        public bool IsFlagSet(T flag)
        {
            var bit = Bit(flag);
            return bit != 0 && (Value & bit) == bit;
        }

        public void SetFlag(T flag)
        {
            Value |= Bit(flag);
        }

        public void RemoveFlag(T flag)
        {
            Value &= ~Bit(flag);
        }

        public IEnumerable<T> GetSetFlags()
        {
            foreach (T flag in Enum.GetValues(typeof(T)))
                if (IsFlagSet(flag))
                    yield return flag;
        }
    }
}
