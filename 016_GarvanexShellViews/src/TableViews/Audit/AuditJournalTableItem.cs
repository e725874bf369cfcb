using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Data.AuditRecords;
using Garvanex.Infrastructure.Utililities;

using CentralServer.Audit;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Audit
{
    /// <summary>
    /// A class to map audit entries from entities into viewable members.
    /// </summary>
    public class AuditJournalTableItem : TableItem
    {
        #region Constructor

        public AuditJournalTableItem(AuditRecord auditRecord)
        {
            // The record is stored first, because every field below is read from this property
            // rather than from the parameter.
            AuditRecord = auditRecord;

            // Special handling for id due to the need for overriding CompareTo.
            // From http://msdn.microsoft.com/en-us/library/system.icomparable.compareto.aspx:
            // (...) The comparison between the column values respects the data type of the columns, as defined by the SQL Server logical type in the DataTable
            Id = AuditRecord.Id;

            // The server id is shown through the resource display name formatter rather than as a
            // raw id.
            Server = Conversion.FormatWith(AuditRecord.ServerId, Globals.Formatters.ResourceDisplayNameFormatter);
            // The result is converted to a nullable value first, so a missing result is handed to
            // the formatter as null.
            Result = Conversion.FormatWith(ConversionHelpers.ConvertToNullableResult(AuditRecord.Result), Globals.Formatters.ResultFormatter);
            Event = Conversion.FormatWith(AuditRecord.Event, Globals.Formatters.EnumDisplayNameFormatter);

            ConnectionType = Conversion.FormatWith(AuditRecord.ConnectionType, Globals.Formatters.EnumDisplayNameFormatter);

            // Record times arrive in server time. Sorting and display use this converted value,
            // not AuditRecord.Time.
            DateTime = ConversionHelpers.FromServerToUiTime(AuditRecord.Time);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Retrieves the original <see cref="AuditRecord"/> which this instance describes.
        /// </summary>
        public AuditRecord AuditRecord { get; private set; }

        /// <summary>
        /// Retrieves the id of the entry, which should be assigned automaitcally by the central server.
        /// </summary>
        public long Id { get; private set; }

        /// <summary>
        /// Retrieves a string representation of the connection type using a proper <see cref="Formatters"/> instance.
        /// </summary>
        public string ConnectionType { get; private set; }

        /// <summary>
        /// Retrieves a date time as it substracted from the journal entry, converted to the local time.
        /// </summary>
        public DateTime DateTime { get; private set; }


        private string _details;

        /// <summary>
        /// An amalgamated text of the attributes.
        /// It describes details of the entry.
        /// </summary>
        public string Details
        {
            get

            {
                // This is built once and then cached. It joins each formatted name with its value,
                // for example "[Name]=value; [Other]=x". A name with no matching value yields
                // whatever GetValueOrDefault returns for that key.
                return _details ?? (_details = String.Join("; ", FormattedNames.Select(x =>
                    String.Format("[{0}]={1}", x.Value, FormattedValues.GetValueOrDefault(x.Key)))));



            }

        }

        /// <summary>
        /// Retrieves a string representation of the event type using a proper <see cref="Formatters"/> instance.
        /// </summary>
        public string Event { get; private set; }

        private IDictionary<AuditRecordFieldType, string> _formattedNames;

        /// <summary>
        /// Gets a dictionary of formatted field names.
        /// </summary>
        public IDictionary<AuditRecordFieldType, string> FormattedNames
        {
            get
            {
                // This is formatted lazily and kept. Later changes to AuditRecord are not
                // reflected, although the setter is private.
                return _formattedNames ?? (_formattedNames = AuditRecordFormatter.Default.FormatNames(AuditRecord));
            }
        }

        private IDictionary<AuditRecordFieldType, string> _formattedValues;

        /// <summary>
        /// Gets a dictionary of formatted field values.
        /// </summary>
        public IDictionary<AuditRecordFieldType, string> FormattedValues
        {
            get
            {
                // This is cached in the same way as the names, using the helper from the global
                // formatters that exist at the time of first access.
                return _formattedValues ??
                       (_formattedValues = AuditRecordFormatter.Default.FormatValues(AuditRecord, Globals.Formatters.AuditRecordFormatterHelper));
            }
        }

        /// <summary>
        /// Gets a string representation of the result type using a proper <see cref="Formatters"/> instance.
        /// </summary>
        public string Result { get; private set; }

        /// <summary>
        /// Gets a string representation of the server using a proper <see cref="Formatters"/> instance.
        /// </summary>
        public string Server { get; private set; }

        #endregion

        /// <summary>
        /// Compares based on the <see cref="Id"/> of the entry rather than on the attributes it is instantiated with.
        /// </summary>
        /// <param name="obj">The object to compare with.</param> 
        /// <returns> -1 if not comparable, otherwise the comparison of the ids. </returns>
        public override int CompareTo(object obj)
        {
            // Items of any other type, and null, sort as smaller, so the comparison is not
            // symmetric for mixed types.
            var item = obj as AuditJournalTableItem;
            if (item == null)
            {
                return -1;
            }

            // Ordering uses only the server-assigned id. Two entries with equal ids compare as
            // equal even when their contents differ.
            return Id.CompareTo(item.Id);
        }
    }
}
