/*
 * Identifies a central-server object by the pair of object type and numeric id, ordering by type
 * first and then by id, and treating two instances as equal exactly when both parts match.
 */
using System;
using CentralServer;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data
{
    public class CsId : IComparable, IComparable<CsId>, IEquatable<CsId>
    {
        public readonly int Id;
        public readonly CSObjectTypes ObjectType;

        public CsId(ICSObject csObject)
            :this(csObject.ObjectType, csObject.Id)
        {
        }

        public CsId(CSObjectTypes objectType, int id)
        {
            ObjectType = objectType;
            Id = id;
        }

        /// <summary>
        /// A null argument sorts before this instance; any other argument that is not a CsId makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            return CompareTo((CsId)obj);
        }

        public int CompareTo(CsId other)
        {
            var result = ObjectType.CompareTo(other.ObjectType);
            if (result != 0)
                return result;
            return Id.CompareTo(other.Id);
        }

        public bool Equals(CsId other)
        {
            // CsId does not overload ==, so this is a reference check against null.
            if (other == null)
                return false;
            return ObjectType == other.ObjectType && Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            return Equals((CsId) obj);
        }

        public override int GetHashCode()
        {
            return HashHelper.GetHashCode(ObjectType, Id);
        }
    }
}
