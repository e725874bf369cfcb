/*
 * Turns an audit record into per-field display text, keyed by field flag: labels alone, or values
 * rendered through a helper.
 */
using System.Collections.Generic;

using CentralServer.Audit;

namespace Garvanex.Data.AuditRecords;

public interface IAuditRecordFormatter
{
	IDictionary<AuditRecordFieldType, string> FormatNames(AuditRecord auditRecord);
	IDictionary<AuditRecordFieldType, string> FormatValues(AuditRecord auditRecord, IFormatterHelper helper);
}
