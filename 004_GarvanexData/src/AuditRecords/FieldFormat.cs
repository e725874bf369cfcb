/*
 * Holds how one audit record field is presented: its name, a FormatType and an optional value
 * type, all fixed at construction.
 */
using System;

namespace Garvanex.Data.AuditRecords
{
    public class FieldFormat
    {
        private readonly string _fieldName;
        private readonly FormatType _formatType;
        private readonly Type _valueType;

        /// <summary>
        /// Only the field name is required; omitted arguments give FormatType.Default and a null
        /// ValueType.
        /// </summary>
        public FieldFormat(
            string fieldName,
            FormatType formatType = FormatType.Default,
            Type valueType = null)
        {
            _fieldName = fieldName;
            _formatType = formatType;
            _valueType = valueType;
        }

        public string FieldName
        {
            get { return _fieldName; }
        }

        public FormatType FormatType
        {
            get { return _formatType; }
        }

        public Type ValueType
        {
            get { return _valueType; }
        }
    }
}
