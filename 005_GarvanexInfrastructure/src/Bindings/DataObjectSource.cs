/*
 * An immutable pair of a data source and an optional member name with value equality, so two
 * instances with the same source and member compare and hash alike.
 */
namespace Garvanex.Infrastructure.Bindings
{
    public struct DataObjectSource
    {
        private readonly object _dataSource;
        private readonly string _dataMember;

        public DataObjectSource(object dataSource, string dataMember = null)
        {
            _dataSource = dataSource;
            _dataMember = dataMember;
        }

        public object DataSource
        {
            get { return _dataSource; }
        }

        public string DataMember
        {
            get { return _dataMember; }
        }

        /// <summary>
        /// Compares the source with object.Equals and the member as strings, so both may be null.
        /// </summary>
        private bool Equals(DataObjectSource other)
        {
            return Equals(DataSource, other.DataSource) && Equals(DataMember, other.DataMember);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null source or member counts as 0. unchecked lets the multiply by 397 wrap on
                // overflow instead of throwing.
                return ((DataSource != null ? DataSource.GetHashCode() : 0) * 397) ^ (DataMember != null ? DataMember.GetHashCode() : 0);
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact type check makes any object that is not a DataObjectSource, boxed or
            // otherwise, compare unequal.
            if (obj.GetType() != GetType()) return false;
            return Equals((DataObjectSource)obj);
        }
    }
}
